/*
 * Runs an ordered list of scripted actions on this game object once a trigger fires. The trigger
 * can be scene start, a switch value polled every tenth of a second, a named call, the player
 * using the object, or the player entering or leaving its trigger volume. Each entry point only
 * sets the go flag; Update sees it on its next tick and starts the exe coroutine for the action at
 * goID. When exe ends it advances goID and sets go again, so actions run one at a time, each after
 * the previous one has finished. An optional switch test can gate the start, call/use and trigger
 * paths, and a saved-game load repeats the start setup through OnGameLoaded.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[SerializeAll]
public class actionInterface : MonoBehaviour {
	
	// Action list
	public List<normalAction> actions = new List<normalAction>();
	
	// Action reference
	public bool byPass = false;
	/// <summary>
	/// Selects which entry point may set go; calls and events that don't match it are ignored.
	/// </summary>
	public actionCondition actionTrigger = actionCondition.OnStart;
		/// <summary>
		/// Key that callMe must receive for an OnCall trigger to queue the list.
		/// </summary>
		public string call = string.Empty;
		/// <summary>
		/// Switch ID read from switchManager both by the Switch triggers in Update and by the
		/// checkSwitch gate.
		/// </summary>
		public int switchIDToTrack = 0;
		public int switchValue = 1;
		/// <summary>
		/// Comparison for the checkSwitch gate: with SwitchEqualGrater and switchValue 1, a stored
		/// value of 3 passes and 0 fails.
		/// </summary>
		public switchTestType checkSwitchType = switchTestType.SwitchEqualGrater;
		
	/// <summary>
	/// When true, the start, call/use and trigger paths test the switch first and return without
	/// setting go if the test fails.
	/// </summary>
	public bool checkSwitch = false;
	
	/// <summary>
	/// Set by the entry points and by exe after each action, and cleared by Update just before it
	/// starts exe, so one set flag starts one coroutine.
	/// </summary>
	private bool go = false;
	/// <summary>
	/// Index of the next action to run; exe increments it after each action until the last one.
	/// </summary>
	private int goID = 0;
	/// <summary>
	/// Latches the Switch triggers in Update, so a switch that stays matched queues the list only
	/// once.
	/// </summary>
	private bool triggered = false;
	/// <summary>
	/// Player cameras switched off by a cinematic-on action, kept so that a later cinematic-off
	/// action on this same component can switch them back on.
	/// </summary>
	private Camera[] currCameras;
	
	public bool visible = true;
	
	// Action on use
	private actionUseHelper useHelper;
	/// <summary>
	/// Plays the player's use routine when callMe accepts a use; together with the next flag it
	/// also plays when the switch gate fails.
	/// </summary>
	public bool fireUseAnimIfOnUse = true;
	public bool fireUseAnimIfOnUseIfFail = true;
	/// <summary>
	/// Dialog text shown when the switch gate fails; left empty, nothing is shown.
	/// </summary>
	public string textIfFailed = string.Empty;
	/// <summary>
	/// Seconds before that dialog hides; zero or less suppresses the dialog on the gate-failure
	/// paths.
	/// </summary>
	public float textIfFailedAutohide = 5f;
	
	// Interval
	private float sec = 0.1f;
	/// <summary>
	/// Frame time accumulated since the last tick.
	/// </summary>
	private float timer;


	/// <summary>
	/// Subscribes while enabled and unsubscribes in OnDisable, so a disabled component doesn't
	/// react to loads and the manager doesn't keep its handler.
	/// </summary>
	void OnEnable () {
		HM_saveGameManager.instance.OnGameLoaded += OnGameLoaded;
	}

	void OnDisable () {
		HM_saveGameManager.instance.OnGameLoaded -= OnGameLoaded;
	}
	
	// Runs the start checks again once a saved game has been loaded
	void OnGameLoaded () {
		// Same steps as Start; Start returns early during a load, so for a loaded game this is
		// where an OnStart list is queued and the use helper is added.
		if (actionTrigger == actionCondition.OnStart) {
			if(checkSwitch){
				
				// Each if below compares the tracked switch with switchValue for one
				// checkSwitchType; only the branch matching the chosen type can set ret.
				bool ret = false;
				if(checkSwitchType == switchTestType.SwitchEqual){
			
					if(switchManager.instance.getSwitchValue(switchIDToTrack) == switchValue)
						ret = true;
				}
				
				if(checkSwitchType == switchTestType.SwitchEqualGrater){
			
					if(switchManager.instance.getSwitchValue(switchIDToTrack) >= switchValue)
						ret = true;
				}
				
				if(checkSwitchType == switchTestType.SwitchEqualLess){
			
					if(switchManager.instance.getSwitchValue(switchIDToTrack) <= switchValue)
						ret = true;
				}	
				
				if(checkSwitchType == switchTestType.SwitchGreater){
			
					if(switchManager.instance.getSwitchValue(switchIDToTrack) > switchValue)
						ret = true;
				}
				
				if(checkSwitchType == switchTestType.SwitchLess){
			
					if(switchManager.instance.getSwitchValue(switchIDToTrack) < switchValue)
						ret = true;
				}
				
				// A failed gate leaves go false, and nothing in this method retries, so the
				// OnStart list doesn't run for this load.
				if(!ret){
					return;	
				}
			}
			go = true;
		}
		
		if (actionTrigger == actionCondition.OnUse) {
			// Reuses an existing actionUseHelper or adds one; the helper watches the player aiming
			// at the object and sends callMe with "use".
			useHelper = gameObject.GetComponent<actionUseHelper>();
			if (useHelper == null) {
				useHelper = gameObject.AddComponent<actionUseHelper>();
			}
		}
	}
	// Use this for initialization
	void Start () {
		// While a save is loading, setup is left to OnGameLoaded, which handles it when the load
		// event fires.
		if (HM_saveGameManager.instance.isLoading)
			return;
		
		if (actionTrigger == actionCondition.OnStart) {
			if(checkSwitch){
				
				bool ret = false;
				if(checkSwitchType == switchTestType.SwitchEqual){
			
					if(switchManager.instance.getSwitchValue(switchIDToTrack) == switchValue)
						ret = true;
				}
				
				if(checkSwitchType == switchTestType.SwitchEqualGrater){
			
					if(switchManager.instance.getSwitchValue(switchIDToTrack) >= switchValue)
						ret = true;
				}
				
				if(checkSwitchType == switchTestType.SwitchEqualLess){
			
					if(switchManager.instance.getSwitchValue(switchIDToTrack) <= switchValue)
						ret = true;
				}	
				
				if(checkSwitchType == switchTestType.SwitchGreater){
			
					if(switchManager.instance.getSwitchValue(switchIDToTrack) > switchValue)
						ret = true;
				}
				
				if(checkSwitchType == switchTestType.SwitchLess){
			
					if(switchManager.instance.getSwitchValue(switchIDToTrack) < switchValue)
						ret = true;
				}
				
				if(!ret){
					return;	
				}
			}
			// Only queues the run; Update starts the first action on its next tick.
			go = true;
		}
		
		if (actionTrigger == actionCondition.OnUse) {
			useHelper = gameObject.GetComponent<actionUseHelper>();
			if (useHelper == null) {
				useHelper = gameObject.AddComponent<actionUseHelper>();
			}
		}
	}
	
	// Update is called once per frame
	void Update () {

		// While paused, no tick happens and timer doesn't grow, so pending go flags and switch
		// checks wait until unpause.
		if (HM_playerManager.instance.isPaused)
			return;

		timer += Time.deltaTime;
		
		// Example: at 0.04 s per frame, timer reaches 0.12 on the third frame; one tick runs and
		// timer -= sec leaves 0.02, which keeps the remainder instead of dropping it.
		if (timer > sec) {

			// CONTROLLO SU SWITCH SCRIPTABLE-------------------------------------
			if (actionTrigger == actionCondition.SwitchEqual) {
				// Each Switch trigger fires on the first tick where its comparison holds;
				// triggered then keeps it from firing again.
				if (switchManager.instance.getSwitchValue(switchIDToTrack) == switchValue && triggered == false) {
					go = true;
					triggered = true;
				}
			}
		
			if (actionTrigger == actionCondition.SwitchGreater) {
				if (switchManager.instance.getSwitchValue(switchIDToTrack) > switchValue && triggered == false) {
					go = true;
					triggered = true;
				}
			}
		
			if (actionTrigger == actionCondition.SwitchLess) {
				if (switchManager.instance.getSwitchValue(switchIDToTrack) < switchValue && triggered == false) {
					go = true;
					triggered = true;
				}
			}
			// CONTROLLO SU SWITCH SCRIPTABLE-------------------------------------
		
			if (go) {
				// Cleared before starting, so the next tick doesn't start a second coroutine for
				// the same action; exe sets it again when it wants the next one.
				go = false;
				StartCoroutine(exe(goID));
			}

			timer -= sec;
		}
	}
	
	public void callMe (string k) {
		Debug.Log("Something called me! Report: " + gameObject.name);

		// The gate runs before the key is checked, so a failing gate gives its feedback for any
		// incoming key, even one this component wouldn't act on.
		if(checkSwitch){
			
			bool ret = false;
			if(checkSwitchType == switchTestType.SwitchEqual){
		
				if(switchManager.instance.getSwitchValue(switchIDToTrack) == switchValue)
					ret = true;
			}
			
			if(checkSwitchType == switchTestType.SwitchEqualGrater){
		
				if(switchManager.instance.getSwitchValue(switchIDToTrack) >= switchValue)
					ret = true;
			}
			
			if(checkSwitchType == switchTestType.SwitchEqualLess){
		
				if(switchManager.instance.getSwitchValue(switchIDToTrack) <= switchValue)
					ret = true;
			}	
			
			if(checkSwitchType == switchTestType.SwitchGreater){
		
				if(switchManager.instance.getSwitchValue(switchIDToTrack) > switchValue)
					ret = true;
			}
			
			if(checkSwitchType == switchTestType.SwitchLess){
		
				if(switchManager.instance.getSwitchValue(switchIDToTrack) < switchValue)
					ret = true;
			}
			
			// On a failed gate, the use animation plays only if both fire flags are on, and the
			// dialog shows only if there is text and a positive autohide time.
			if(!ret){

				//firing animation if onuse and fire fail is enabled
				if(fireUseAnimIfOnUse && fireUseAnimIfOnUseIfFail)
					HM_pawnInterpolate.instance.runUseRoutine();

				// fire a text if not null
				if(textIfFailed != string.Empty && textIfFailedAutohide > 0.0f)
					HM_3DHUD.instance.displayDialog(textIfFailed, textIfFailedAutohide);
				
				
				return;	
			}
		}
		
		// OnCall queues only on an exact, case-sensitive match with call; other keys fall through.
		if(actionTrigger == actionCondition.OnCall && k == call) {
			go = true;
		}
		
		// "use" is the key actionUseHelper sends; on success the use animation plays whenever
		// fireUseAnimIfOnUse is set.
		if (actionTrigger == actionCondition.OnUse && k == "use") {

			//firing animation if onuse is enabled
			if(fireUseAnimIfOnUse)
				HM_pawnInterpolate.instance.runUseRoutine();

			go = true;
		}
		
	}
	
	/// <summary>
	/// Runs the single action at id: the block whose type equals currAction.action does the work,
	/// and blocks that yield keep the coroutine, and with it the chain, waiting until they finish.
	/// </summary>
	IEnumerator exe (int id) {
	
		// Returns before the advance step at the bottom, so go isn't set again and no later action
		// runs.
		if (byPass) {
			Debug.Log("Function bypassed.");
			yield break;
		}
	
		normalAction currAction = actions[id];

		// CALL OBJECT ---------------------------------------------------------------------
		if (currAction.action == actionType.Call) {
			if (currAction.settings._object != null) {
				// Forwards _string as the key to the target's actionInterface, letting one list
				// start another object's OnCall or use list.
				actionInterface k = currAction.settings._object.GetComponent<actionInterface>();
				k.callMe(currAction.settings._string);
			}
		}
		// CALL OBJECT ---------------------------------------------------------------------
		
		// CHANGE ANIMATION PROPERETIES ----------------------------------------------------
		if (currAction.action == actionType.ChangeAnimationPropereties) {
		
			float step = 0f;
			// t1 is the lerp fraction per 0.1 s step: with _smooth 2, t1 is 0.05 and speed moves
			// toward _float over about twenty steps, with t near 1 at the end. Mathf.Lerp clamps
			// t, so _smooth 0 gives an infinite t1, sets the target at once and leaves after one
			// step.
			float t1 = (1/currAction.settings._smooth) * 0.1f;
			float t = t1;
			
			// The speed of the object's default clip state, captured once so every step lerps from
			// the same origin.
			float bSpeed = currAction.settings._object.animation[currAction.settings._object.animation.clip.name].speed;
			while(true) {
				currAction.settings._object.animation[currAction.settings._object.animation.clip.name].speed = Mathf.Lerp(bSpeed, currAction.settings._float, t);
				
				// Waiting here holds the chain, because goID advances only after the loop ends.
				yield return new WaitForSeconds(0.1f);
				t += t1;
				
				step += 0.1f;
				if(step >= currAction.settings._smooth)
					break;
			}
		}
		// CHANGE ANIMATION PROPERETIES ----------------------------------------------------
		
		// CHANGE SOUND PROPERETIES -------------------------------------------------------
		if (currAction.action == actionType.ChangeSoundPropereties) {
		
			AudioSource tmpS = null;
			// Picks the first soundPlayer channel whose clip is _aclip; its pitch is then ramped
			// the same way as the animation speed above.
			foreach(AudioSource k in soundPlayer.instance.channels) {
				if (k.clip == currAction.settings._aclip) {
					tmpS = k;
					break;	
				}
			}

			float step = 0f;
			float t1 = (1/currAction.settings._smooth) * 0.1f;
			float t = t1;

			float bPitch = tmpS.pitch;
			while(true) {
				tmpS.pitch = Mathf.Lerp(bPitch, currAction.settings._float, t);
				
				yield return new WaitForSeconds(0.1f);
				t += t1;
				
				step += 0.1f;
				if(step >= currAction.settings._smooth)
					break;
			}
		}
		// CHANGE SOUND PROPERETIES -------------------------------------------------------
	
		// DESTROY OBJECT ------------------------------------------------------------------
		if (currAction.action == actionType.Destroy) {
			if (currAction.settings._object != null) {
				Destroy(currAction.settings._object);
			}
		}
		// DESTROY OBJECT ------------------------------------------------------------------

		// DISABLE OBJECT ---------------------------------------------------------------------
		if (currAction.action == actionType.Disable) {
			// SetActiveRecursively sets the target and all of its children; Enable below does the
			// same with true.
			currAction.settings._object.SetActiveRecursively(false);
		}
		// DISABLE OBJECT ---------------------------------------------------------------------

		// ENABLE OBJECT ---------------------------------------------------------------------
		if (currAction.action == actionType.Enable) {
			currAction.settings._object.SetActiveRecursively(true);
		}
		// ENABLE OBJECT ---------------------------------------------------------------------
		
		// LOAD GAME -----------------------------------------------------------------------
		if (currAction.action == actionType.LoadGame) {
			// nothing here ;)
		}
		// LOAD GAME -----------------------------------------------------------------------
		
		// PLAY ANIMATION ------------------------------------------------------------------
		if (currAction.action == actionType.PlayAnimation) {
			currAction.settings._object.animation.Play();
		}
		// PLAY ANIMATION ------------------------------------------------------------------
		
		// PLAY SOUND ----------------------------------------------------------------------
		if (currAction.action == actionType.PlaySound) {
		
			// A fresh audioSettings keeps its defaults, and only pitch and loop come from the
			// action; the clip plays at the world origin.
			audioSettings tmpA = new audioSettings();

			tmpA._pitch = currAction.settings._float;
			tmpA._loop = currAction.settings._bool;
			
			soundPlayer.instance.playSound(currAction.settings._aclip, tmpA, Vector3.zero);
		}
		// PLAY SOUND ----------------------------------------------------------------------
		
		// SAVE GAME -----------------------------------------------------------------------
		if (currAction.action == actionType.SaveGame) {
			HM_ingameMenuNGUI.instance.revealSaveGameMenu();
		}
		// SAVE GAME -----------------------------------------------------------------------
		
		// STOP ANIMATION ------------------------------------------------------------------
		if (currAction.action == actionType.StopAnimation) {
			currAction.settings._object.animation.Stop();
		}
		// STOP ANIMATION ------------------------------------------------------------------
		
		// STOP SOUND ----------------------------------------------------------------------
		if (currAction.action == actionType.StopSound) {
			soundPlayer.instance.stopSound(currAction.settings._aclip);
		}
		// STOP SOUND ----------------------------------------------------------------------
		
		// SWITCH ADD ----------------------------------------------------------------------
		if (currAction.action == actionType.SwitchAdd) {
			// _int is the switch ID and _int2 the amount; SwitchSub below passes the negated
			// amount, so an _int2 of 2 subtracts 2.
			switchManager.instance.iterateSwitch(currAction.settings._int, currAction.settings._int2);
		}
		// SWITCH ADD ----------------------------------------------------------------------
		
		// SWITCH SET ----------------------------------------------------------------------
		if (currAction.action == actionType.SwitchSet) {
			switchManager.instance.setSwitch(currAction.settings._int, currAction.settings._int2);
		}
		// SWITCH SET ----------------------------------------------------------------------
		
		// SWITCH SUB ----------------------------------------------------------------------
		if (currAction.action == actionType.SwitchSub) {
			switchManager.instance.iterateSwitch(currAction.settings._int, -currAction.settings._int2);
		}
		// SWITCH SUB ----------------------------------------------------------------------
		
		// WAIT ----------------------------------------------------------------------------
		if (currAction.action == actionType.Wait) {
			// The wait delays the advance at the end of exe, so the next action starts _float
			// seconds later, plus up to one Update tick.
			yield return new WaitForSeconds(currAction.settings._float);
		}
		// WAIT ----------------------------------------------------------------------------
		
		// CHANGE DOORS PROPERETIES --------------------------------------------------------
		if (currAction.action == actionType.ChangeDoorsPropereties) {
			
			// Copies the door type, terminal types, test IDs and values and the collider flag,
			// then passes the terminal types to updateTerminals; it is skipped if the target has
			// no HM_doorsMaster.
			HM_doorsMaster tmpD = currAction.settings._object.GetComponent<HM_doorsMaster>();
			
			if (tmpD != null) {
				tmpD._doorType = currAction.settings._doorType;
				tmpD._doorTerminalType_a = currAction.settings._doorTerminalType_a;
				tmpD._doorTerminalType_b = currAction.settings._doorTerminalType_b;
				
				tmpD.terminal_a_testID = currAction.settings.terminal_a_testID;
				tmpD.terminal_b_testID = currAction.settings.terminal_b_testID;
				
				tmpD.terminal_a_testVALUE = currAction.settings.terminal_a_testVALUE;
				tmpD.terminal_b_testVALUE = currAction.settings.terminal_b_testVALUE;
				
				tmpD.deactivateCollider = currAction.settings.deactivateCollider;
				
				tmpD.updateTerminals(currAction.settings._doorTerminalType_a, currAction.settings._doorTerminalType_b);
			}
		}
		// CHANGE DOORS PROPERETIES --------------------------------------------------------
		
		// SET CINEMATIC MODE --------------------------------------------------------------
		if (currAction.action == actionType.SetCinematicMode) {
			
			// setting the player cinematic mode value
			HM_playerManager.instance.cinematicMode = currAction.settings._bool;
			
			// The true branch hands the view to _camera and plays its clip named _string; the
			// false branch re-enables the cameras saved in currCameras, so it must follow a true
			// run on this same component.
			if (currAction.settings._bool == true) {
			
				// Array with the player's cameras
				currCameras = HM_playerManager.instance.gameObject.GetComponentsInChildren<Camera>();
				
				// disabling them
				foreach (Camera k in currCameras) {
					k.enabled = false;
				}
			
				// The cinematic camera object and its children are activated and the camera
				// enabled before playback.
				currAction.settings._camera.gameObject.SetActiveRecursively(true);
				currAction.settings._camera.enabled = true;
			
				// forcing the position at the frame 0
				currAction.settings._camera.animation[currAction.settings._string].normalizedTime = 0f;
				
				currAction.settings._camera.animation.Play(currAction.settings._string);

				// forcing frak cache problem
				int currAnimEvent = 0;
				bool test = true;
				while (true) {
					// The loop polls every frame and ends when the clip stops or the Pause input
					// reads 1, which also starts a 0.3 s fade to a fully transparent black mask.
					// Neither exit restores the player cameras; that takes a later action with
					// _bool false.
					if (currAction.settings._camera.animation.isPlaying) {
						// exit from cinematic
						if (InputManager.instance.GetInputValue("Pause") == 1f) {
							HM_screenFader.instance.setDamageMask(new Color(0f, 0f, 0f, 0f), 0.3f);
							
							break;
						}
						
						// animation event
						if (test && currAction.settings._animEvents.Count > 0) {
							if (currAction.settings._animEvents[currAnimEvent].normalizedTime
								<= currAction.settings._camera.animation[currAction.settings._string].normalizedTime)
							{
								// The event key goes to callMe on this object's components, so an
								// OnCall list here whose call equals callKey is queued and starts
								// on its next Update tick.
								gameObject.SendMessage("callMe", currAction.settings._animEvents[currAnimEvent].callKey, SendMessageOptions.DontRequireReceiver);
								currAnimEvent++;
								
								if (currAnimEvent >= currAction.settings._animEvents.Count) {
									test = false;
								}
							}
						}
					}
					else {
						break;
					}
					
					yield return null;
				}
			}
			else {
				foreach (Camera k in currCameras) {
					k.enabled = true;
				}
				// Deactivates the cinematic camera object and its children after the player
				// cameras are switched back on.
				currAction.settings._camera.gameObject.SetActiveRecursively(false);
			}
		}
		// SET CINEMATIC MODE --------------------------------------------------------------
		
		// SCREEN FADE ---------------------------------------------------------------------
		if (currAction.action == actionType.ScreenFade) {
			// Starts the fade to _color over _float and holds the chain until the fader stops
			// reporting fading.
			HM_screenFader.instance.setDamageMask(currAction.settings._color, currAction.settings._float);
			while(HM_screenFader.instance.fading){
				yield return null;
			}
		}
		// SCREEN FADE ---------------------------------------------------------------------
		
		// SET LIGHT POWER -----------------------------------------------------------------
		if (currAction.action == actionType.SetLightPower) {
			if (currAction.settings._bool == true) {
				HM_dynamicLightPower.instance.turnOn();
			}
			else {
				HM_dynamicLightPower.instance.turnOff();
			}
		}
		// SET LIGHT POWER -----------------------------------------------------------------
		
		// ADD ITEM ------------------------------------------------------------------------
		if (currAction.action == actionType.AddItem) {
			// _int indexes HM_DATA's runtime table for the item kind; Add and Remove actions with
			// the same _int refer to the same entry, for items, files and weapons alike.
			adventureItem tmp = HM_DATA.instance.runtimeAdventureItems[currAction.settings._int];
			HM_playerManager.instance.addAdventureItem(tmp);
		}
		// ADD ITEM ------------------------------------------------------------------------
		
		// ADD FILE ------------------------------------------------------------------------
		if (currAction.action == actionType.AddFile) {
			fileItem tmp = HM_DATA.instance.runtimeFileItems[currAction.settings._int];
			HM_playerManager.instance.addFileItem(tmp);
		}
		// ADD FILE ------------------------------------------------------------------------		
		
		// ADD WEAPON ----------------------------------------------------------------------
		if (currAction.action == actionType.AddWeapon) {
			weaponItem tmp = HM_DATA.instance.runtimeWeaponItems[currAction.settings._int];
			HM_playerManager.instance.addWeaponItem(tmp);
		}
		// ADD WEAPON ----------------------------------------------------------------------		
		
		// REMOVE ITEM ------------------------------------------------------------------------
		if (currAction.action == actionType.RemoveItem) {
			adventureItem tmp = HM_DATA.instance.runtimeAdventureItems[currAction.settings._int];
			HM_playerManager.instance.removeAdventureItem(tmp);
		}
		// REMOVE ITEM ------------------------------------------------------------------------
		
		// REMOVE FILE ------------------------------------------------------------------------
		if (currAction.action == actionType.RemoveFile) {
			fileItem tmp = HM_DATA.instance.runtimeFileItems[currAction.settings._int];
			HM_playerManager.instance.removeFileItem(tmp);
		}
		// REMOVE FILE ------------------------------------------------------------------------		
		
		// REMOVE WEAPON ----------------------------------------------------------------------
		if (currAction.action == actionType.RemoveWeapon) {
			weaponItem tmp = HM_DATA.instance.runtimeWeaponItems[currAction.settings._int];
			HM_playerManager.instance.removeWeaponItem(tmp);
		}
		// REMOVE WEAPON ----------------------------------------------------------------------
		
		// SHOW HINT ------------------------------------------------------------------------
		if (currAction.action == actionType.ShowHint) {
			// A positive autoHideTime picks the overload with a timeout, and zero or less uses the
			// one without; the dialog and indication blocks below choose the same way.
			if (currAction.settings.autoHideTime > 0.0f) {
				HM_3DHUD.instance.displayHint(currAction.settings.textToDisplay, currAction.settings.stringKey, currAction.settings.autoHideTime);
			}
			else {
				HM_3DHUD.instance.displayHint(currAction.settings.textToDisplay, currAction.settings.stringKey);
			}
		}
		// SHOW HINT ------------------------------------------------------------------------
		
		// SHOW DIALOG -----------------------------------------------------------------------
		if (currAction.action == actionType.ShowDialog) {
			if (currAction.settings.autoHideTime > 0.0f) {
				HM_3DHUD.instance.displayDialog(currAction.settings.textToDisplay, currAction.settings.autoHideTime);
			}
			else {
				HM_3DHUD.instance.displayDialog(currAction.settings.textToDisplay);
			}
		}
		// SHOW DIALOG -----------------------------------------------------------------------
		
		// SHOW INDICATION -------------------------------------------------------------------
		if (currAction.action == actionType.ShowIndication) {
			if (currAction.settings.autoHideTime > 0.0f) {
				HM_3DHUD.instance.displayIndication(currAction.settings.textToDisplay, currAction.settings.autoHideTime);
			}
			else {
				HM_3DHUD.instance.displayIndication(currAction.settings.textToDisplay);
			}
		}
		// SHOW INDICATION -------------------------------------------------------------------
		
		// HIDE HINT -------------------------------------------------------------------------
		if (currAction.action == actionType.HideHint) {
			HM_3DHUD.instance.hideHint();
		}
		// HIDE HINT -------------------------------------------------------------------------
		
		// HIDE DIALOG -----------------------------------------------------------------------
		if (currAction.action == actionType.HideDialog) {
			HM_3DHUD.instance.hideDialog();
		}
		// HIDE DIALOG -----------------------------------------------------------------------
		
		// HIDE INDICATION -------------------------------------------------------------------
		if (currAction.action == actionType.HideIndication) {
			HM_3DHUD.instance.hideIndication();
		}
		// HIDE INDICATION -------------------------------------------------------------------
		
		// SLENDY TRICK ----------------------------------------------------------------------
		if (currAction.action == actionType.SlendyTrick) {
			// The trick is skipped when there is no HM_slendyAI instance.
			if (HM_slendyAI.instance != null) {
				HM_slendyAI.instance.externalTrick(currAction.settings._string, currAction.settings._object.transform);
			}
		}
		// SLENDY TRICK ----------------------------------------------------------------------
		
		// FORCE START HAUNTING --------------------------------------------------------------
		if (currAction.action == actionType.StartHaunting) {
			HM_slendyAI.instance.startHaunting();
		}
		// FORCE START HAUNTING --------------------------------------------------------------
		
		// FORCE STOP HAUNTING ---------------------------------------------------------------
		if (currAction.action == actionType.StopHaunting) {
			HM_slendyAI.instance.stopHaunting();
		}
		// FORCE STOP HAUNTING ---------------------------------------------------------------
		
		// CHANGE LIGHT PROPERTIES -----------------------------------------------------------
		if (currAction.action == actionType.ChangeLightProperties) {
			Light tmpL = currAction.settings._object.GetComponent<Light>();
			tmpL.color = currAction.settings._color;
			tmpL.intensity = currAction.settings._float;
		}
		// CHANGE LIGHT PROPERTIES -----------------------------------------------------------
		
		// EXPAND AMBIENTS -------------------------------------------------------------------
		if (currAction.action == actionType.ExpandAmbient) {
			if (HM_multiAmbientPlayer.instance != null) {
				HM_multiAmbientPlayer.instance.expandAmbient();
			}
		}
		// EXPAND AMBIENTS -------------------------------------------------------------------
		
		// PAUSE PLAYER ----------------------------------------------------------------------
		if (currAction.action == actionType.PausePlayer) {
			// PausePlayer and UnpausePlayer only toggle cinematicMode, the flag SetCinematicMode
			// also sets, without touching cameras.
			HM_playerManager.instance.cinematicMode = true;
		}
		// PAUSE PLAYER ----------------------------------------------------------------------
		
		// UNPAUSE PLAYER --------------------------------------------------------------------
		if (currAction.action == actionType.UnpausePlayer) {
			HM_playerManager.instance.cinematicMode = false;
		}
		// UNPAUSE PLAYER --------------------------------------------------------------------
		
		// UPDATE WEATHER POSITIONS ----------------------------------------------------------
		if (currAction.action == actionType.changeWeatherTarget) {
			if (HM_weatherMaster.instance != null) {
				// Skipped when there is no HM_weatherMaster; otherwise _int and _float are passed
				// unchanged.
				HM_weatherMaster.instance.changeTarget(currAction.settings._int, currAction.settings._float);
			}
		}
		// UPDATE WEATHER POSITIONS ----------------------------------------------------------
		
		// FINISH ----------------------------------------------------------------------------
		if (currAction.action == actionType.FinishEpisode) {
			// Unlock achivements
			if (HM_settings.instance._difficulty == difficulty.Easy)
				HM_communityManager.instance.submitAchivement(1);
			
			if (HM_settings.instance._difficulty == difficulty.Normal)
				HM_communityManager.instance.submitAchivement(2);
			
			if (HM_settings.instance._difficulty == difficulty.Hard)
				HM_communityManager.instance.submitAchivement(3);
			
			if (HM_settings.instance._difficulty == difficulty.Paranormal)
				HM_communityManager.instance.submitAchivement(4);
			
			// The time checks are independent of the difficulty ones: a run of 0 h 20 min submits
			// 6 and 5, 1 h 10 min only 5, and 2 h neither.
			if (HM_timeCounter.instance.hours == 0 && HM_timeCounter.instance.minutes <= 30)
				HM_communityManager.instance.submitAchivement(6);
			
			if (HM_timeCounter.instance.hours <= 1)
				HM_communityManager.instance.submitAchivement(5);
			
			Debug.Log("Episode finished!");
			// Pausing the player also stops Update ticks in this class, so a next action queued by
			// the advance step below waits until unpause.
			HM_playerManager.instance.isPaused = true;
			HM_screenFader.instance.setDamageMask(new Color(1f, 1f, 1f, 1f), 0.4f);
			
			HM_ingameMenuNGUI.instance.currMenu = 4;
		}
		// FINISH ----------------------------------------------------------------------------
		
		// ACHIVEMENT UNLOCK -----------------------------------------------------------------
		if (currAction.action == actionType.UnlockAchivement) {
			// Submits whatever ID is stored in _int, through the same call FinishEpisode uses with
			// its fixed IDs.
			HM_communityManager.instance.submitAchivement(currAction.settings._int);
		}
		// ACHIVEMENT UNLOCK -----------------------------------------------------------------
		
		// KILL PLAYER -----------------------------------------------------------------------
		if (currAction.action == actionType.killPlayer) {
			HM_playerManager.instance.killPlayer();
		}
		// KILL PLAYER -----------------------------------------------------------------------
		
		if (goID < actions.Count-1) {
			goID++;
			go = true;
		}
		else {
			finish();
		}
		
		yield return null;
	}

	void OnTriggerEnter (Collider other) {
		// Only a collider named exactly PLAYER counts; other objects entering the volume are
		// ignored.
		if (other.name != "PLAYER") {
			return;
		}
		
		if (actionTrigger == actionCondition.TriggerEnter && triggered == false) {

			if(checkSwitch){
				
				bool ret = false;
				if(checkSwitchType == switchTestType.SwitchEqual){
			
					if(switchManager.instance.getSwitchValue(switchIDToTrack) == switchValue)
						ret = true;
				}
				
				if(checkSwitchType == switchTestType.SwitchEqualGrater){
			
					if(switchManager.instance.getSwitchValue(switchIDToTrack) >= switchValue)
						ret = true;
				}
				
				if(checkSwitchType == switchTestType.SwitchEqualLess){
			
					if(switchManager.instance.getSwitchValue(switchIDToTrack) <= switchValue)
						ret = true;
				}	
				
				if(checkSwitchType == switchTestType.SwitchGreater){
			
					if(switchManager.instance.getSwitchValue(switchIDToTrack) > switchValue)
						ret = true;
				}
				
				if(checkSwitchType == switchTestType.SwitchLess){
			
					if(switchManager.instance.getSwitchValue(switchIDToTrack) < switchValue)
						ret = true;
				}	
				
				// Unlike callMe, a failed gate here only shows the dialog and never plays the use
				// animation.
				if(!ret) {
					if (textIfFailed != string.Empty) {
						if(textIfFailedAutohide > 0.0f)
							HM_3DHUD.instance.displayDialog(textIfFailed, textIfFailedAutohide);
					}
					
					return;
				}
				
			}


			go = true;
		}
	}
	
	void OnTriggerExit (Collider other) {
		if (other.name != "PLAYER") {
			return;
		}
		
		// Same rules as OnTriggerEnter, applied when the player leaves the volume instead.
		if (actionTrigger == actionCondition.TriggerExit && triggered == false) {

			if(checkSwitch){
				
				bool ret = false;
				if(checkSwitchType == switchTestType.SwitchEqual){
			
					if(switchManager.instance.getSwitchValue(switchIDToTrack) == switchValue)
						ret = true;
				}
				
				if(checkSwitchType == switchTestType.SwitchEqualGrater){
			
					if(switchManager.instance.getSwitchValue(switchIDToTrack) >= switchValue)
						ret = true;
				}
				
				if(checkSwitchType == switchTestType.SwitchEqualLess){
			
					if(switchManager.instance.getSwitchValue(switchIDToTrack) <= switchValue)
						ret = true;
				}	
				
				if(checkSwitchType == switchTestType.SwitchGreater){
			
					if(switchManager.instance.getSwitchValue(switchIDToTrack) > switchValue)
						ret = true;
				}
				
				if(checkSwitchType == switchTestType.SwitchLess){
			
					if(switchManager.instance.getSwitchValue(switchIDToTrack) < switchValue)
						ret = true;
				}	
				
				if(!ret) {
					
					if (textIfFailed != string.Empty) {
						if(textIfFailedAutohide > 0.0f)
							HM_3DHUD.instance.displayDialog(textIfFailed, textIfFailedAutohide);
					}
					
					return;
				}
				
			}

			go = true;
		}
	}
	
	void OnDestroy () {
		// Only logs; coroutines started by this component stop when it is destroyed.
		Debug.Log("OnDestroy action interface action not supported!");
	}
	
	// Finish
	void finish () {
		// Called by exe after the last action; it only logs.
		Debug.Log ("DONE!");
	}
	
	void OnDrawGizmos () {
		
		// Draws a faint white line from this object to each action's target, so the links show in
		// the editor.
		foreach(normalAction k in actions){
			if(k.settings._object != null){
				Gizmos.color = new Color(1f, 1f, 1f, 0.1f);
				Gizmos.DrawLine(gameObject.transform.position, k.settings._object.transform.position);
			}
		}
	}
}
