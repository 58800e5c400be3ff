/*
 * Activates displayIfPC when the InputType setting is 0 and displayIfXbox when it is 1; other
 * values activate neither, and nothing is ever deactivated here.
 */
using UnityEngine;

public class HM_displayIfInput : MonoBehaviour {

	public GameObject displayIfPC = null;
	public GameObject displayIfXbox = null;

	void Start () {
	
		if (HM_settings.instance.getIntegerSetting ("InputType") == 0) {
			displayIfPC.SetActive(true);
		} else if (HM_settings.instance.getIntegerSetting ("InputType") == 1) {
			displayIfXbox.SetActive(true);
		}

	}

}
