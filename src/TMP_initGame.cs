using UnityEngine;

public class TMP_initGame : MonoBehaviour {

	/// <summary>
	/// This scene only loads the main menu, straight away.
	/// </summary>
	void Start () {
	
		//load main menu
		Application.LoadLevel("00_mainMenu");

	}


}
