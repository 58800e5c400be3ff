using UnityEngine;

/// <summary>
/// Added at run time to OnUse objects. It highlights the object when the player aims at it from
/// inside its trigger, and sends "use" when Action is pressed.
/// </summary>
public class actionUseHelper : MonoBehaviour {

	private bool canPick;
	private bool amIHighlighted;
	
	private HighlightableObject ho;
	
	public GameObject viewFocusTransform;
	
	// Use this for initialization
	void Start () {
	
		ho = gameObject.AddComponent<HighlightableObject>();
		ho.ConstantParams(new Color(1f, 1f, 1f, 0.2f));
	}
	
	// Update is called once per frame
	void Update () {
		if (HM_playerManager.instance.isPaused) {
			return;
		}
		
		if (HM_fileBook.instance.opened) {
			return;
		}
		
		if (!canPick) {
			return;
		}
		
		// Blocks a new use while the player is using, firing or reloading, so that animations do
		// not overlap.
		if (HM_pawnInterpolate.instance.isUsing || HM_pawnInterpolate.instance.isFiring || HM_pawnInterpolate.instance.isReloading) {
			return;
		}
		
		if (HM_playerManager.instance.cinematicMode) {
			return;
		}
		
		// amIHighlighted is from the previous frame, so Action only works once the aim has already
		// been confirmed.
		if (InputManager.instance.GetInputValue("Action") == 1 && amIHighlighted) {
			gameObject.SendMessage("callMe", "use", SendMessageOptions.DontRequireReceiver);
		}
		
		// check if I'm in the right position for a use---
		RaycastHit myRay;
		// Reaches 3 units. The mask -2048 has every bit set except bit 11, so only layer 11 is
		// skipped. The hit must be a collider tagged "focusRayTest" named after this object with
		// "_f" appended.
		if (Physics.Raycast(Camera.main.transform.position, Camera.main.transform.forward, out myRay, 3f, -2048)) {
			if (myRay.collider.tag == "focusRayTest" && myRay.collider.name == gameObject.name + "_f") {
				if (amIHighlighted == false) {
					amIHighlighted = true;
					
                    // moving the camera and the weapon in place
					HM_pawnInterpolate.instance.setCanUse(viewFocusTransform);
				
					// highlight
					ho.ConstantOn();
				
					// action text
					HM_3DHUD.instance.displayHint("to use", "Action", 1.0f);
				}
                
				// moving the camera and the weapon in place until the user is using the system alt-cam
				if (HM_MouseLook.instance.alternateCamPos == null) {
					// Called every frame while aimed, unless the alternate camera position is in
					// use.
					HM_pawnInterpolate.instance.setCanUse(viewFocusTransform);	
				}
			}
			else {
				if (amIHighlighted == true) {
					amIHighlighted = false;
					
                    // back to normality
					HM_pawnInterpolate.instance.setCantUse();
				
					// removing the highlighting effect
					ho.ConstantOff();
				}
			}
		}
		else {
			if (amIHighlighted == true) {
				amIHighlighted = false;
				
				// back to normality
				HM_pawnInterpolate.instance.setCantUse();
				
				// removing the highlighting effect
				ho.ConstantOff();
			}			
		}
	}
	
	void OnTriggerEnter (Collider other) {
		if (other.name == "PLAYER") {
			canPick = true;
		}
	}
	
	/// <summary>
	/// Leaving drops the highlight and, when it was on, the use pose.
	/// </summary>
	void OnTriggerExit (Collider other) {
		if (other.name == "PLAYER") {
			canPick = false;
			if (amIHighlighted) {
				HM_pawnInterpolate.instance.setCantUse();
			}
			amIHighlighted = false;
            ho.ConstantOff();
		}
	}
}
