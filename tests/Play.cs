// Test helpers: each test starts the game through the host, as `dotnet run --project example` does, in a data folder of its own.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play {

	// A fresh game at that scene; the data folder (settings, PlayerPrefs, saves) is new unless one is given.
	public static string Start (string scene = "00_preloader", string data = null) {
		data = data ?? Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Host.Start(data, scene);
		return data;
	}

	// A new data folder holding a settings file.
	public static string Settings (string json) {
		string data = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(data);
		File.WriteAllText(Path.Combine(data, "settings.json"), json);
		return data;
	}

	// Runs host commands, one a line; returns what they printed.
	public static string Do (params string[] commands) {
		string output = "";
		foreach (string c in commands)
			output += Host.Execute(c);
		return output;
	}

	// From the start to the level at that difficulty, as a player clicks through the menu.
	public static string NewGame (string difficultyButton = "btn_normal", string data = null) {
		data = Start("00_preloader", data);
		Do("seconds 1.2", "click btn_newGame", "seconds 2", "click btn_play", "seconds 2", "click " + difficultyButton);
		RunUntil(() => Application.loadedLevelName == "01_haunt", 10f);
		Do("seconds 0.5");
		return data;
	}

	// Steps frames until the condition holds; fails after that many seconds of game time.
	public static void RunUntil (Func<bool> done, float seconds) {
		for (float t = 0f; !done(); t += Time.deltaTime) {
			Assert.True(t < seconds, "timed out");
			Engine.Step();
		}
	}

	public static GameObject Find (string name) {
		foreach (GameObject go in Engine.Objects())
			if (go.name == name)
				return go;
		return null;
	}

	public static T Get<T> (string name) where T : Component {
		return Find(name).GetComponent<T>();
	}
}
