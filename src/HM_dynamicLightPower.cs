/*
 * Holds the global on/off flag for dynamic lights; turnOn and turnOff also ask HM_weatherMaster to
 * refresh lighting at once, which writing ON directly skips.
 */
using UnityEngine;

public class HM_dynamicLightPower : MonoBehaviour {
	public static HM_dynamicLightPower instance;

	public bool ON = false;	// off by default
	
	void Start () {
		instance = this;
	}
	
	public void turnOff () {
		ON = false;
		HM_weatherMaster.instance.forceLightUpdate ();
	}

	public void turnOn () {
		ON = true;
		HM_weatherMaster.instance.forceLightUpdate ();
	}

}
