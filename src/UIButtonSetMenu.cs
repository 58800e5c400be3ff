/*
 * On click, shows menu menuID through the main menu, if one exists.
 */
using UnityEngine;

public class UIButtonSetMenu : MonoBehaviour {
	public int menuID;
	void OnClick () {

		if (TMP_mainMenu.instance != null) {
			TMP_mainMenu.instance.currMenu = menuID;
			TMP_mainMenu.instance.blendMenus ();
		}
	}
}
