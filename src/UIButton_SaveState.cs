using UnityEngine;

public class UIButton_SaveState : MonoBehaviour {

	void OnClick () {
		// Each copy of the button asks for the save named on its own label: to load it in the main
		// menu, to overwrite it in the pause menu.
		string saveName = transform.Find("bL").GetComponent<UILabel>().text;
		if (TMP_mainMenu.instance != null) {
			TMP_mainMenu.instance.askForLoad(saveName);
		}
		else {
			HM_ingameMenuNGUI.instance.askForOverwrite(saveName);
		}
	}
}
