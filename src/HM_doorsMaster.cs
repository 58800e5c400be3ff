/*
 * Runs a door whose two child terminals, door_terminal_a and door_terminal_b, report through
 * setState whether the player may use it. Each frame, Update first highlights the door while the
 * camera looks at its focus collider. It then, depending on _doorType, starts the open and close
 * coroutines on the Action input or on its own. The working flag blocks a new transition until the
 * running animation coroutine ends, and opened records which way the door last moved. Nothing in
 * Update runs while the player is using, reloading or firing, or while in cinematic mode or
 * paused.
 */
using UnityEngine;
using System.Collections;

[SerializeAll]
public class HM_doorsMaster : MonoBehaviour {
	
	private HM_doorsTerminal terminal_a;
	private HM_doorsTerminal terminal_b;
	
	public doorType _doorType = doorType.Manual_full;
	public doorTerminalType _doorTerminalType_a;
	public doorTerminalType _doorTerminalType_b;
	
	/// <summary>
	/// Written only by the terminals: 0 when the player leaves a trigger, 1 when a terminal check
	/// failed, 2 when it passed.
	/// </summary>
	private int state = 0;
	
	/// <summary>
	/// True from the moment a transition starts until the open or close coroutine finishes its
	/// animation wait.
	/// </summary>
	private bool working = false;
	private bool opened = false;
	
	/// <summary>
	/// Key looked up by terminal a: an adventure item ID for Item terminals, or a switch ID whose
	/// value is compared with terminal_a_testVALUE.
	/// </summary>
	public int terminal_a_testID;
	public int terminal_b_testID;
	
	public int terminal_a_testVALUE;
	public int terminal_b_testVALUE;
	
	public Animation wingAnimation;
	public float timeToClose = 3.0f;
	/// <summary>
	/// wingAnimation must hold clips named animPrefix + "_open" and animPrefix + "_close".
	/// </summary>
	public string animPrefix = string.Empty;
	
	private bool amIHighlighted = false;
	
	public AudioClip openSFX = null;
	public AudioClip closeSFX = null;
	
	public bool deactivateCollider = true;
	public Collider[] doorsColliders = null;

	public bool removeItemAfterUse = true;

	/// <summary>
	/// Shown when Action is pressed in state 1; an empty string turns the message off.
	/// </summary>
	public string textToDisplayIfFail = "Locked...";
	public float textToDisplayIfFailAutohide = 5.0f
;
	
	void Start () {
		
		// Both child terminals with HM_doorsTerminal components are required; a missing child
		// makes Find return null.
		terminal_a = transform.Find ("door_terminal_a").GetComponent <HM_doorsTerminal> ();
		terminal_b = transform.Find ("door_terminal_b").GetComponent <HM_doorsTerminal> ();
		
		terminal_a.setup (_doorTerminalType_a);
		terminal_b.setup (_doorTerminalType_b);

		gameObject.GetComponent <HighlightableObject>().ConstantParams(new Color(1f,1f,1f,0.2f));

	}
	
	/// <summary>
	/// Looks the children up again instead of using Start's references, and stores the types so the
	/// fields match what the terminals now test.
	/// </summary>
	public void updateTerminals (doorTerminalType dA, doorTerminalType dB) {
		
		terminal_a = transform.Find ("door_terminal_a").GetComponent <HM_doorsTerminal> ();
		terminal_b = transform.Find ("door_terminal_b").GetComponent <HM_doorsTerminal> ();
		
		terminal_a.setup (dA);
		terminal_b.setup (dB);
		
		_doorTerminalType_a = dA;
		_doorTerminalType_b = dB;
		
	}

	void Update () {

		if (HM_pawnInterpolate.instance.isUsing || HM_pawnInterpolate.instance.isReloading || HM_pawnInterpolate.instance.isFiring || HM_playerManager.instance.cinematicMode || HM_playerManager.instance.isPaused) {
			return;
		}

		// highlight
		if (Camera.main != null && state >= 1 && !working) {
			RaycastHit _focus;
			// The ray reaches 2 units, and the layer mask -2048 clears bits 0 to 10, so colliders
			// on layers 0 through 10 are not hit.
			if (Physics.Raycast (Camera.main.transform.position, Camera.main.transform.forward, out _focus, 2.0f, -2048)) {
				// For a door object named "door1", the focus collider must be tagged
				// "focusRayTest" and named "door1_f".
				if (_focus.collider.tag == "focusRayTest" && _focus.collider.name == gameObject.name + "_f") {
					if (!amIHighlighted) {
						amIHighlighted = true;
						// The hint is shown only on the frame the highlight switches on, not every
						// frame it stays on.
						gameObject.GetComponent <HighlightableObject>().ConstantOn();
						HM_3DHUD.instance.displayHint ("to open", "Action", 1.0f);
					}
				} else if (amIHighlighted) {
					amIHighlighted = false;
					gameObject.GetComponent<HighlightableObject>().ConstantOff();
				}

			} else if (amIHighlighted) {
				amIHighlighted = false;
				gameObject.GetComponent<HighlightableObject>().ConstantOff();
			}
			
		} else if (amIHighlighted) {
			amIHighlighted = false;
			gameObject.GetComponent<HighlightableObject>().ConstantOff();
		}

		// default or item
		if (_doorType == doorType.Manual_full) {
		
			if (InputManager.instance.GetInputValue("Action") != 0) {

				// Manual_full: Action toggles the door, opening it when closed and closing it when
				// open.
				if (state == 2 && !working && amIHighlighted) {
					working = true;
					if (!opened) {
						RadicalRoutineExtensions.StartExtendedCoroutine (gameObject, open());
					} else {
						RadicalRoutineExtensions.StartExtendedCoroutine (gameObject, close());
					}
				} else if (state == 1 && !working && amIHighlighted && textToDisplayIfFail != string.Empty) {

					HM_3DHUD.instance.displayDialog(textToDisplayIfFail, textToDisplayIfFailAutohide);

				}

			}
		}
	
		// Automatic_full
		if (_doorType == doorType.Automatic_full) {
			// Automatic_full doors open as soon as the state reaches 2 and then close themselves after
			// timeToClose seconds.
			if (state == 2 && !working && !opened) {
				working = true;
				RadicalRoutineExtensions.StartExtendedCoroutine (gameObject, open());
				RadicalRoutineExtensions.StartExtendedCoroutine (gameObject, countToClose(timeToClose));
			}
		}
		
		// Automatic_close
		if (_doorType == doorType.Automatic_close) {

			// Automatic_close: Action only opens the door; closing is always left to countToClose.
			if (InputManager.instance.GetInputValue("Action") != 0) {

				if (state == 2 && !working && amIHighlighted) {
					working = true;
					if (!opened) {
						RadicalRoutineExtensions.StartExtendedCoroutine (gameObject, open());
						RadicalRoutineExtensions.StartExtendedCoroutine (gameObject, countToClose(timeToClose));
					}
				} else if (state == 1 && !working && amIHighlighted && textToDisplayIfFail != string.Empty) {
	
					HM_3DHUD.instance.displayDialog(textToDisplayIfFail, textToDisplayIfFailAutohide);
	
				}

			}


		}
		
		// Automatic_open
		if (_doorType == doorType.Automatic_open) {
			// Automatic_open: the door opens by itself whenever state is 2 and it is closed.
			if (state == 2 && !working && !opened) {
				working = true;
				RadicalRoutineExtensions.StartExtendedCoroutine (gameObject, open());
			}

			if (InputManager.instance.GetInputValue("Action") != 0 && amIHighlighted) {
				
				if (state == 2 && !working) {
					if (opened) {
						working = true;
						// Resetting state to 0 keeps the automatic open above from firing again
						// right after the close, until a terminal reports 2 again.
						state = 0;
						RadicalRoutineExtensions.StartExtendedCoroutine (gameObject, close());
					}
				} else if (state == 1 && !working && textToDisplayIfFail != string.Empty) {

					HM_3DHUD.instance.displayDialog(textToDisplayIfFail, textToDisplayIfFailAutohide);
				
				}
			
			}
			
		}
		
	}
	
	public void setState (int _state) {
		state = _state;
	}
	
	/// <summary>
	/// Waits _time seconds and then starts close; with timeToClose 3 and a 1 second open clip, the
	/// door stands fully open for about 2 seconds.
	/// </summary>
	private IEnumerator countToClose (float _time) {
		yield return new WaitForSeconds (_time);
		RadicalRoutineExtensions.StartExtendedCoroutine (gameObject, close());
	}
	
	private IEnumerator open () {

		soundPlayer.instance.playSound (openSFX, soundPlayer.instance.defaultSettings, gameObject.transform.position);

		// prevents weird door triggering
		if (deactivateCollider) {
			foreach (Collider c in doorsColliders) {
				c.enabled = false;
			}
		}

		wingAnimation.Play((animPrefix + "_open"));
		// The wait lasts exactly the clip's length, so the colliders stay off and working stays
		// true for the whole animation.
		yield return new WaitForSeconds (wingAnimation[animPrefix + "_open"].length);
		opened = true;
		working = false;

		if (deactivateCollider) {
			foreach (Collider c in doorsColliders) {
				c.enabled = true;
			}
		}
	}
	
	private IEnumerator close () {

		soundPlayer.instance.playSound (closeSFX, soundPlayer.instance.defaultSettings, gameObject.transform.position);

		// prevents weird door triggering
		if (deactivateCollider) {
			foreach (Collider c in doorsColliders) {
				c.enabled = false;
			}
		}
		
		wingAnimation.Play((animPrefix + "_close"));
		yield return new WaitForSeconds (wingAnimation[animPrefix + "_close"].length);
		opened = false;
		working = false;
		
		if (deactivateCollider) {
			foreach (Collider c in doorsColliders) {
				c.enabled = true;
			}
		}
	}
	
	void OnDrawGizmos () {
	}
	
	
}
