/*
 * Loads the game settings from settings.json under persistentDataPath in Awake, keeps them in
 * _gameSettings and writes them back in save. getFloatSetting and getIntegerSetting map a setting
 * name to its field; an unknown name logs a warning and gives 0. A resolution id indexes a fixed
 * list of four sizes.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using Serialization;

[Serializable]
public class resolutionSetting {
	public int screenWidth;
	public int screenHeight;

	public resolutionSetting (int w, int h) {
		screenWidth = w;
		screenHeight = h;
	}
}

/// <summary>
/// What the settings file holds. latestResolutionID is the saved one, which restoreResolution goes back to.
/// </summary>
[Serializable]
public class gameSettings {
	public int currentResolutonID;
	public int latestResolutionID;

	public float SFXVolume = 1f;
	public float MusicVolume = 1f;
	// 0 PC, 1 XBOX
	public int InputType;
	// 0 high, 1 medium, 2 low
	public int WaterQuality;
}

public class HM_settings : MonoBehaviour {

	public static HM_settings instance;

	public difficulty _difficulty = difficulty.Normal;
	public string levelToLoad = string.Empty;

	public gameSettings _gameSettings = new gameSettings();
	public bool dirtyValues;

	public List<resolutionSetting> resolutions = new List<resolutionSetting>() {
		new resolutionSetting(1280, 720), new resolutionSetting(1366, 768), new resolutionSetting(1600, 900), new resolutionSetting(1920, 1080)
	};

	string filePath { get { return Path.Combine(Application.persistentDataPath, "settings.json"); } }

	// Awake, not Start: scripts of the first scene read the settings in their own Start or first Update.
	void Awake () {
		instance = this;

		DontDestroyOnLoad(this);

		// With no file, the gameSettings defaults stay: both volumes 1 and every other field 0.
		if (File.Exists(filePath))
			_gameSettings = UnitySerializer.JSONDeserialize<gameSettings>(File.ReadAllText(filePath));
	}

	/// <summary>
	/// The id indexes resolutions directly, so it must be 0 to 3 here; for example, 2 gives 1600 by
	/// 900, and 4 throws ArgumentOutOfRangeException.
	/// </summary>
	public resolutionSetting getResolution (int id) {
		return resolutions[id];
	}

	public float getFloatSetting (string name) {
		switch (name) {
			case "SFXVolume": return _gameSettings.SFXVolume;
			case "MusicVolume": return _gameSettings.MusicVolume;
		}
		Debug.LogWarning("Unknown float setting: " + name);
		return 0;
	}

	public int getIntegerSetting (string name) {
		switch (name) {
			case "InputType": return _gameSettings.InputType;
			case "WaterQuality": return _gameSettings.WaterQuality;
		}
		Debug.LogWarning("Unknown integer setting: " + name);
		return 0;
	}

	public void save () {
		// Copying the current id makes it the one HM_resolutionAcceptMenu.OnDestroy returns to.
		_gameSettings.latestResolutionID = _gameSettings.currentResolutonID;
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(filePath, UnitySerializer.JSONSerialize(_gameSettings));
		dirtyValues = false;
	}
}
