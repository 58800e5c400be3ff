/*
 * While the mouse is over this item and the main camera is within 2 units, lets the player use it
 * and aims the alternate camera position at its lookTransform child. The first hover only caches
 * the camera, and leaving turns use off.
 */
using UnityEngine;

[SerializeAll]
public class HM_usableItem : MonoBehaviour {

	
	Transform cameraTransform;
	Transform lookTransform;

	// Use this for initialization
	void Start () {

		lookTransform = transform.Find("lookTransform");
	
	}

	void OnMouseOver(){

		if(cameraTransform != null){

			float dist = Vector3.Distance(transform.position, cameraTransform.position);

			if(dist < 2){

				HM_pawnInterpolate.instance.canUse = true;
				HM_MouseLook.instance.alternateCamPos = lookTransform;

			}else{
			
				HM_pawnInterpolate.instance.canUse = false;
				HM_MouseLook.instance.alternateCamPos = null;

			}
		
		}else{
		
			cameraTransform = Camera.main.transform;

		}

	}

	void OnMouseExit(){
	
		HM_pawnInterpolate.instance.canUse = false;

	}
}
