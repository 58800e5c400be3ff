using UnityEngine;

public class SUNtoLightshaft : MonoBehaviour {


	/// <summary>
	/// Runs after each scene load. Without a SUN object the previous sunTransform is kept.
	/// </summary>
	void OnLevelWasLoaded(){

		//Get refference to sun shaft
		SunShafts shaft = gameObject.GetComponent<SunShafts>();

		//Get refference to sun
		GameObject sun = GameObject.Find("SUN");

		//If we have proper SUN object placed, connecto it to sunshaft
		if (sun != null){

			shaft.sunTransform = sun.transform;
		}

	}


}
