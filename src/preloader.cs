/*
 * Waits one second after the scene starts, then loads the main menu scene.
 */
using UnityEngine;
using System.Collections;

public class preloader : MonoBehaviour {

	// Use this for initialization
	IEnumerator Start () {
        yield return new WaitForSeconds(1f);
        Application.LoadLevel("00_mainMenu");
    }
}
