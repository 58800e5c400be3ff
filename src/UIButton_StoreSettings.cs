/*
 * On click, asks the HM_settings singleton to save its current values.
 */
using UnityEngine;

public class UIButton_StoreSettings : MonoBehaviour {

	void OnClick () {
		HM_settings.instance.save ();
	}
}
