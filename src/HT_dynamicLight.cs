using UnityEngine;
using System.Collections;

/// <summary>
/// A lamp that takes its colour from the weather blend. Transparent black stands for off.
/// </summary>
[SerializeAll]
public class HT_dynamicLight : MonoBehaviour {

	Light _light;

	public bool isSun = false;

	public Renderer lampRenderer;
	

	// Use this for initialization
	IEnumerator Start () {

		// 0 sec delay to make sure the sun light is loaded before the glow lights, as in some systems it might cause frame dip otherwise
		yield return new WaitForSeconds(0);
		
		_light = transform.GetComponentInChildren<Light>();

		if(!isSun){

			// Sun lights do not subscribe, so only their light colour is set when OnLightUpdate is
			// called directly.
			HM_weatherMaster.instance.OnLightUpdate += OnLightUpdate;
		
		}
	}

	// Start subscribes the first time; a lamp enabled again after OnDisable subscribes here.
	void OnEnable(){

		if(!isSun && _light != null){
		
			HM_weatherMaster.instance.OnLightUpdate += OnLightUpdate;
		
		}
	
	}

	void OnDisable(){

		if(!isSun){
		
			HM_weatherMaster.instance.OnLightUpdate -= OnLightUpdate;
		
		}
	
	}
	
	void OnLightUpdate(Color _col){

		// When the power is off, everything is forced to transparent black, which the emission
		// check below treats as unlit.
		if(!HM_dynamicLightPower.instance.ON) _col = new Color(0, 0, 0, 0);

		_light.color = _col;

		if(isSun) return;
			
		if(_col != new Color(0, 0, 0, 0)){

			// Reading .materials gives this renderer its own material copy, so other lamps are not
			// affected.
			lampRenderer.materials[0].SetColor("_Emission", _col);

		}else{
		
			lampRenderer.materials[0].SetColor("_Emission", Color.black);

		}


	}
}
