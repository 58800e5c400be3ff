/*
 * Reads the WaterQuality setting and sets WaterBase to High, Medium or Low for 0, 1 or 2. Other
 * values, or a missing WaterBase, change nothing.
 */
using UnityEngine;

public class HM_waterQualitySetup : MonoBehaviour {

	// quality 0 = high
	// quality 1 = medium
	// quality 2 = low
	float waterQuality = 0;

	// Use this for initialization
	void Start () {
	
		waterQuality = HM_settings.instance.getIntegerSetting("WaterQuality");

		WaterBase wBase = gameObject.GetComponent<WaterBase>();

		if(wBase != null){

			if(waterQuality == 0) wBase.waterQuality = WaterQuality.High;
			if(waterQuality == 1) wBase.waterQuality = WaterQuality.Medium;
			if(waterQuality == 2) wBase.waterQuality = WaterQuality.Low;

		}

	}

}
