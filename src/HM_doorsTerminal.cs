/*
 * Acts as a trigger child of a door. When the Player enters, it runs its test and tells the parent
 * HM_doorsMaster state 2 (allowed) or 1 (blocked); leaving sets 0. The terminal picks the _a or _b
 * test fields of the master by its own GameObject name. The master sets the test type through
 * setup.
 */
using UnityEngine;

[SerializeAll]
public class HM_doorsTerminal : MonoBehaviour {
	
	private HM_doorsMaster master;
	private doorTerminalType _myType;
	
	void Start () {
		master = transform.parent.GetComponent <HM_doorsMaster>();
	}
	
	void OnTriggerEnter (Collider other) {
		if (other.tag == "Player") {
			if (_myType == doorTerminalType.Item) {
				adventureItem i = new adventureItem();
				if (this.gameObject.name == "door_terminal_a") {
					// TryGetValue sets i to null when the key is missing, which the check below
					// treats as not carrying the item.
					HM_playerManager.instance.availableAdventureItems.TryGetValue (master.terminal_a_testID, out i);
				} if (this.gameObject.name == "door_terminal_b") {
					HM_playerManager.instance.availableAdventureItems.TryGetValue (master.terminal_b_testID, out i);
				}

				if (i == null) {
					master.setState (1);
					return;
				} else {
					if (master.removeItemAfterUse) {
						HM_playerManager.instance.removeAdventureItem(i);
					}
					// Switching both terminals to Default lets the door pass from either side from
					// now on without the item; execution then falls through to setState(2).
					master.updateTerminals (doorTerminalType.Default, doorTerminalType.Default);
				}

			} if (_myType == doorTerminalType.SwitchEqual) {

				// SwitchEqual: blocked unless the switch value equals the test value exactly.
				if (this.gameObject.name == "door_terminal_a" && switchManager.instance.getSwitchValue (master.terminal_a_testID) != master.terminal_a_testVALUE) {
					master.setState (1);
					return;
				} if (this.gameObject.name == "door_terminal_b" && switchManager.instance.getSwitchValue (master.terminal_b_testID) != master.terminal_b_testVALUE) {
					master.setState (1);
					return;
				}
				
			} if (_myType == doorTerminalType.SwitchGreater) {
				// SwitchGreater: the value must be strictly larger, so a test value of 3 needs 4
				// or more.
				if (this.gameObject.name == "door_terminal_a" && switchManager.instance.getSwitchValue (master.terminal_a_testID) <= master.terminal_a_testVALUE) {
					master.setState (1);
					return;
				} if (this.gameObject.name == "door_terminal_b" && switchManager.instance.getSwitchValue (master.terminal_b_testID) <= master.terminal_b_testVALUE) {
					master.setState (1);
					return;
				}
			} if (_myType == doorTerminalType.SwitchLess) {
				// SwitchLess: the value must be strictly smaller, so a test value of 3 needs 2 or
				// less.
				if (this.gameObject.name == "door_terminal_a" && switchManager.instance.getSwitchValue (master.terminal_a_testID) >= master.terminal_a_testVALUE) {
					master.setState (1);
					return;
				} if (this.gameObject.name == "door_terminal_b" && switchManager.instance.getSwitchValue (master.terminal_b_testID) >= master.terminal_b_testVALUE) {
					master.setState (1);
					return;
				}
			}
			
			master.setState(2); // everything is ok, let the user to interact with door
			
		}
	}
	
	/// <summary>
	/// The player leaving the trigger resets the state.
	/// </summary>
	void OnTriggerExit (Collider other) {
		if (other.tag == "Player") {
			master.setState (0);
		}
	}
	
	public void setup (doorTerminalType _type) {
		_myType = _type;
	}
	
}
