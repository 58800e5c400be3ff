using UnityEngine;
using System.Collections;

/// <summary>
/// On the options' confirm panel: TMP_mainMenu starts and stops countToAccept by name.
/// </summary>
public class HM_resolutionAcceptMenu : MonoBehaviour {

	public bool isCounting;
	public bool shouldRestore;

	/// <summary>
	/// Without an answer within 10 seconds the previous resolution comes back.
	/// </summary>
	public IEnumerator countToAccept () {
		isCounting = true;
		yield return new WaitForSeconds(10);

		if (isCounting) {
			shouldRestore = false;
			TMP_mainMenu.instance.restoreResolution();
		}
	}

	/// <summary>
	/// Leaving the menu with a resolution not yet accepted restores the saved one.
	/// </summary>
	void OnDestroy () {
		if (!shouldRestore)
			return;

		gameSettings s = HM_settings.instance._gameSettings;
		s.currentResolutonID = s.latestResolutionID;
		resolutionSetting res = HM_settings.instance.getResolution(s.currentResolutonID);
		Screen.SetResolution(res.screenWidth, res.screenHeight, true);
		HM_settings.instance.save();
	}
}
