using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Integer switches by id; a switch never set reads 0. The public dictionary is saved with the game.
/// It lives on HM_DATA's object, which TMP_gameReset destroys, so a game after a reset starts with none set.
/// </summary>
public class switchManager : MonoBehaviour {

	public static switchManager instance;

	public Dictionary<int, int> switches = new Dictionary<int, int>();

	// Awake, not Start: actionInterface reads switches in its own Start (the OnStart gate).
	void Awake () {
		instance = this;

		DontDestroyOnLoad(this);
	}

	public int getSwitchValue (int id) {
		int value;
		switches.TryGetValue(id, out value);
		return value;
	}

	public void setSwitch (int id, int value) {
		switches[id] = value;
	}

	public void iterateSwitch (int id, int delta) {
		switches[id] = getSwitchValue(id) + delta;
	}
}
