/*
 * Each frame, reads the InputType setting and, only when it has changed, loads the PC preset for
 * value 0 or the XBOX preset for value 1; any other value only updates the cached type.
 */
using UnityEngine;

public class HM_loadInputPreset : MonoBehaviour {

	public string PC_presetName;
	public string XBOX_presetName;
	
	/// <summary>
	/// -1 differs from 0 and 1, so the first Update loads a preset.
	/// </summary>
	private int latestInputType = -1;
	
	// Update is called once per frame
	void Update () {
		
		if (latestInputType != HM_settings.instance.getIntegerSetting("InputType")) {
			
			latestInputType = HM_settings.instance.getIntegerSetting("InputType");
			
			if (HM_settings.instance.getIntegerSetting("InputType") == 0 ) {
				
				InputManager.instance.LoadDefaultPreset(PC_presetName);
				
			}
			
			else if (HM_settings.instance.getIntegerSetting("InputType") == 1 ) {
				
				InputManager.instance.LoadDefaultPreset(XBOX_presetName);
				
			}
			
		}
		
	}
}
