using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Serialization;

/// <summary>
/// One save, kept as a file in persistentDataPath/saves (named after the escaped save name); the menus list name and date.
/// </summary>
[Serializable]
public class saveStateRecord {
	public string name = string.Empty;
	public string date = string.Empty;
	public string level = string.Empty;
	public difficulty _difficulty = difficulty.Normal;
	public int battery = 100;
	public string data = string.Empty;
}

/// <summary>
/// Quick save and load. Built in the first scene and kept; instance is set in Awake, so it exists before the
/// OnEnable of any later scene's objects, which subscribe to OnGameLoaded there.
/// </summary>
public class HM_saveGameManager : MonoBehaviour {

	public static HM_saveGameManager instance;

	public delegate void gameLoaded ();
	public event gameLoaded OnGameLoaded;

	// True from the start of a load until OnGameLoaded has been raised.
	public bool isLoading = false;

	// Sorted by name.
	public List<saveStateRecord> saveStates = new List<saveStateRecord>();

	public string stateToLoad = string.Empty;

	// HM_flashlight hands its battery here when disabled; saved and given back with the game.
	public int localBatteryCurrentCapacity = 100;

	private saveStateRecord pending;

	// User settings, input bindings, purchases and the pause menu are not part of a save.
	private static readonly Type[] notSaved = { typeof(HM_saveGameManager), typeof(HM_settings), typeof(InputManager), typeof(HM_DLCManager), typeof(HM_ingameMenuNGUI) };

	void Awake () {
		instance = this;
		DontDestroyOnLoad(this);
	}

	string folder {
		get { return Path.Combine(Application.persistentDataPath, "saves"); }
	}

	string fileOf (string name) {
		return Path.Combine(folder, Uri.EscapeDataString(name) + ".sav");
	}

	public void refreshSavedStatesList () {
		saveStates.Clear();
		if (Directory.Exists(folder)) {
			foreach (string file in Directory.GetFiles(folder, "*.sav"))
				saveStates.Add(UnitySerializer.JSONDeserialize<saveStateRecord>(File.ReadAllText(file)));
		}
		saveStates.Sort(byName);
	}

	static int byName (saveStateRecord a, saveStateRecord b) {
		return string.CompareOrdinal(a.name, b.name);
	}

	// Saves the loaded level's state under that name, replacing a save of the same name.
	public void QuickSaveGame (string name) {
		if (HM_flashlight.instance != null)
			localBatteryCurrentCapacity = HM_flashlight.instance.currentBatteryCapacity;
		saveStateRecord record = new saveStateRecord();
		record.name = name;
		record.date = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
		record.level = Application.loadedLevelName;
		record._difficulty = HM_settings.instance._difficulty;
		record.battery = localBatteryCurrentCapacity;
		record.data = LevelSerializer.SerializeLevel(notSaved);
		Directory.CreateDirectory(folder);
		File.WriteAllText(fileOf(name), UnitySerializer.JSONSerialize(record));
		Debug.Log("Saved game: " + name);
	}

	// Loads 00_playerInit, then the saved level, applies the saved state and raises OnGameLoaded.
	public void QuickLoadGame (string name) {
		saveStateRecord record = UnitySerializer.JSONDeserialize<saveStateRecord>(File.ReadAllText(fileOf(name)));
		isLoading = true;
		HM_settings.instance._difficulty = record._difficulty;
		localBatteryCurrentCapacity = record.battery;
		soundPlayer.instance.stopSoundSmoothly(TMP_mainMenu.instance.mainMenuBG);
		StartCoroutine(loadGame(record));
	}

	IEnumerator loadGame (saveStateRecord record) {
		Application.LoadLevel("00_playerInit");
		while (Application.loadedLevelName != "00_playerInit")
			yield return null;

		// OnLevelWasLoaded applies the state as soon as the level's objects exist, before their Start.
		pending = record;
		Application.LoadLevel(record.level);
		while (pending != null)
			yield return null;
		// The level's Start methods have run (skipping their set-up); the saved game does not resume paused.
		if (HM_flashlight.instance != null)
			HM_flashlight.instance.currentBatteryCapacity = localBatteryCurrentCapacity;
		if (HM_playerManager.instance != null)
			HM_playerManager.instance.isPaused = false;
		if (OnGameLoaded != null)
			OnGameLoaded();
		isLoading = false;
		// Last, as HM_DATA.OnGameLoaded finds the weapon pawns by name while they are still active.
		LevelSerializer.LoadActiveStates(record.data);
	}

	void OnLevelWasLoaded (int level) {
		if (pending != null && Application.loadedLevelName == pending.level) {
			LevelSerializer.LoadLevelState(pending.data, notSaved);
			Debug.Log("Loaded game: " + pending.name);
			pending = null;
		}
	}
}
