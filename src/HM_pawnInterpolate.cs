/*
 * Animates the first-person hands. Start assigns clip layers and starts the clips. FixedUpdate
 * sways the pawn toward the camera rotation, blends the run and idle clips for the current
 * animationType suffix by velocity, fades clips of other suffixes, and plays footsteps twice per
 * run cycle. The coroutines for fire, hit, reload, changeBattery, changeItem, use and timeEvent
 * set the busy flags isFiring, changingItem, isUsing and isReloading. Those flags stop locomotion
 * blending and, through isUsing, stop other actions from starting. OnDeserialized clears the flags
 * after a load.
 */
using UnityEngine;
using System.Collections;
using System.Runtime.Serialization;

[SerializeAll]
public class HM_pawnInterpolate : MonoBehaviour {
	
	public static HM_pawnInterpolate instance;
	
	private Transform mainCamTansform;
	
	public HM_physicWalk _physicWalk;
	
	public Animation pawnAnimation;
	
	/// <summary>
	/// Suffix added to clip base names, for example idle + _hands gives idle_hands; it selects
	/// which item's clip set plays.
	/// </summary>
	public string animationType = "_hands";
	
	private bool canMiddleStep = true;
	
	public bool changingItem = false;
	
	public bool isFiring = false;
	public bool canUse = false;
	public bool isUsing = false;
	
	public bool isReloading = false;

	public Transform leftHandFIXEDTransform;

	// Use this for initialization
	void Start () {
		
		instance = this;
		
		mainCamTansform = Camera.main.transform;
		
		// Layers: 0 for idle and run, 1 for item actions, 2 and 3 for the FIXED left-hand clips, 4
		// for time events; higher layers receive weight first.
		pawnAnimation["idle_hands"].layer = 0;
		pawnAnimation["idle_flashlight"].layer = 0;
		pawnAnimation["idle_gun"].layer = 0;
		pawnAnimation["idle_crowbar"].layer = 0;
		
		pawnAnimation["run_hands"].layer = 0;
		pawnAnimation["run_flashlight"].layer = 0;
		pawnAnimation["run_gun"].layer = 0;
		pawnAnimation["run_crowbar"].layer = 0;
		
		pawnAnimation["fire_gun"].layer = 1;

		pawnAnimation["reload_gun"].layer = 1;
		pawnAnimation["reload_flashlight"].layer = 1;
		
		pawnAnimation["hit_crowbar"].layer = 1;
		pawnAnimation["hit2_crowbar"].layer = 1;
		
		pawnAnimation["FIXED_leftHandForward"].layer = 2;
		// Mixing transforms limit these clips to the left-hand transform and its children, so the
		// rest of the rig keeps playing the lower layers.
		pawnAnimation["FIXED_leftHandForward"].AddMixingTransform(leftHandFIXEDTransform);
		
		pawnAnimation["FIXED_leftHandSwitch"].layer = 3;
		pawnAnimation["FIXED_leftHandSwitch"].AddMixingTransform(leftHandFIXEDTransform);
		
		pawnAnimation["changeItem"].layer = 1;
		
		pawnAnimation["event0_in"].layer = 4;
		pawnAnimation["event0"].layer = 4;
		pawnAnimation["event0_out"].layer = 4;
		
		isFiring = false;
		changingItem = false;
		
		canMiddleStep = true;
		
		isReloading = false;
		
		foreach (AnimationState state in pawnAnimation) {
			
			pawnAnimation.Play(state.name);
			
		}

	}
	
	void FixedUpdate () {
		
		// While the file book is open, the pawn eases toward local origin; otherwise it eases to
		// local y = 2, closing a share of the gap each step.
		if (HM_fileBook.instance.opened) {
			
			transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(0,0,0), Time.deltaTime * 5f);
			
		}
		
		else {
			
			transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(0,2,0), Time.deltaTime * 5f);
			
		}
		
		if (canUse) {
			
			if ( !pawnAnimation.IsPlaying("FIXED_leftHandForward") ) {
				
				pawnAnimation.Play("FIXED_leftHandForward");
				
			} 
			
			pawnAnimation.Blend("FIXED_leftHandForward", 1f, 0.4f);
			
		}
		
		else {
			
			// Without canUse, the raised-hand pose loses 2 weight per second until it reaches 0.
			if (pawnAnimation["FIXED_leftHandForward"].weight > 0) {
				
				pawnAnimation["FIXED_leftHandForward"].weight -= Time.fixedDeltaTime * 2;
				
			}
			
		}		
		
		Quaternion tCamRot = mainCamTansform.rotation;
		
		Quaternion tRot;
		
		// Vertical velocity adds to the pitch: falling at -4 units per second shifts the x angle
		// by -6 degrees.
		tCamRot.eulerAngles = new Vector3 (tCamRot.eulerAngles.x + (_physicWalk.rigidbody.velocity.y * 1.5f), tCamRot.eulerAngles.y, tCamRot.eulerAngles.z);
		
		tRot = Quaternion.Lerp (transform.rotation, tCamRot, Time.fixedDeltaTime * 5f);
		
		transform.rotation = tRot;
		
		// Locomotion blending runs only while no change, fire/hit or use action is active.
		if (changingItem == false && isFiring == false && isUsing == false) {
			
			if ( _physicWalk.grounded ) {
				
				if (InputManager.instance.GetInputValue("Sprint") != 0) {
					
					// Example at speed 5: a sprint weight of 5*0.2+0.1 = 1.1, against 5*0.035+0.1
					// = 0.275 when walking; the clip speed is 1.6 in both cases.
					pawnAnimation.Blend("run"+animationType, (_physicWalk.rigidbody.velocity.magnitude * 0.2f) + 0.1f, 0.2f);
					
					pawnAnimation["run"+animationType].speed = _physicWalk.rigidbody.velocity.magnitude * 0.32f;
					
				}
				
				else {
					
					pawnAnimation.Blend("run"+animationType, (_physicWalk.rigidbody.velocity.magnitude * 0.035f) + 0.1f,  0.2f);
					
					pawnAnimation["run"+animationType].speed = _physicWalk.rigidbody.velocity.magnitude * 0.32f;
					
				}
				
			}
			
			else {
				
				// In the air, the run clip fades to weight 0 over one second.
				pawnAnimation.Blend("run"+animationType, 0f, 1f);
				
				pawnAnimation["run"+animationType].speed = _physicWalk.rigidbody.velocity.magnitude * 0.1f;
				
			}
			
			
			if (!pawnAnimation.IsPlaying("idle"+animationType)) {
				
				pawnAnimation.Play("idle"+animationType);
				
			}
			
			foreach (AnimationState anims in pawnAnimation) {
				
				// After animationType changes, the clips of the old item fade at 2.5 weight per
				// second; FIXED clips are left to their own logic.
				if ( (!anims.name.Contains( animationType) ) && (!anims.name.Contains("FIXED")) ) {
					
					anims.weight -= Time.fixedDeltaTime * 2.5f;
					
				}
				
			}
			
		}
		
		// A footstep plays at the middle of the run cycle and again when normalizedTime passes 1;
		// the time is then reset and the middle step is re-armed.
		if (_physicWalk.grounded) {
			
			if ( pawnAnimation["run"+animationType].normalizedTime > 1f ) {
				
				makeStep();
				
				pawnAnimation["run"+animationType].normalizedTime = 0f;
				
				canMiddleStep = true;
				
			}
			
			if ( (pawnAnimation["run"+animationType].normalizedTime >= 0.5f) && canMiddleStep) {
				
				canMiddleStep = false;
				
				makeStep();
				
			}
			
		}
		
	}
	
	/// <summary>
	/// Skipped while isUsing. The item swap happens at half the clip length, and changingItem
	/// blocks locomotion blending until then.
	/// </summary>
	public IEnumerator changeItem () {
		
		if ( isUsing == false ) {
			
			changingItem = true;
			
			pawnAnimation["changeItem"].time = 0;
			
			if (!pawnAnimation.IsPlaying("changeItem")) {
				
				pawnAnimation.Play("changeItem");
				
			}
			
			pawnAnimation.Blend("changeItem", 1f, 0.5f);
			
			yield return new WaitForSeconds(pawnAnimation["changeItem"].length * 0.5f);
			
			changingItem = false;
			
			HM_playerManager.instance.updateWeaponPawn();
			
		}
		
	}
	
	public IEnumerator fire () {
		
		if (isUsing == false) {
		
			isFiring = true;
			
			pawnAnimation["fire"+animationType].time = 0;
			pawnAnimation["fire"+animationType].speed = 1;
		
			if (!pawnAnimation.IsPlaying("fire"+animationType)) {
			
				pawnAnimation.Play("fire"+animationType);
			
			}
		
			pawnAnimation.Blend("fire"+animationType, 1f, 1f);
			
			// Recoil: a camera wobble, and the camera position pulled back 1.25 units along its
			// forward direction.
			HM_MouseLook.instance.wobble(0f, 0.35f, 0f, 10f);
			
			Vector3 tmpPosMod = Camera.main.transform.position;
			
			tmpPosMod -= Camera.main.transform.forward * 1.25f;
			
			HM_MouseLook.instance._camPos.position = tmpPosMod;
			
			yield return new WaitForSeconds(pawnAnimation["fire"+animationType].length);
			
			isFiring = false;
		
		}
		
	}
	
	/// <summary>
	/// Negative speed plays both hit clips backwards at half speed.
	/// </summary>
	public void reverseCurrAnim () {
		
		pawnAnimation["hit"+animationType].speed = -0.5f;
		
		pawnAnimation["hit2"+animationType].speed = -0.5f;
		
	}
	
	public IEnumerator hit (int i) {
		
		if (isUsing == false) {
			
			isFiring = true;
			
			string tmpS = string.Empty;
			
			// i == 1 selects the hit2 clip; any other value plays hit.
			if (i == 1) {
				
				tmpS = "2";
				
			}
			
			pawnAnimation["hit"+tmpS+animationType].time = 0;
			pawnAnimation["hit"+tmpS+animationType].speed = 1;
			
			if (!pawnAnimation.IsPlaying("hit"+tmpS+animationType)) {
				
				pawnAnimation.Play("hit"+tmpS+animationType);
				
			}
			
			pawnAnimation.Blend("hit"+tmpS+animationType, 1f, 0.1f);
			
			HM_MouseLook.instance.wobble(0f, 0.35f, 0f, 10f);
			
			Vector3 tmpPosMod = Camera.main.transform.position;
			
			tmpPosMod -= Camera.main.transform.forward * 1.25f;
			
			HM_MouseLook.instance._camPos.position = tmpPosMod;
			
			// isFiring clears after 75% of the clip, before the swing fully ends.
			yield return new WaitForSeconds(pawnAnimation["hit"+tmpS+animationType].length * 0.75f);
			
			isFiring = false;
			
		}
		
	}
	
	public void runUseRoutine () {
		
		StartCoroutine(use());
		
	}
	
	/// <summary>
	/// After the switch clip, canUse and isUsing are cleared, so FixedUpdate fades the raised-hand
	/// pose out.
	/// </summary>
	public IEnumerator use () {
		
		if (isUsing == false) {
			
			isUsing = true;
			
			pawnAnimation.Play("FIXED_leftHandSwitch");
			
			yield return new WaitForSeconds(pawnAnimation["FIXED_leftHandSwitch"].length);
			
			canUse = false;
			
			isUsing = false;
			
		}
		
	}

	/// <summary>
	/// The gun's ammo changes only after the whole reload clip has played.
	/// </summary>
	public IEnumerator reload (HM_pistol gun) {
		
		if (isUsing == false) {
			
			isReloading = true;
			
			pawnAnimation["reload"+animationType].time = 0;
		
			if (!pawnAnimation.IsPlaying("reload"+animationType)) {
			
				pawnAnimation.Play("reload"+animationType);
			
			}
		
			pawnAnimation.Blend("reload"+animationType, 1f, 0.5f);
			
			yield return new WaitForSeconds(pawnAnimation["reload"+animationType].length);
			
			gun.executeReload();
			
			isReloading = false;
			
		}
		
	}
	
	/// <summary>
	/// Uses the same reload clip and timing as reload, but finishes on the flashlight.
	/// </summary>
	public IEnumerator changeBattery (HM_flashlight flashlight) {
		
		if (isUsing == false) {
			
			isReloading = true;
			
			pawnAnimation["reload"+animationType].time = 0;
		
			if (!pawnAnimation.IsPlaying("reload"+animationType)) {
			
				pawnAnimation.Play("reload"+animationType);
			
			}
		
			pawnAnimation.Blend("reload"+animationType, 1f, 0.5f);
			
			yield return new WaitForSeconds(pawnAnimation["reload"+animationType].length);
			
			flashlight.executeReload();
			
			isReloading = false;
			
		}
		
	}
	
	public IEnumerator timeEvent (string type) {
		
		Debug.Log("starting time event");

		// A null or empty type only logs and ends, without setting isUsing.
		if (type == string.Empty || type == null) {
			
			Debug.Log("Cant execute time event called: " + type);
			
		}
		
		else if (type == "event0") {
			
			isUsing = true;
			
			pawnAnimation.Play(type + "_in");
			
			//wait for the in animation to finish
			
			yield return new WaitForSeconds(pawnAnimation[type + "_in"].length);
			
			float smashCounter = 0f;
			
			// The event clip is frozen at speed 0; its position is driven entirely by smashCounter
			// below.
			pawnAnimation[type].weight = 1f;
			
			pawnAnimation[type].normalizedTime = 0f;
			
			pawnAnimation[type].speed = 0f;
			
			pawnAnimation.Play(type);
			
			while (true) { //loop until we get the proper timing
				
				// Each frame, the clip position eases toward smashCounter, so progress looks
				// smooth.
				pawnAnimation[type].normalizedTime = Mathf.Lerp(pawnAnimation[type].normalizedTime, smashCounter, Time.fixedDeltaTime * 5f);
				
				Debug.Log(smashCounter);
				
				// Holding Action adds 5*fixedDeltaTime per frame (0.1 at 0.02), so about ten held
				// frames are enough; releasing removes fixedDeltaTime per frame, and the counter
				// never drops below 0.
				if (InputManager.instance.GetInputValue("Action") == 1f) { //fake counter input
					
					smashCounter += Time.fixedDeltaTime * 5f;
					
				}
				
				else {
					
					smashCounter -= Time.fixedDeltaTime;
					
				}
				
				if (smashCounter <= 0f) {
					
					smashCounter = 0f;
					
				}
				
				if (smashCounter >= 1f) {
					
					break; //we got it just break the loop
					
				}
				
				yield return 0;
				
			}
			
			pawnAnimation.Play(type + "_out");
			
			yield return new WaitForSeconds(pawnAnimation[type + "_out"].length);
			
			// Releases the camera override set by setViewTransform or setCanUse.
			HM_MouseLook.instance.alternateCamPos = null;
			
			isUsing = false;
			
		}
		
	}
	
	void makeStep () {
		
		// No audio settings are passed; the footstep sound plays at the pawn's position.
		soundPlayer.instance.playSound(HM_playerManager.instance.footstepSound, (audioSettings)null, transform.position);
		
	}
	
	/// <summary>
	/// Clears every busy flag after deserialization, so state loaded from a save cannot block
	/// locomotion or the isUsing gate.
	/// </summary>
	void OnDeserialized () {

		isUsing = false;
		isFiring = false;
		changingItem = false;
		
		canMiddleStep = true;
		
		isReloading = false;
		
	}
	
	public void setViewTransform (GameObject _transform) {
		
		if (_transform != null) {
		
			HM_MouseLook.instance.alternateCamPos = _transform.transform;
		
		}
		
	}
	
	/// <summary>
	/// Points the camera at the given object if one is passed, then sets canUse, which makes
	/// FixedUpdate raise the left hand.
	/// </summary>
	public void setCanUse (GameObject _transform) {
		
		if (_transform != null) {
			
			HM_MouseLook.instance.alternateCamPos = _transform.transform;
		
		}
		
		canUse = true;
		
	}
	
	public void setCantUse () {
		
		HM_MouseLook.instance.alternateCamPos = null;
		
		canUse = false;
		
	}

}
