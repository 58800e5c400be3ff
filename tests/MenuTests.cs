using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Serialization;
using UnityEngine;
using Xunit;

public class MenuTests {

	static TMP_mainMenu menu { get { return TMP_mainMenu.instance; } }
	static HM_ingameMenuNGUI pause { get { return HM_ingameMenuNGUI.instance; } }
	static string level { get { return Application.loadedLevelName; } }

	static string Menu () {
		string data = Play.Start();
		Play.Do("seconds 1.2");
		return data;
	}

	static float Alpha (string panel) {
		return Play.Get<UIPanel>(panel).alpha;
	}

	static AudioSource Music () {
		return soundPlayer.instance.channels.Find(c => c != null && c.clip == Scenes.menuMusic && c.isPlaying);
	}

	static string Selected () {
		return UICamera.selectedObject.name;
	}

	static List<saveStateRecord> Saves () {
		HM_saveGameManager.instance.refreshSavedStatesList();
		return HM_saveGameManager.instance.saveStates;
	}

	// Action on the level's save point, from inside its trigger: the pause menu's save list (the SaveGame action).
	static void SavePoint () {
		Play.Do("move PLAYER -15 0.9 9", "aim savePoint", "frames 3", "press E", "seconds 0.2");
	}

	// From a new game into the save list, saving under each name.
	static void SaveAs (params string[] names) {
		Play.NewGame();
		SavePoint();
		foreach (string n in names)
			Play.Do("set saveName UILabel text " + n, "click newSave");
	}

	static void QuitToMainMenu () {
		Play.Do("click quitYes");
		Play.RunUntil(() => level == "00_mainMenu", 1f);
		Play.Do("frames 2");
	}

	[Fact] // the preloader opens the main menu after a second, with music, cursor and UI input (00_gameInit at once: the quit test)
	public void StartOpensTheMainMenu () {
		Play.Start();
		Screen.showCursor = false;
		UICamera.allowInput = false;
		Play.Do("seconds 0.9");
		Assert.Equal("00_preloader", level);
		Play.Do("seconds 0.2");
		Assert.Equal("00_mainMenu", level);
		Assert.True(Music().loop);
		Assert.True(Screen.showCursor && UICamera.allowInput);
	}

	[Fact] // a menu button sets currMenu and cross-fades: its group reaches 1 and the others 0 in about 1.7 s
	public void MenuButtonCrossFadesPanelGroups () {
		Menu();
		Play.Do("click btn_options", "seconds 1.8");
		Assert.Equal(1f, Alpha("panel_options"));
		Play.Do("click btn_quit", "seconds 0.3");
		Assert.Equal(3, menu.currMenu);
		Assert.InRange(Alpha("panel_options"), 0.01f, 0.99f);
		Assert.InRange(Alpha("panel_quit"), 0.01f, 0.99f);
		Play.Do("seconds 1.4");
		Assert.Equal(0f, Alpha("panel_options"));
		Assert.Equal(1f, Alpha("panel_quit"));
		Assert.Equal(1f, Alpha("panel_main"));
	}

	[Fact] // Pause or menuBack (one condition; menuBack here) hides every group and selects selectIfCancel
	public void CancelKeyHidesEveryGroup () {
		Menu();
		Play.Do("click btn_options", "seconds 1.8", "press Backspace", "seconds 1.8");
		Assert.Equal(-1, menu.currMenu);
		Assert.All(menu.panelSockets, s => Assert.Equal(0f, s.panels[0].alpha));
		Assert.Equal("btn_newGame", Selected());
	}

	[Fact] // quitNo hides the quit panel and stays; quitYes quits
	public void QuitNoHidesAndQuitYesQuits () {
		Menu();
		Play.Do("click btn_quit", "seconds 1.8", "click btn_quitNo", "seconds 1.8");
		Assert.Equal(0f, Alpha("panel_quit"));
		Assert.False(Engine.quit);
		Play.Do("click btn_quit", "click btn_quitYes");
		Assert.True(Engine.quit);
	}

	[Fact] // the arrows cycle ep_01..ep_06 and wrap both ways
	public void EpisodeArrowsWrapBothWays () {
		Menu();
		UICenterOnChild center = Play.Get<UICenterOnChild>("episodes");
		Play.Do("click btn_newGame", "click arrow_prev");
		Assert.Equal("ep_06", center.centeredObjectName);
		Play.Do("click arrow_next");
		Assert.Equal("ep_01", center.centeredObjectName);
		Play.Do("click arrow_next");
		Assert.Equal("ep_02", center.centeredObjectName);
	}

	[Theory] // Play: ep_01 opens the difficulties (4); ep_02 opens 5 as shipped, 4 only when this test's own call unlocks it
	[InlineData(0, false, 4, "btn_normal")]
	[InlineData(1, false, 5, "btn_unavailableBack")]
	[InlineData(1, true, 4, "btn_normal")]
	public void PlayOpensTheDifficultiesOnlyForAnAvailableEpisode (int next, bool unlock, int opened, string selected) {
		Menu();
		Assert.False(HM_DLCManager.instance.isEp02Available);
		HM_DLCManager.instance.isEp02Available = unlock;
		Play.Do("click btn_newGame");
		for (int i = 0; i < next; i++)
			Play.Do("click arrow_next");
		Play.Do("click btn_play");
		Assert.Equal(opened, menu.currMenu);
		Assert.Equal(selected, Selected());
		Assert.Equal("ep_0" + (next + 1), HM_settings.instance.levelToLoad);
	}

	[Fact] // a difficulty stores it, hides the panels, fades out with UI input off, loads 00_playerInit, then the level
	public void DifficultyButtonStartsTheEpisode () {
		Menu();
		Play.Do("click btn_newGame", "click btn_play", "click btn_hard");
		Assert.Equal(difficulty.Hard, HM_settings.instance._difficulty);
		Assert.Equal(-1, menu.currMenu);
		Assert.False(UICamera.allowInput);
		Play.Do("click btn_easy", "seconds 0.5");
		Assert.Equal(difficulty.Hard, HM_settings.instance._difficulty);
		Assert.Equal("00_mainMenu", level);
		Assert.InRange(HM_screenFader.instance.currentColor.a, 0.4f, 0.6f);
		Play.RunUntil(() => level == "00_playerInit", 0.6f);
		GameObject player = Play.Find("PLAYER");
		Play.Do("seconds 0.9");
		Assert.Equal("00_playerInit", level);
		Assert.NotNull(Music());
		Play.RunUntil(() => level == "01_haunt", 0.3f);
		Assert.Same(player, Play.Find("PLAYER"));
		Play.Do("seconds 1.1");
		Assert.Null(Music());
		Play.Do("seconds 0.1");
		Assert.Equal(0f, HM_screenFader.instance.currentColor.a);
	}

	[Theory] // the list's choice, applied, shows 6 and counts; acceptRes keeps it; 10 s without an answer restores the saved one
	[InlineData(true)]
	[InlineData(false)]
	public void ResolutionCountdown (bool accept) {
		string data = Menu();
		Play.Do("click btn_options", "choose resolutionList 1600x900", "click btn_applyRes");
		Assert.Equal(1600, Screen.width);
		Assert.Equal(6, menu.currMenu);
		Assert.True(menu.resAcceptMenu.isCounting);
		if (accept)
			Play.Do("click btn_acceptRes");
		Play.Do("seconds 9.9");
		Assert.Equal(1600, Screen.width);
		Assert.Equal(accept ? 1 : 6, menu.currMenu);
		Play.Do("seconds 0.2");
		Assert.Equal(accept ? 1600 : 1280, Screen.width);
		Assert.Equal(1, menu.currMenu);
		Assert.Equal(!accept, File.Exists(Path.Combine(data, "settings.json")));
		if (!accept)
			Assert.Equal("1280x720", Play.Get<UIPopupList>("resolutionList").selection);
	}

	[Fact] // leaving the main menu with the new resolution not yet accepted brings back the saved one
	public void LeavingBeforeAcceptingRestoresTheResolution () {
		Menu();
		Play.Do("set HM_settings HM_settings _gameSettings.currentResolutonID 3", "send mainMenu setResolution",
			"click btn_newGame", "click btn_play", "click btn_normal");
		Play.RunUntil(() => level == "00_playerInit", 1.2f);
		Assert.Equal(1280, Screen.width);
		Assert.Equal(0, HM_settings.instance._gameSettings.currentResolutonID);
	}

	[Fact] // UIButton_StoreSettings writes the settings file, which the next start reads
	public void StoredSettingsAreReadAtTheNextStart () {
		string data = Menu();
		Play.Do("click btn_options", "set HM_settings HM_settings _gameSettings.currentResolutonID 2",
			"set HM_settings HM_settings _gameSettings.MusicVolume 0.5", "click btn_storeSettings");
		Play.Start("00_preloader", data);
		Play.Do("seconds 1.2");
		Assert.Equal(2, HM_settings.instance._gameSettings.latestResolutionID);
		Assert.Equal(0.5f, Music().volume);
	}

	[Fact] // with no saves the load list opens menu 8
	public void LoadListWithoutSavesOpensMenu8 () {
		Menu();
		Play.Do("click btn_loadGame", "seconds 1.8");
		Assert.Equal(8, menu.currMenu);
		Assert.Equal(1f, Alpha("panel_noSaves"));
		Assert.Equal("btn_noSavesBack", Selected());
	}

	[Fact] // the load list reuses the first button, then state2, state3, linked up and down; a save's button asks for it, loadNo
	public void LoadListShowsSavesAndLoadNoClearsTheChoice () {
		SaveAs("a", "b", "c");
		QuitToMainMenu();
		Play.Do("click btn_loadGame", "frames 1", "click btn_loadGame", "frames 1");
		List<GameObject> b = menu.currentButtons;
		Assert.Equal(new[] { "state1", "state2", "state3" }, b.ConvertAll(x => x.name));
		Assert.Equal(new[] { "a", "b", "c" }, b.ConvertAll(x => x.transform.Find("bL").GetComponent<UILabel>().text));
		Assert.Single(Engine.Objects().FindAll(g => g.name == "state3"));
		UIButtonKeys[] k = b.ConvertAll(x => x.GetComponent<UIButtonKeys>()).ToArray();
		Assert.True(k[0].selectOnUp == null && k[0].selectOnDown == k[1] && k[1].selectOnUp == k[0] && k[1].selectOnDown == k[2] && k[2].selectOnUp == k[1] && k[2].selectOnDown == null);
		Assert.Equal("state1", Selected());
		Play.Do("click state2");
		Assert.Equal(9, menu.currMenu);
		Assert.Equal("b", HM_saveGameManager.instance.stateToLoad);
		Play.Do("click btn_loadNo");
		Assert.Equal(7, menu.currMenu);
		Assert.Equal("", HM_saveGameManager.instance.stateToLoad);
	}

	[Fact] // a save made on Hard with the gun in hand, loaded from the main menu, gives back switches (the OnStart list's
	// switch 1 not raised again), items, battery, position, difficulty, and relinks the level (difficulty-only objects, weapon pawns, the sun, the SFX volume)
	public void LoadYesRestoresTheSave () {
		Play.NewGame("btn_hard");
		Play.Do("send event_switches callMe switches", "send event_inventory callMe inventory", "seconds 0.5", "set PLAYER HM_playerManager currentItem 3",
			"send PLAYER setItem", "seconds 1.5", "set PLAYER HM_playerManager currentItem 2", "send PLAYER setItem", "seconds 1.5",
			"set flashlightPawn HM_flashlight currentBatteryCapacity 42", "send event_ambient callMe ambient");
		Play.Get<actionInterface>("savePoint").fireUseAnimIfOnUse = true;
		SavePoint();
		Play.Do("click newSave");
		QuitToMainMenu();
		HM_settings.instance._difficulty = difficulty.Easy;
		HM_settings.instance._gameSettings.SFXVolume = 0.5f;
		int loaded = 0;
		HM_saveGameManager.instance.OnGameLoaded += () => loaded++;
		Play.Do("click btn_loadGame", "click state1", "click btn_loadYes");
		Assert.False(UICamera.allowInput);
		Play.RunUntil(() => !HM_saveGameManager.instance.isLoading, 2f);
		Assert.Equal("01_haunt", level);
		Assert.Equal(42, Play.Get<HM_flashlight>("flashlightPawn").currentBatteryCapacity);
		Assert.Equal(difficulty.Hard, HM_settings.instance._difficulty);
		Assert.Equal(new Vector3(-15f, 0.9f, 9f), Play.Find("PLAYER").transform.position);
		Play.Do("seconds 0.5");
		Assert.Equal(new[] { 1, 1, 1, -1 }, new List<int> { 1, 2, 4, 6 }.ConvertAll(i => switchManager.instance.getSwitchValue(i)));
		HM_playerManager p = HM_playerManager.instance;
		Assert.Equal(2, p.availableAdventureItems[8].count);
		Assert.True(p.availableWeaponItems.ContainsKey(2) && p.availableFileItems.Count == 2);
		Assert.False(p.isPaused || HM_pawnInterpolate.instance.isUsing);
		Assert.Equal(new float[] { 0.5f, 0f, 0f }, HM_multiAmbientPlayer.instance.ambientSources.Select(s => s.volume));
		Assert.True(Play.Find("hardOnly").activeSelf && !Play.Find("easyOnly").activeSelf);
		Assert.Same(Play.Find("gunPawn"), p.availableWeaponItems[2].weaponPawn);
		Assert.True(Play.Find("gunPawn").activeSelf);
		Assert.Equal(Play.Find("SUN").transform, Play.Get<SunShafts>("Camera").sunTransform);
		Assert.Equal(1, loaded);
		p.scared = 0.25f;
		Play.Do("frames 1");
		Assert.InRange(HM_ingameCamPostFXControl.instance.heartBeatSFX.volume, 0.23f, 0.27f);
		Play.Do("press E", "seconds 0.2");
		Assert.True(p.isPaused);
	}

	[Fact] // a save file edited to unlock ep_02 loads, and ep_02 stays locked: purchases are not part of a save
	public void AnEditedSaveLeavesTheEpisodesLocked () {
		SaveAs("save");
		string file = Path.Combine(Application.persistentDataPath, "saves", "save.sav");
		saveStateRecord record = UnitySerializer.JSONDeserialize<saveStateRecord>(File.ReadAllText(file));
		JObject state = JObject.Parse(record.data);
		state["HM_DLCManager"]["c"]["HM_DLCManager"] = JObject.Parse("{\"isEp02Available\": true}");
		record.data = state.ToString();
		File.WriteAllText(file, UnitySerializer.JSONSerialize(record));
		QuitToMainMenu();
		Play.Do("click btn_loadGame", "click state1", "click btn_loadYes");
		Play.RunUntil(() => !HM_saveGameManager.instance.isLoading, 2f);
		QuitToMainMenu();
		Play.Do("click btn_newGame", "click arrow_next", "click btn_play");
		Assert.Equal(5, menu.currMenu);
	}

	[Theory] // Pause shows panel 0 with cursor and overlay, resume selected; Pause again or Return on resume resumes
	[InlineData("press Escape")]
	[InlineData("press Return")]
	public void PauseMenuOpensAndResumes (string resume) {
		Play.NewGame();
		Play.Do("press Escape", "seconds 0.6");
		Assert.True(HM_playerManager.instance.isPaused);
		Assert.Equal(1f, Alpha("pause"));
		Assert.True(Screen.showCursor && pause.soFX.enabled && UICamera.allowInput);
		Assert.Equal("resume", Selected());
		Play.Do(resume, "seconds 0.6");
		Assert.False(HM_playerManager.instance.isPaused);
		Assert.Equal(0f, Alpha("pause"));
		Assert.False(Screen.showCursor || pause.soFX.enabled || UICamera.allowInput);
	}

	[Fact] // quit asks (quitNo goes back to panel 0); quitYes goes through 00_reset (persistent objects and the switches destroyed) and 00_gameInit back to the main menu
	public void QuitYesGoesBackToTheMainMenu () {
		Play.NewGame();
		Play.Do("send event_switches callMe switches");
		Object[] kept = { Play.Find("PLAYER"), Play.Find("UI Root (2D)"), Play.Find("crosshair"), HM_DATA.instance, HM_screenFader.instance,
			soundPlayer.instance, InputManager.instance, HM_3DHUD.instance, switchManager.instance };
		List<string> scenes = new List<string>();
		Play.Do("press Escape", "click quit", "seconds 0.6");
		Assert.Equal(new[] { 0f, 1f }, new[] { Alpha("pause"), Alpha("quitConfirm") });
		Play.Do("click quitNo", "seconds 0.6");
		Assert.Equal(new[] { 1f, 0f }, new[] { Alpha("pause"), Alpha("quitConfirm") });
		Play.Do("click quit", "click quitYes");
		Play.RunUntil(() => {
			if (scenes.Count == 0 || scenes[scenes.Count - 1] != level)
				scenes.Add(level);
			return level == "00_mainMenu";
		}, 1f);
		Assert.Equal(new[] { "01_haunt", "00_reset", "00_gameInit", "00_mainMenu" }, scenes);
		Assert.All(kept, o => Assert.True(o == null));
		Assert.True(Play.Find("PLAYER") == null && HM_DATA.instance != null);
		Assert.Empty(switchManager.instance.switches);
		Play.Do("frames 1");
		Assert.NotNull(Music());
	}

	[Fact] // the save point's SaveGame action pauses and opens the save list; createNewSave saves under the label; keys walk the list
	public void SaveActionOpensTheListAndCreatesSaves () {
		Play.NewGame();
		SavePoint();
		Play.Do("seconds 0.6");
		Assert.True(HM_playerManager.instance.isPaused);
		Assert.Equal(3, pause.currMenu);
		Assert.Equal(1f, Alpha("saveList"));
		Assert.False(pause.firstButton.activeSelf);
		Play.Do("set saveName UILabel text slot A", "click newSave", "set saveName UILabel text slot B", "click newSave", "frames 1");
		Assert.Equal(new[] { "slot A", "slot B" }, Saves().ConvertAll(s => s.name));
		Assert.True(pause.firstButton.activeSelf);
		Assert.Equal("slot B", Play.Find("state2").transform.Find("bL").GetComponent<UILabel>().text);
		Assert.Equal("state1", Selected());
		Play.Do("press DownArrow");
		Assert.Equal("state2", Selected());
		Play.Do("press UpArrow");
		Assert.Equal("state1", Selected());
		Play.Do("press DownArrow", "press DownArrow");
		Assert.Equal("back", Selected());
	}

	[Fact] // a save's button asks to overwrite it (2); overwriteNo (and then overwriteYes with no name) saves nothing; overwriteYes replaces it
	public void OverwriteReplacesTheSaveOnlyWhenAsked () {
		SaveAs("save");
		HM_settings.instance._difficulty = difficulty.Paranormal;
		Play.Do("click state1");
		Assert.Equal(2, pause.currMenu);
		Play.Do("click overwriteNo", "click overwriteYes");
		Assert.Equal(3, pause.currMenu);
		Assert.Equal(difficulty.Normal, Assert.Single(Saves())._difficulty);
		Play.Do("click state1", "click overwriteYes");
		Assert.Equal(3, pause.currMenu);
		Assert.Equal(difficulty.Paranormal, Assert.Single(Saves())._difficulty);
	}
}
