using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The player's state: pause and cinematic flags, fear, the inventory and the item in hand.
/// </summary>
public class HM_playerManager : MonoBehaviour {

	public static HM_playerManager instance;

	public bool isPaused = false;
	public bool cinematicMode = false;

	public float scared = 0f;
	/// <summary>
	/// Fear lost per second outside pause and cinematics.
	/// </summary>
	public float scaredFalloff = 0.1f;

	public int currentItem = 0;

	public AudioClip footstepSound;

	public float settingsVolumeMultiplier = 1f;

	public Dictionary<int, weaponItem> availableWeaponItems = new Dictionary<int, weaponItem>();
	public Dictionary<int, adventureItem> availableAdventureItems = new Dictionary<int, adventureItem>();
	public List<fileItem> availableFileItems = new List<fileItem>();

	// Awake, not Start: HM_fileBook reads the inventory in its own Start in the same scene.
	void Awake () {
		instance = this;
		DontDestroyOnLoad(this);
	}

	void Update () {
		settingsVolumeMultiplier = HM_settings.instance.getFloatSetting("SFXVolume");

		// During a cinematic "Pause" skips it instead (actionInterface).
		if (!cinematicMode && InputManager.instance.GetInputValue("Pause") == 1) {
			togglePause();
		}

		if (!isPaused && !cinematicMode && scared > 0f) {
			scared = Mathf.Max(0f, scared - scaredFalloff * Time.deltaTime);
		}
	}

	public void togglePause () {
		isPaused = !isPaused;
	}

	void setSwitch (int id, int value) {
		// A switch ID of -1 sets no switch (HM_DATA).
		if (id != -1) {
			switchManager.instance.setSwitch(id, value);
		}
	}

	public void addWeaponItem (weaponItem item) {
		if (!availableWeaponItems.ContainsKey(item.ID)) {
			availableWeaponItems.Add(item.ID, item);
		}
		setSwitch(item.whenCollected_switchID, item.whenCollected_switchValue);
	}

	public void addAdventureItem (adventureItem item) {
		adventureItem held;
		if (availableAdventureItems.TryGetValue(item.ID, out held)) {
			held.count ++;
		} else {
			if (item.count < 1) {
				item.count = 1;
			}
			availableAdventureItems.Add(item.ID, item);
		}
		setSwitch(item.whenCollected_switchID, item.whenCollected_switchValue);
	}

	int fileIndex (int id) {
		for (int i = 0; i < availableFileItems.Count; i++) {
			if (availableFileItems[i].ID == id) {
				return i;
			}
		}
		return -1;
	}

	public void addFileItem (fileItem item) {
		if (fileIndex(item.ID) == -1) {
			availableFileItems.Add(item);
		}
		setSwitch(item.whenCollected_switchID, item.whenCollected_switchValue);
	}

	public void removeWeaponItem (weaponItem item) {
		if (!availableWeaponItems.Remove(item.ID)) {
			return;
		}
		setSwitch(item.whenUsed_switchID, item.whenUsed_switchValue);
	}

	public void removeAdventureItem (adventureItem item) {
		adventureItem held;
		if (!availableAdventureItems.TryGetValue(item.ID, out held)) {
			return;
		}
		held.count --;
		if (held.count <= 0) {
			availableAdventureItems.Remove(item.ID);
		}
		setSwitch(item.whenUsed_switchID, item.whenUsed_switchValue);
	}

	public void removeFileItem (fileItem item) {
		int index = fileIndex(item.ID);
		if (index == -1) {
			return;
		}
		availableFileItems.RemoveAt(index);
		setSwitch(item.whenUsed_switchID, item.whenUsed_switchValue);
	}

	/// <summary>
	/// Equips currentItem: the hands' change clip calls updateWeaponPawn halfway.
	/// </summary>
	public void setItem () {
		HM_pawnInterpolate.instance.StartCoroutine(HM_pawnInterpolate.instance.changeItem());
	}

	/// <summary>
	/// Shows the pawn of the weapon in hand, hides the other held weapons' pawns and sets the hands'
	/// animation set to the weapon's animationKey.
	/// </summary>
	public void updateWeaponPawn () {
		weaponItem inHand = null;
		foreach (weaponItem item in availableWeaponItems.Values) {
			if (item.ID == currentItem) {
				inHand = item;
			}
			if (item.weaponPawn != null) {
				item.weaponPawn.SetActiveRecursively(item.ID == currentItem);
			}
		}
		if (inHand != null && HM_pawnInterpolate.instance != null) {
			HM_pawnInterpolate.instance.animationType = inHand.animationKey;
		}
	}

	public void killPlayer () {
		killPlayer("Game Over", 2f);
	}

	/// <summary>
	/// Shows the text, fades to black over delay seconds, then goes back to the main menu through
	/// 00_reset. The player stays in cinematic mode meanwhile.
	/// </summary>
	public void killPlayer (string text, float delay) {
		cinematicMode = true;
		HM_3DHUD.instance.displayDialog(text);
		HM_screenFader.instance.setDamageMask(Color.black, delay);
		StartCoroutine(backToMenu(delay));
	}

	IEnumerator backToMenu (float delay) {
		yield return new WaitForSeconds(delay);
		Application.LoadLevel("00_reset");
	}
}
