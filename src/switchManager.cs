using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Integer switches by id; a switch never set reads 0. The public dictionary is saved with the game.
/// </summary>
public class switchManager : MonoBehaviour {

	public static switchManager instance;

	public Dictionary<int, int> switches = new Dictionary<int, int>();

	// Awake, not Start: actionInterface reads switches in its own Start (the OnStart gate).
	void Awake () {
		// The newest one wins, so a new game after a reset starts with no switches set.
		if (instance != null && instance != this)
			Destroy(instance.gameObject);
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
