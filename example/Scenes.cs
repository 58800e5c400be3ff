// Stands in for the Unity project's scenes: the managers, 00_preloader, 00_gameInit, 00_mainMenu and 00_reset built in code (Player.cs and Level.cs build the others).
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Scene builders are looked up by name: Register hands each name and its builder to Engine, and
/// the builder then makes that scene's objects in code when the scene loads.
/// </summary>
public static class Scenes {

	/// <summary>
	/// Stays null until the first read of menuMusic. That read builds the clip, and every later
	/// read returns the same instance.
	/// </summary>
	static AudioClip music;

	// The main menu's music: TMP_playerInit stops this same clip.
	public static AudioClip menuMusic {
		get {
			if (music == null)
				music = Build.Sound("menuMusic", 180f);
			return music;
		}
	}

	/// <summary>
	/// Host.Start calls this before Application.LoadLevel, so the first scene's name already has a
	/// builder when the load runs.
	/// </summary>
	public static void Register () {
		Engine.RegisterScene("00_preloader", Preloader);
		Engine.RegisterScene("00_gameInit", GameInit);
		Engine.RegisterScene("00_mainMenu", MainMenu);
		Engine.RegisterScene("00_playerInit", Player.Build);
		// The reset scene is a single object carrying TMP_gameReset; the managers it removes are
		// rebuilt by 00_gameInit through Managers.
		Engine.RegisterScene("00_reset", () => Build.Obj("gameReset", null).AddComponent<TMP_gameReset>());
		Engine.RegisterScene("01_haunt", Level.Build);
	}

	// The first scene: the managers that live for the whole run, those 00_reset destroys, and the preloader, which opens the main menu after a second.
	static void Preloader () {
		// These four objects come only from Preloader; GameInit does not rebuild them.
		Build.Obj("HM_settings", null).AddComponent<HM_settings>();
		Build.Obj("HM_saveGameManager", null).AddComponent<HM_saveGameManager>();
		Build.Obj("HM_communityManager", null).AddComponent<HM_communityManager>();
		GameObject dlc = Build.Obj("HM_DLCManager", null);
		dlc.AddComponent<HM_DLCManager>();
		// Of the four, only the DLC manager's object gets simpleDontDestroy in this builder.
		dlc.AddComponent<simpleDontDestroy>();
		// Shared with GameInit, so the first start and the return from 00_reset create the same
		// set of managers.
		Managers();
		Build.Obj("preloader", null).AddComponent<preloader>();
	}

	// Where 00_reset comes back: the managers it destroyed, and the main menu at once.
	static void GameInit () {
		Managers();
		Build.Obj("gameInit", null).AddComponent<TMP_initGame>();
	}

	// The managers TMP_gameReset destroys: sound, fader, item data with the switches, input and HUD.
	static void Managers () {
		Build.Obj("soundPlayer", null).AddComponent<soundPlayer>();
		Build.Obj("HM_screenFader", null).AddComponent<HM_screenFader>();
		Data();
		Inputs();
		Hud();
	}

	// Item data and the switches: each id is the item's index. Weapon 0 is the empty hands, 2 the gun, 3 the flashlight; item 8 the battery.
	static void Data () {
		HM_DATA data = Build.Obj("HM_DATA", null).AddComponent<HM_DATA>();
		// switchManager sits on the same object as HM_DATA, so the item data and the switches are
		// built and removed together.
		data.gameObject.AddComponent<switchManager>();
		// Each entry's position equals the ID passed to Weapon, which keeps the index rule above.
		// Only the gun and the flashlight name a pawn, and the empty hands have no icon.
		data.weaponItems = new weaponItem[] {
			Weapon(0, "NONE", "", "_hands", "", ""),
			Weapon(1, "Crowbar", "Heavy and cold.", "_crowbar", "", "Icons/ico_crowbar"),
			Weapon(2, "Gun", "Eight rounds in the clip.", "_gun", "gunPawn", "Icons/ico_gun"),
			Weapon(3, "Flashlight", "Mind the battery.", "_flashlight", "flashlightPawn", "Icons/ico_flashlight")
		};
		// Collecting the gun sets switch 20 to 1.
		data.weaponItems[2].whenCollected_switchID = 20;
		data.weaponItems[2].whenCollected_switchValue = 1;
		// The names and texts arrays are paired by index. The loop runs to names.Length and
		// indexes texts with the same i, so texts must be at least as long; both hold nine
		// entries.
		string[] names = { "Rusty key", "Fuse", "Note", "Photo", "Rope", "Gate key", "Matches", "Medallion", "Battery" };
		string[] texts = { "It opens something old.", "Still works.", "Four digits scribbled in a hurry: $", "A family, faces scratched out.",
			"Long enough.", "For the gate by the road.", "Three left.", "Cold to the touch.", "For the flashlight." };
		data.adventureItems = new adventureItem[names.Length];
		for (int i = 0; i < names.Length; i++) {
			adventureItem item = new adventureItem();
			item.ID = i;
			item.name = names[i];
			item.description = texts[i];
			// Only index 8, the battery, gets its own icon; the other items share one.
			item.iconResource = i == 8 ? "Icons/ico_battery" : "Icons/ico_item";
			data.adventureItems[i] = item;
		}
		// The gate key (index 5) uses one switch for both events: pickup sets switch 21 to 1 and
		// use sets it to 2.
		data.adventureItems[5].whenCollected_switchID = data.adventureItems[5].whenUsed_switchID = 21;
		data.adventureItems[5].whenCollected_switchValue = 1;
		data.adventureItems[5].whenUsed_switchValue = 2;
		string[] files = { "Diary, page 1", "Diary, page 2", "Newspaper clipping" };
		data.fileItems = new fileItem[files.Length];
		for (int i = 0; i < files.Length; i++) {
			fileItem file = new fileItem();
			file.ID = i;
			file.name = files[i];
			file.text = files[i] + ": the words run off the page.";
			// The page number is i + 1 after a literal "0". For example, i = 0 gives
			// "Pages/page_01", and the last of the three files gives "Pages/page_03".
			file.textureResource = "Pages/page_0" + (i + 1);
			data.fileItems[i] = file;
		}
		// Only the first diary page sets a switch when collected: switch 22 becomes 1.
		data.fileItems[0].whenCollected_switchID = 22;
		data.fileItems[0].whenCollected_switchValue = 1;
	}

	/// <summary>
	/// Fills a weaponItem from the arguments in order; the collection switches stay at their
	/// defaults unless the caller sets them afterwards, as Data does for the gun.
	/// </summary>
	static weaponItem Weapon (int id, string name, string text, string anim, string pawn, string icon) {
		weaponItem w = new weaponItem();
		w.ID = id;
		w.name = name;
		w.description = text;
		w.animationKey = anim;
		w.weaponPawnNameToFind = pawn;
		w.iconResource = icon;
		return w;
	}

	// The input presets HM_loadInputPreset loads by the InputType setting (0 PC, 1 XBOX); TOUCH loads by LoadDefaultPreset.
	static void Inputs () {
		// The presets, the touch joystick and the preset loader all sit on this one object.
		GameObject go = Build.Obj("InputManager", null);
		InputManager im = go.AddComponent<InputManager>();
		inputPreset pc = new inputPreset();
		pc.presetName = "PC";
		// Every keyboard button fires on _OnDown except Sprint, which uses _Frame. Movement comes
		// from two key axes, and look and flashlight power come from mouse axes.
		pc._savedInputs = new List<inputDefinition> {
			Key("Action", KeyCode.E, buttonFrequency._OnDown),
			Key("Pause", KeyCode.Escape, buttonFrequency._OnDown),
			Key("menuBack", KeyCode.Backspace, buttonFrequency._OnDown),
			Key("Sprint", KeyCode.LeftShift, buttonFrequency._Frame),
			Key("up", KeyCode.UpArrow, buttonFrequency._OnDown),
			Key("down", KeyCode.DownArrow, buttonFrequency._OnDown),
			Key("next", KeyCode.RightArrow, buttonFrequency._OnDown),
			Key("previous", KeyCode.LeftArrow, buttonFrequency._OnDown),
			Key("fileNext", KeyCode.Period, buttonFrequency._OnDown),
			Key("filePrevious", KeyCode.Comma, buttonFrequency._OnDown),
			Key("inventory", KeyCode.Tab, buttonFrequency._OnDown),
			Key("Reload", KeyCode.R, buttonFrequency._OnDown),
			Mouse("Fire", mouseButtons.LMB),
			Axis("flashlightPower", axisType._mouseScroll, false, 0f),
			Axis("lookX", axisType._MouseX, false, 0f),
			Axis("lookY", axisType._MouseY, false, 0f),
			KeyAxis("moveX", KeyCode.D, KeyCode.A),
			KeyAxis("moveY", KeyCode.W, KeyCode.S)
		};
		inputPreset xbox = new inputPreset();
		xbox.presetName = "XBOX";
		// Names the same eighteen inputs in the same order as the PC preset. up and down share the
		// D-pad's Y axis, and next and previous share its X axis, with the second of each pair
		// flipped. Only the four stick axes have a 0.2 dead zone.
		xbox._savedInputs = new List<inputDefinition> {
			Pad("Action", controllerKey.A, buttonFrequency._OnDown),
			Pad("Pause", controllerKey.Start, buttonFrequency._OnDown),
			Pad("menuBack", controllerKey.B, buttonFrequency._OnDown),
			Pad("Sprint", controllerKey.LS, buttonFrequency._Frame),
			Axis("up", axisType._ControllerDPadY, false, 0f),
			Axis("down", axisType._ControllerDPadY, true, 0f),
			Axis("next", axisType._ControllerDPadX, false, 0f),
			Axis("previous", axisType._ControllerDPadX, true, 0f),
			Pad("fileNext", controllerKey.RB, buttonFrequency._OnDown),
			Pad("filePrevious", controllerKey.LB, buttonFrequency._OnDown),
			Pad("inventory", controllerKey.Y, buttonFrequency._OnDown),
			Pad("Reload", controllerKey.X, buttonFrequency._OnDown),
			Axis("Fire", axisType._ControllerTrigger_Right, false, 0f),
			Axis("flashlightPower", axisType._ControllerDPadY, false, 0f),
			Axis("lookX", axisType._ControllerRightJoystickX, false, 0.2f),
			Axis("lookY", axisType._ControllerRightJoystickY, false, 0.2f),
			Axis("moveX", axisType._ControllerLeftJoystickX, false, 0.2f),
			Axis("moveY", axisType._ControllerLeftJoystickY, false, 0.2f)
		};
		// TOUCH: Action on a button at the bottom right, move on a virtual joystick at the bottom left (a component of this object: InputManager rebuilds its children),
		// look by tilting the device.
		inputPreset touch = new inputPreset();
		// TOUCH defines only five inputs: Action, the two move axes and the two look axes.
		touch.presetName = "TOUCH";
		inputDefinition action = Button("Action", buttonType._Touch, buttonFrequency._OnDown);
		action._touchType = touchType._Region;
		action.touchRegion = new Rect(0.85f, 0.7f, 0.1f, 0.15f);
		// Loaded with an as cast, so a missing resource or one of another type leaves the texture
		// null.
		action.touchTexture = Resources.Load("fInput_gui/touch_action") as Texture2D;
		action.touchTextureActive = Resources.Load("fInput_gui/touch_action_active") as Texture2D;
		fI_VirtualJoystick stick = go.AddComponent<fI_VirtualJoystick>();
		// Both move axes point at the same fI_VirtualJoystick component, added to this object just
		// above.
		touch._savedInputs = new List<inputDefinition> { action, Stick("moveX", axisType._VirtualJoystickX, stick), Stick("moveY", axisType._VirtualJoystickY, stick),
			Axis("lookX", axisType._GyroscopeX, false, 0f), Axis("lookY", axisType._GyroscopeY, false, 0f) };
		// The first two presets' names must match PC_presetName and XBOX_presetName, set on the
		// loader below.
		im._presets = new List<inputPreset> { pc, xbox, touch };
		// Resource paths only; nothing is loaded here. The keys covered match the PC preset's
		// bindings, with w and d for the movement keys.
		im.iconKey_e = "fInput_gui/key_e";
		im.iconKey_ESC = "fInput_gui/key_esc";
		im.iconKey_backSpace = "fInput_gui/key_backspace";
		im.iconKey_leftShift = "fInput_gui/key_shift";
		im.iconKey_tab = "fInput_gui/key_tab";
		im.iconKey_r = "fInput_gui/key_r";
		im.iconKey_comma = "fInput_gui/key_comma";
		im.iconKey_dot = "fInput_gui/key_dot";
		im.iconKey_w = "fInput_gui/key_w";
		im.iconKey_d = "fInput_gui/key_d";
		im.iconMouse_LMB = "fInput_gui/mouse_lmb";
		im.iconMouse_move = "fInput_gui/mouse_move";
		im.iconJoy_a = "fInput_gui/joy_a";
		im.iconJoy_b = "fInput_gui/joy_b";
		im.iconJoy_x = "fInput_gui/joy_x";
		im.iconJoy_y = "fInput_gui/joy_y";
		im.iconJoy_start = "fInput_gui/joy_start";
		im.iconJoy_leftBumper = "fInput_gui/joy_lb";
		im.iconJoy_rightBumper = "fInput_gui/joy_rb";
		im.iconJoy_leftAnalog = "fInput_gui/joy_ls";
		im.iconJoy_arrows = "fInput_gui/joy_dpad";
		im.iconJoy_analogStickLeft = "fInput_gui/joy_stick_left";
		im.iconJoy_analogStickRight = "fInput_gui/joy_stick_right";
		im.iconJoy_rightTrigger = "fInput_gui/joy_rt";
		// The loader is added after _presets is filled, and its two names repeat the presetName
		// strings above.
		HM_loadInputPreset load = go.AddComponent<HM_loadInputPreset>();
		load.PC_presetName = "PC";
		load.XBOX_presetName = "XBOX";
	}

	/// <summary>
	/// The common start of every definition: only the name and the input type. Button and Axis
	/// build on it, and the remaining helpers build on those two.
	/// </summary>
	public static inputDefinition Def (string name, inputType type) {
		inputDefinition d = new inputDefinition();
		d._inputName = name;
		d._inputType = type;
		return d;
	}

	// A button of that kind; the helpers below say which key, pad button or mouse button.
	public static inputDefinition Button (string name, buttonType type, buttonFrequency f) {
		inputDefinition d = Def(name, inputType._Button);
		d._buttonType = type;
		d._buttonFrequency = f;
		return d;
	}

	static inputDefinition Key (string name, KeyCode key, buttonFrequency f) {
		inputDefinition d = Button(name, buttonType._Keyboard, f);
		d.primaryKeyCode = key;
		return d;
	}

	static inputDefinition Pad (string name, controllerKey key, buttonFrequency f) {
		inputDefinition d = Button(name, buttonType._Controller, f);
		d._controllerKey = key;
		return d;
	}

	/// <summary>
	/// Mouse buttons always fire on _OnDown.
	/// </summary>
	static inputDefinition Mouse (string name, mouseButtons b) {
		inputDefinition d = Button(name, buttonType._Mouse, buttonFrequency._OnDown);
		d._mouseButton = b;
		return d;
	}

	/// <summary>
	/// flipped and deadZone go straight into flippedAxis and deadZone; both presets pass 0 for
	/// anything that isn't a stick.
	/// </summary>
	static inputDefinition Axis (string name, axisType axis, bool flipped, float deadZone) {
		inputDefinition d = Def(name, inputType._Axis);
		d._axisType = axis;
		d.flippedAxis = flipped;
		d.deadZone = deadZone;
		return d;
	}

	// An axis of the virtual joystick, a fifth of the screen wide at the bottom left.
	static inputDefinition Stick (string name, axisType axis, fI_VirtualJoystick stick) {
		// Not flipped, with no dead zone; only the region and the joystick script set it apart
		// from a plain axis.
		inputDefinition d = Axis(name, axis, false, 0f);
		d._virtualJoystickType = virtualJoystickType._Joystick;
		d._touchType = touchType._Region;
		d.touchRegion = new Rect(0.1f, 0.9f, 0.2f, 0.3f);
		d.virtualJoystickScript = stick;
		return d;
	}

	// A key axis: the first key pushes toward 1, the second toward -1.
	static inputDefinition KeyAxis (string name, KeyCode plus, KeyCode minus) {
		inputDefinition d = Axis(name, axisType._Key, false, 0f);
		d.primaryKeyCode = plus;
		d.secondaryKeyCode = minus;
		return d;
	}

	// The 3D HUD: hint (with its key icon), dialog and indication, each a background "BG" and a text.
	static void Hud () {
		GameObject go = Build.Obj("HM_3DHUD", null);
		HM_3DHUD hud = go.AddComponent<HM_3DHUD>();
		// The key icon is created at the root, then moved under the hint group by Group, so it
		// ends up as that group's third renderer.
		GameObject key = Build.Obj("hintKey", null, -0.3f, 0f, 0f);
		key.AddComponent<MeshRenderer>().material = new Material();
		hud.hintKey = key.AddComponent<fI_GUIdisplay>();
		// updateIconOnStart is turned off on the hint's key icon.
		hud.hintKey.updateIconOnStart = false;
		// The groups sit at different heights: the hint at 0.3, the dialog at -0.3 and the
		// indication at 0.4.
		hud.hintRenderers = Group(go, "hint", 0.3f, out hud.hintText, key);
		hud.dialogRenderers = Group(go, "dialog", -0.3f, out hud.dialogText, null);
		hud.indicationRenderers = Group(go, "indication", 0.4f, out hud.indicationText, null);
	}

	/// <summary>
	/// Creates the group at height y and depth 1 under the HUD, with a "BG" child and a
	/// "&lt;name&gt;Text" child. It returns their renderers in that order, plus the extra object's
	/// renderer when one is given. The out text is assigned before either return.
	/// </summary>
	static Renderer[] Group (GameObject hud, string name, float y, out TextMesh text, GameObject extra) {
		Transform group = Build.Obj(name, hud.transform, 0f, y, 1f).transform;
		Renderer bg = Build.Obj("BG", group).AddComponent<MeshRenderer>();
		GameObject t = Build.Obj(name + "Text", group);
		text = t.AddComponent<TextMesh>();
		Renderer tr = t.AddComponent<MeshRenderer>();
		bg.material = new Material();
		tr.material = new Material();
		if (extra == null)
			return new Renderer[] { bg, tr };
		extra.transform.parent = group;
		return new Renderer[] { bg, tr, extra.renderer };
	}

	// The main menu: panel_main always shows; the other panels fade in by menu id (TMP_mainMenu.currMenu).
	static void MainMenu () {
		// The MainCamera tag is what lets Camera.main find this camera, which Host's aim command
		// relies on.
		GameObject cam = Build.Obj("Main Camera", null, 0f, 1f, -10f);
		cam.tag = "MainCamera";
		Build.View(cam.AddComponent<Camera>());

		Transform root = Build.Obj("MenuRoot", null).transform;
		GameObject uiCam = Build.Obj("UICamera", root);
		uiCam.AddComponent<Camera>();
		uiCam.AddComponent<UICamera>();
		TMP_mainMenu menu = Build.Obj("mainMenu", root).AddComponent<TMP_mainMenu>();
		menu.mainMenuBG = menuMusic;
		// The menu's own object receives the messages that the message buttons below send
		// (setResolution, quitYes, loadYes and others).
		GameObject m = menu.gameObject;

		Transform main = Build.Obj("panel_main", root).transform;
		main.gameObject.AddComponent<UIPanel>();
		// Button heights step down by 50 from 0, and Build.Link takes each panel's buttons in that
		// top-to-bottom order.
		UIButtonKeys newGame = SetMenu("btn_newGame", main, 0f, 2);
		// btn_loadGame opens 7, then fills the save list, which opens 8 instead when there are no saves.
		UIButtonKeys loadGame = Build.Message(SetMenu("btn_loadGame", main, -50f, 7), m, "generateSaveStateButtons");
		Build.Link(newGame, loadGame, SetMenu("btn_options", main, -100f, 1), SetMenu("btn_quit", main, -150f, 3));
		menu.selectIfCancel = newGame;
		// The menu opens with New game selected, and it is also the selection to fall back to on
		// cancel.
		UICamera.selectedObject = newGame.gameObject;

		// 1: options, with the resolution list, HM_settings' resolutions in order (its choice becomes _gameSettings.currentResolutonID, which btn_applyRes applies)
		Transform options = Build.Panel(menu.panelSockets, root, "panel_options", 1);
		UIPopupList popup = Build.Obj("resolutionList", options).AddComponent<UIPopupList>();
		popup.textLabel = Build.Obj("label", popup.transform).AddComponent<UILabel>();
		popup.gameObject.AddComponent<UIPopup_Resolution>();
		// The popup reports a choice by sending OnResolutionChosen to its own object, the one
		// UIPopup_Resolution was added to.
		popup.eventReceiver = popup.gameObject;
		popup.functionName = "OnResolutionChosen";
		popup.items = new List<string> { "1280x720", "1366x768", "1600x900", "1920x1080" };
		menu.resPopupList = popup;
		Build.Link(Build.Button("btn_applyRes", options, -50f, m, "setResolution"), Build.Button("btn_storeSettings", options, -100f), SetMenu("btn_optionsBack", options, -150f, -1));
		// The store-settings button is looked up as a child by the name it was created with, and
		// gets its own component.
		options.Find("btn_storeSettings").gameObject.AddComponent<UIButton_StoreSettings>();

		// 2: the episode carousel
		Transform episodes = Build.Panel(menu.panelSockets, root, "panel_episodes", 2);
		UICenterOnChild center = Build.Obj("episodes", episodes).AddComponent<UICenterOnChild>();
		for (int i = 1; i <= 6; i++)
			Build.Obj("ep_0" + i, center.transform, 300f * (i - 1), 0f, 0f);
		UIButtonKeys prev = Build.Button("arrow_prev", episodes, -100f);
		UIButtonKeys next = Build.Button("arrow_next", episodes, -100f);
		UIButtonKeys play = Build.Button("btn_play", episodes, -150f);
		prev.gameObject.AddComponent<UIButton_iterateSelectedItem>().center = center;
		next.gameObject.AddComponent<UIButton_iterateSelectedItem>().center = center;
		// Both arrows step through the same centered list; only the previous arrow sets isPlus to
		// false, and the next arrow keeps the component's default.
		prev.GetComponent<UIButton_iterateSelectedItem>().isPlus = false;
		Build.Link(prev, next, play, SetMenu("btn_episodesBack", episodes, -200f, -1));
		UIButton_Play playButton = play.gameObject.AddComponent<UIButton_Play>();
		playButton.center = center;

		// 3: quit
		Transform quit = Build.Panel(menu.panelSockets, root, "panel_quit", 3);
		Build.Link(Build.Button("btn_quitYes", quit, 0f, m, "quitYes"), Build.Button("btn_quitNo", quit, -50f, m, "quitNo"));

		// 4: difficulty, which starts the new game
		Transform diff = Build.Panel(menu.panelSockets, root, "panel_difficulty", 4);
		UIButtonKeys[] d = new UIButtonKeys[4];
		for (int i = 0; i < 4; i++) {
			difficulty level = (difficulty)i;
			// Each button is named from its lower-cased enum name and placed 50 lower than the
			// last, at heights 0, -50, -100 and -150 for values 0 to 3.
			d[i] = Build.Button("btn_" + level.ToString().ToLower(), diff, -50f * i);
			d[i].gameObject.AddComponent<UIButton_Difficulty>()._d = level;
		}
		Build.Link(d);
		// When the episode can be played, the play button selects the second difficulty button,
		// d[1].
		playButton.selectIfAvailable = d[1];

		// 5: the episode is not available
		Transform na = Build.Panel(menu.panelSockets, root, "panel_unavailable", 5);
		// Back from this panel opens menu 2, the episode carousel, again; the play button selects
		// this button when the episode is unavailable.
		playButton.selectIfNoEpisode = SetMenu("btn_unavailableBack", na, 0f, 2);

		// 6: keep the new resolution?
		Transform accept = Build.Panel(menu.panelSockets, root, "panel_acceptRes", 6);
		menu.resAcceptMenu = accept.gameObject.AddComponent<HM_resolutionAcceptMenu>();
		Build.Link(Build.Button("btn_acceptRes", accept, 0f, m, "acceptRes"), Build.Button("btn_restoreRes", accept, -50f, m, "restoreResolution"));

		// 7: the save list (a save's button asks to load it)
		Transform load = Build.Panel(menu.panelSockets, root, "panel_load", 7);
		// SaveList hands back its first button and, through the out argument, the grid. The menu
		// stores that first button both as firstButton and as the selection to use when saves
		// exist.
		UIButtonKeys first = Build.SaveList("loadGrid", load, out menu.loadButtonsGrid);
		menu.firstButton = first.gameObject;
		menu.selectIfGameStates = first;
		// Placed at -300, below the save grid.
		SetMenu("btn_loadBack", load, -300f, -1);

		// 8: no saves
		Transform none = Build.Panel(menu.panelSockets, root, "panel_noSaves", 8);
		// The no-saves panel's back button is the selection to use when there are no saves.
		menu.selectIfNoGameStates = SetMenu("btn_noSavesBack", none, 0f, -1);

		// 9: load this save?
		Transform ask = Build.Panel(menu.panelSockets, root, "panel_loadAsk", 9);
		Build.Link(Build.Button("btn_loadYes", ask, 0f, m, "loadYes"), Build.Button("btn_loadNo", ask, -50f, m, "loadNo"));
	}

	/// <summary>
	/// Builds a button that switches the menu to the given id; every back button in this menu
	/// passes -1.
	/// </summary>
	static UIButtonKeys SetMenu (string name, Transform parent, float y, int id) {
		UIButtonKeys b = Build.Button(name, parent, y);
		b.gameObject.AddComponent<UIButtonSetMenu>().menuID = id;
		return b;
	}
}
