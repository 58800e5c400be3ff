/*
 * On click, stores the centered item's name as the level to load and checks whether that episode
 * can be played. It then switches to menu 4 or menu 5 to match, and moves the UI selection to the
 * matching button.
 */
using UnityEngine;

public class UIButton_Play : MonoBehaviour {

	public UICenterOnChild center;
	public UIButtonKeys selectIfNoEpisode;
	public UIButtonKeys selectIfAvailable;
	void OnClick () {

		// levelToLoad is set even when the episode turns out to be unavailable.
		HM_settings.instance.levelToLoad = center.centeredObjectName;

		bool isEpisodeAvailable = false;

		// ep_01 can always be played; ep_02 to ep_06 need their HM_DLCManager flag, and any other
		// name counts as unavailable.
		if (center.centeredObjectName == "ep_01") {
			isEpisodeAvailable = true;
		}
		else if (center.centeredObjectName == "ep_02" && HM_DLCManager.instance.isEp02Available) {
			isEpisodeAvailable = true;
		}  	
		else if (center.centeredObjectName == "ep_03" && HM_DLCManager.instance.isEp03Available) {
			isEpisodeAvailable = true;
		}  	
		else if (center.centeredObjectName == "ep_04" && HM_DLCManager.instance.isEp04Available) {
			isEpisodeAvailable = true;
		}  	
		else if (center.centeredObjectName == "ep_05" && HM_DLCManager.instance.isEp05Available) {
			isEpisodeAvailable = true;
		}  	
		else if (center.centeredObjectName == "ep_06" && HM_DLCManager.instance.isEp06Available) {
			isEpisodeAvailable = true;
		}

		if (TMP_mainMenu.instance != null && isEpisodeAvailable) {
			TMP_mainMenu.instance.currMenu = 4;
			TMP_mainMenu.instance.blendMenus();
			if (selectIfAvailable != null) {
				UICamera.selectedObject = selectIfAvailable.gameObject;
			}
		}
		else {
			TMP_mainMenu.instance.currMenu = 5;
			TMP_mainMenu.instance.blendMenus();
			if (selectIfNoEpisode != null) {
				UICamera.selectedObject = selectIfNoEpisode.gameObject;
			}
		}
	}
}
