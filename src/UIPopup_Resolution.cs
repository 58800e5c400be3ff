using UnityEngine;

public class UIPopup_Resolution : MonoBehaviour {

	// The popup sends the chosen item; its place in the list is the resolution's id, which
	// setResolution reads.
	void OnResolutionChosen (string item) {
		HM_settings.instance._gameSettings.currentResolutonID = GetComponent<UIPopupList>().items.IndexOf(item);
	}
}
