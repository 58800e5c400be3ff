/*
 * On click, sets menu -1, stores difficulty _d, then starts the newGame coroutine.
 */
using UnityEngine;

public class UIButton_Difficulty : MonoBehaviour {

	public difficulty _d = difficulty.Normal;

	void OnClick () {
		TMP_mainMenu.instance.currMenu = -1;
		TMP_mainMenu.instance.blendMenus ();
		HM_settings.instance._difficulty = _d; 
		StartCoroutine(TMP_mainMenu.instance.newGame());
	}
}
