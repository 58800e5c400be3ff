// Stands in for the Unity project's level scene (01_haunt): the objects and inspector values the scripts look up.
using UnityEngine;
using System.Collections.Generic;
using B = Build;

/// <summary>
/// Builds the level entirely in code: Build sets the shared ROOT, then runs Weather, Stalker,
/// Doors, CodeTerminal, Events and Props in that order. Events looks up trickPoint and door_manual
/// by name, so it must run after Stalker and Doors. Objects made with a null parent stay at the
/// scene root rather than under ROOT.
/// </summary>
public static class Level {

	// Layers as the scripts' masks read them: the player on 10, focus colliders on 11, the stalker on 16.
	const int focusLayer = 11;
	/// <summary>
	/// Set on the stalker root, its pawn and its kill trigger, so all three share one layer.
	/// </summary>
	const int stalkerLayer = 16;

	/// <summary>
	/// Assigned at the top of Build and passed as the parent by most helpers, so no helper may run
	/// before Build sets it.
	/// </summary>
	static Transform root;

	public static void Build () {
		RenderSettings.skybox = new Material();
		root = B.Obj("ROOT", null).transform;
		// Before the objects whose HM_material looks it up at Start.
		B.Obj("materialManager", null).AddComponent<HM_materialManager>().materials = new materialDefinition[] { Surface("wood"), Surface("metal"), Surface("earth") };
		Material rim = new Material();
		rim.SetColor("_RimColor", Color.black);
		// The box is 1 m tall and centred at y -0.5, so its top face sits at y 0, where the
		// player's 1.8 m box rests with its pivot at 0.9.
		GameObject ground = B.Obj("Ground", root, 0f, -0.5f, 0f);
		B.Box(ground, 400f, 1f, 400f, false);
		ground.AddComponent<MeshRenderer>().sharedMaterial = rim;
		// "earth" must match one of the three names given to the material manager just above.
		ground.AddComponent<HM_material>().materialName = "earth";

		// Events depends on Stalker and Doors having run first, because it finds their objects by
		// name.
		Weather();
		Stalker();
		Doors();
		CodeTerminal();
		Events();
		Props();
	}

	// Weather, the sun, the rain, the lamps and the lamps' power.
	static void Weather () {
		GameObject sun = B.Obj("SUN", null);
		sun.AddComponent<Light>();
		B.Obj("rain", null).AddComponent<ParticleSystem>();
		B.Obj("rainDrops", null).AddComponent<ParticleSystem>();
		B.Obj("fog", null).AddComponent<ParticleSystem>();

		GameObject weather = B.Obj("weather", null);
		HM_weatherMaster master = weather.AddComponent<HM_weatherMaster>();
		master.rainParticles = new ParticleSystem[2];
		master.thunderSFXs = new AudioClip[] { B.Sound("thunder", 3f) };
		// The order gives the indexes: 0 evening, 1 night, 2 storm; the "weather" event targets
		// index 2.
		master._weatherSettings = new weatherSettings[] {
			Preset(weather, "evening", new Color(1f, 0.6f, 0.4f, 1f), 1f, 0f, 0f),
			Preset(weather, "night", new Color(0.2f, 0.2f, 0.4f, 1f), 0.3f, 0.5f, 5f),
			Preset(weather, "storm", new Color(0.1f, 0.1f, 0.2f, 1f), 0.1f, 1f, 30f)
		};

		B.Obj("lightPower", null).AddComponent<HM_dynamicLightPower>().ON = true;
		for (int i = 0; i < 2; i++) {
			// The x position is 5i - 2.5, so the two lamps stand at -2.5 and 2.5, 5 m apart.
			GameObject lamp = B.Obj("lamp_" + i, root, 5f * i - 2.5f, 3f, 5f);
			lamp.AddComponent<MeshRenderer>().sharedMaterial = new Material();
			B.Obj("lamp_" + i + "_light", lamp.transform).AddComponent<Light>();
			// lamp.renderer is the MeshRenderer added two lines above, so that renderer must be
			// added first.
			lamp.AddComponent<HT_dynamicLight>().lampRenderer = lamp.renderer;
		}
	}

	/// <summary>
	/// Builds one preset from a tint and three levels. For night (tint 0.2, 0.2, 0.4; rain 0.5;
	/// thunder 5): fog density 0.025, sun pitch 10 + 40 × 0.5 = 30°, rain intensity 500, rain fog
	/// 25, thunder frequency 5. The sun and lamp colours are the tint with each channel doubled,
	/// alpha included.
	/// </summary>
	static weatherSettings Preset (GameObject weather, string name, Color tint, float sun, float rain, float thunder) {
		weatherSettings w = new weatherSettings();
		w.weatherSettingName = name;
		w.ambientColor = w.fogColor = w.skyBoxColor = w.globalRimColor = tint;
		w.sunColor = w.dynamicLightsColor = tint * 2f;
		w.sunDensity = sun;
		w.fogDensity = rain * 0.05f;
		w.sunRotationEuler = new Vector3(10f + 40f * rain, 30f, 0f);
		w.rainIntensity = rain * 1000f;
		w.rainFogIntensity = rain * 50f;
		w.thunderFrequency = thunder;
		// Each preset gets its own looping child source under the weather object, and Play is
		// called on every one of them here.
		AudioSource ambient = B.Obj("ambient_" + name, weather.transform).AddComponent<AudioSource>();
		ambient.clip = B.Sound("ambient_" + name, 20f);
		ambient.loop = true;
		ambient.Play();
		w.ambientSFX = ambient;
		return w;
	}

	// The stalker with its pawn, its kill trigger and its tricks' target.
	static void Stalker () {
		// The stalker sits at the scene root, not under ROOT, 30 m out on x and z.
		GameObject slendy = B.Obj("slendy", null, 30f, 0f, -30f);
		slendy.layer = stalkerLayer;
		slendy.AddComponent<NavMeshAgent>().speed = 3.5f;
		GameObject pawn = B.Obj("Pawn", slendy.transform);
		pawn.layer = stalkerLayer;
		// Build.Clip makes the first clip added the default, so the pawn's default clip is
		// "stand".
		B.Clip(pawn, "stand", 2f, WrapMode.Loop);
		B.Clip(pawn, "fly", 1f, WrapMode.Loop);
		B.Clip(pawn, "crouch", 2f, WrapMode.Loop);
		B.Clip(pawn, "kill", 2f, WrapMode.ClampForever);
		// This one renderer serves both as the renderer to track and as the pawn renderer.
		Renderer body = pawn.AddComponent<MeshRenderer>();
		// The head is 2.2 m up. It is the only view-test caster and also the head transform.
		Transform head = B.Obj("head", slendy.transform, 0f, 2.2f, 0f).transform;
		AudioSource noise = slendy.AddComponent<AudioSource>();
		noise.clip = B.Sound("noise", 5f);
		noise.loop = true;
		noise.Play();

		HM_slendyAI ai = slendy.AddComponent<HM_slendyAI>();
		ai.tentacles = new Transform[] { B.Obj("tentacle_0", slendy.transform, -0.3f, 1.5f, 0f).transform, B.Obj("tentacle_1", slendy.transform, 0.3f, 1.5f, 0f).transform };
		ai.viewTestCasters = new Transform[] { head };
		ai.headTransform = head;
		ai.rendererToTrack = body;
		ai.slenderPawnRenderer = body;
		ai.mainNoiseSource = noise;
		ai.teleportSFX = B.Sound("teleport", 1f);
		ai.hideSFX = B.Sound("hide", 1f);
		ai.catchSFX = B.Sound("catch", 2f);
		slendy.AddComponent<HM_fearToSlenderAgro>();

		// His body, feet to head: it leans with him when he looks at the player.
		GameObject kill = B.Obj("killTrigger", slendy.transform, 0f, 1.1f, 0f);
		kill.layer = stalkerLayer;
		// A 1.1 m sphere centred 1.1 m up spans y 0 to 2.2, the same height as the head object.
		SphereCollider reach = kill.AddComponent<SphereCollider>();
		reach.isTrigger = true;
		reach.radius = 1.1f;
		kill.AddComponent<HM_slendyAI_killHelper>().SAI = ai;

		// Events finds this object by name, so the name must stay the same and Stalker must run
		// before Events.
		B.Obj("trickPoint", null, 0f, 0f, -40f);
	}

	// Doors along x, each with its wing, focus collider and two terminals.
	static void Doors () {
		// Four doors at z 10, spaced 10 m apart on x. Test id 5 is both the item the key pickup
		// adds (AddItem 5) and the switch the right terminal code sets to 1 (SwitchSet 5, 1). The
		// switch door compares that switch with 1.
		Door("door_manual", 10f, doorType.Manual_full, doorTerminalType.Default, 0, 0);
		Door("door_item", 20f, doorType.Manual_full, doorTerminalType.Item, 5, 0);
		Door("door_switch", 30f, doorType.Manual_full, doorTerminalType.SwitchEqual, 5, 1);
		Door("door_auto", 40f, doorType.Automatic_full, doorTerminalType.Default, 0, 0);
	}

	/// <summary>
	/// The clip names are the door name plus "_open" and "_close", and animPrefix is that same
	/// name. Renaming a door therefore keeps the clip names and the prefix in step.
	/// </summary>
	static void Door (string name, float x, doorType type, doorTerminalType terminal, int testID, int testValue) {
		GameObject door = B.Obj(name, root, x, 0f, 10f);
		door.AddComponent<HighlightableObject>();
		GameObject wing = B.Obj(name + "_wing", door.transform, 0f, 1f, 0f);
		B.Clip(wing, name + "_open", 1f, WrapMode.ClampForever);
		B.Clip(wing, name + "_close", 1f, WrapMode.ClampForever);
		Focus(door, 1f, 1.2f, 2.2f, 0.3f);
		foreach (string side in new string[] { "door_terminal_a", "door_terminal_b" }) {
			// Terminal a stands at z -1.5 and terminal b at z +1.5, one on each side of the wing.
			GameObject t = B.Obj(side, door.transform, 0f, 1.5f, side.EndsWith("a") ? -1.5f : 1.5f);
			B.Box(t, 2f, 2f, 1.6f, true);
			t.AddComponent<HM_doorsTerminal>();
		}

		HM_doorsMaster master = door.AddComponent<HM_doorsMaster>();
		master._doorType = type;
		// Both terminals get the same type, test id and test value.
		master._doorTerminalType_a = master._doorTerminalType_b = terminal;
		master.terminal_a_testID = master.terminal_b_testID = testID;
		master.terminal_a_testVALUE = master.terminal_b_testVALUE = testValue;
		// This is the Animation component that Build.Clip added to the wing, so the clips must be
		// added before this line.
		master.wingAnimation = wing.animation;
		master.animPrefix = name;
		master.timeToClose = 3f;
		master.openSFX = B.Sound("door_open", 1f);
		master.closeSFX = B.Sound("door_close", 1f);
		// The wing's only solid collider is a 1 × 2 × 0.1 box made here. The terminals' boxes are
		// triggers.
		master.doorsColliders = new Collider[] { B.Box(wing, 1f, 2f, 0.1f, false) };
	}

	// A collider the use rays look for: named after its owner plus "_f", tagged focusRayTest, on the focus layer.
	static void Focus (GameObject owner, float height, float x, float y, float z) {
		// The height argument is the y offset from the owner; x, y and z are the box size. A
		// code-terminal digit named "5" gets a child named "5_f".
		GameObject f = B.Obj(owner.name + "_f", owner.transform, 0f, height, 0f);
		f.tag = "focusRayTest";
		f.layer = focusLayer;
		B.Box(f, x, y, z, false);
	}

	// The code terminal: a keypad whose right or wrong code calls the object's own action lists.
	static void CodeTerminal () {
		GameObject terminal = B.Obj("codeTerminal", root, -10f, 0f, 10f);
		// The trigger is centred at (0, 1.25, -1), so it spans y 0 to 2.5 and z -2 to 0, in front
		// of the keypad on the negative z side.
		BoxCollider area = B.Box(terminal, 3f, 2.5f, 2f, true);
		area.center = new Vector3(0f, 1.25f, -1f);
		TextMesh entry = B.Obj("codeText", terminal.transform, 0f, 2.2f, 0f).AddComponent<TextMesh>();
		HM_codeTerminalMaster master = terminal.AddComponent<HM_codeTerminalMaster>();
		master.txt = entry;
		AudioClip push = B.Sound("push", 0.2f);
		HM_codeTerminalButton[] buttons = new HM_codeTerminalButton[10];
		for (int i = 0; i < 10; i++) {
			// Digits 1 to 9 map to cells 0 to 8 of a 3-wide grid, and 0 maps to cell 10 (row 3,
			// middle column). Columns fall at x -0.3, 0, 0.3 and rows at y 1.9, 1.6, 1.3, 1.0.
			// Digit 5 gives cell 4 at (0, 1.6); digit 0 gives (0, 1.0).
			int cell = i == 0 ? 10 : i - 1;
			GameObject b = B.Obj(i.ToString(), terminal.transform, 0.3f * (cell % 3) - 0.3f, 1.9f - 0.3f * (cell / 3), 0f);
			Focus(b, 0f, 0.2f, 0.2f, 0.1f);
			buttons[i] = b.AddComponent<HM_codeTerminalButton>();
			buttons[i].master = master;
			buttons[i].pushSFX = push;
		}
		// The array is indexed by digit, and each button object is named with its digit.
		master.buttons = buttons;
		// Both lists sit on the terminal object itself and are keyed "true" and "false". The right
		// code sets switch 5 to 1, which the switch door tests.
		On(terminal, actionCondition.OnCall, "true", Dialog("Access granted."), Act(actionType.SwitchSet, 5, 1));
		On(terminal, actionCondition.OnCall, "false", Dialog("Wrong code."));

		GameObject display = B.Obj("codeDisplay", root, -12f, 2f, 12f);
		GMP_displaTerminalCode show = display.AddComponent<GMP_displaTerminalCode>();
		show._text = display.AddComponent<TextMesh>();
		show.terminal = master;
	}

	// Scripted events: one of each trigger kind, and an OnCall list for each action but SaveGame (send EVENT callMe KEY).
	static void Events () {
		AudioClip siren = B.Sound("siren", 4f);
		AudioClip whisper = B.Sound("whisper", 2f);
		GameObject crateA = B.Obj("crate_a", root, -5f, 0.5f, -5f);
		GameObject crateB = B.Obj("crate_b", root, -6f, 0.5f, -5f);
		// Starts inactive so that the Enable step in the "objects" list has an effect.
		crateB.SetActive(false);
		GameObject crateC = B.Obj("crate_c", root, -7f, 0.5f, -5f);
		GameObject fan = B.Obj("fan", root, -8f, 3f, -5f);
		B.Clip(fan, "fan_spin", 1f, WrapMode.Loop);
		B.Obj("fan_light", fan.transform).AddComponent<Light>();
		// GameObject.Find returns null when no active object has this name, so Stalker must
		// already have run.
		GameObject trickPoint = GameObject.Find("trickPoint");

		// The main menu leaves the screen black: the level fades in.
		On(B.Obj("event_fadeIn", null), actionCondition.OnStart, "", Fade(new Color(0f, 0f, 0f, 0f), 1f));
		// Once: a load runs the OnStart lists' start check again, and switch 1 says the list has run.
		actionInterface onStart = On(B.Obj("event_onStart", null), actionCondition.OnStart, "", Act(actionType.AddWeapon, 3, 0), Show(actionType.ShowIndication, "Find a way out.", "", 3f), Wait(2f), Act(actionType.SwitchAdd, 1, 1));
		// The test compares switch 1 with 0. The list's final step, SwitchAdd 1, 1, moves that
		// switch from 0 to 1.
		onStart.checkSwitch = true;
		onStart.checkSwitchType = switchTestType.SwitchEqual;
		onStart.switchIDToTrack = 1;
		onStart.switchValue = 0;
		// In the Sound helper, 1f goes to _float and false to _bool.
		On(Area("event_trigger", 0f, -10f), actionCondition.TriggerEnter, "", Dialog("Something moved in the dark."), Sound(actionType.PlaySound, whisper, 1f, false));
		On(Area("event_leave", 0f, -20f), actionCondition.TriggerExit, "", Show(actionType.ShowHint, "to run", "Sprint", 2f));
		// Only the switch id is set here; the compared value keeps actionInterface's default. The
		// "switches" list adds 1 to switch 2.
		On(B.Obj("event_switch", null), actionCondition.SwitchEqual, "", Dialog("The power is back."), Light(true)).switchIDToTrack = 2;
		On(B.Obj("event_switchGreater", null), actionCondition.SwitchGreater, "", Dialog("It hums louder.")).switchIDToTrack = 2;
		actionInterface less = On(B.Obj("event_switchLess", null), actionCondition.SwitchLess, "", Dialog("It went quiet."));
		// The "switches" list subtracts 1 from switch 6.
		less.switchIDToTrack = 6;
		less.switchValue = 0;

		actionInterface gate = On(B.Obj("event_gate", null), actionCondition.OnCall, "gate", Dialog("It opened."));
		// The check type is left at its default. Switch 4 is the one the "switches" list sets to
		// 1, and textIfFailed is the text kept for a failed check.
		gate.checkSwitch = true;
		gate.switchIDToTrack = 4;
		gate.textIfFailed = "It won't budge.";
		On(B.Obj("event_bypass", null), actionCondition.OnCall, "bypass", Dialog("Never shown.")).byPass = true;

		// The radioMusic source in Props stands at the same x and z, (-20, 10).
		GameObject radio = Area("radio", -20f, 10f);
		Focus(radio, 0f, 0.5f, 0.5f, 0.5f);
		On(radio, actionCondition.OnUse, "", Dialog("Only static."));
		// The save point: Action on it, from inside its trigger, opens the save list.
		GameObject savePoint = Area("savePoint", -15f, 10f);
		Focus(savePoint, 0f, 0.5f, 0.5f, 0.5f);
		// The use animation is turned off for this list only; the other OnUse lists keep the
		// default.
		On(savePoint, actionCondition.OnUse, "", Act(actionType.SaveGame, 0, 0)).fireUseAnimIfOnUse = false;
		// Pickups line up at z 20 from x -20 to -35. Item 5, the key, matches the item door's test
		// id.
		Pickup("pickup_battery", -20f, Act(actionType.AddItem, 8, 0));
		Pickup("pickup_key", -25f, Act(actionType.AddItem, 5, 0));
		Pickup("pickup_gun", -30f, Act(actionType.AddWeapon, 2, 0));
		Pickup("pickup_crowbar", -35f, Act(actionType.AddWeapon, 1, 0));

		GameObject cine = B.Obj("cinematicCamera", null, 0f, 5f, -5f);
		Camera cineCam = cine.AddComponent<Camera>();
		// The clip name must stay "cine_pan", because every Cinematic action names that clip.
		B.Clip(cine, "cine_pan", 3f, WrapMode.Once);
		cine.SetActive(false);
		normalAction play = Cinematic(cineCam, true);
		animationEvent ev = new animationEvent();
		// With a 3 s clip, normalized time 0.5 falls 1.5 s in. At that point the call key
		// "cineEvent" matches the OnCall list on the same cinematic object.
		ev.normalizedTime = 0.5f;
		ev.callKey = "cineEvent";
		play.settings._animEvents.Add(ev);
		GameObject cinematic = B.Obj("event_cinematic", null);
		On(cinematic, actionCondition.OnCall, "cine", play, Cinematic(cineCam, false));
		On(cinematic, actionCondition.OnCall, "cineEvent", Dialog("Did you see that?"));

		// Made before the "objects" list below, whose argument finds it by name.
		On(B.Obj("event_callTarget", null), actionCondition.OnCall, "ring", Dialog("Ring!"));
		On(B.Obj("event_objects", null), actionCondition.OnCall, "objects",
			On(actionType.Disable, crateA), On(actionType.Enable, crateB), On(actionType.Destroy, crateC),
			Call(GameObject.Find("event_callTarget"), "ring"), On(actionType.PlayAnimation, fan),
			Speed(fan, 2f, 1f), On(actionType.StopAnimation, fan), Lamp(fan, Color.red, 2f));
		On(B.Obj("event_lightsOff", null), actionCondition.OnCall, "lightsOff", Light(false));
		On(B.Obj("event_lightsOn", null), actionCondition.OnCall, "lightsOn", Light(true));
		On(B.Obj("event_sounds", null), actionCondition.OnCall, "sounds",
			Sound(actionType.PlaySound, siren, 1.5f, true), Sound(actionType.ChangeSoundPropereties, siren, 0.5f, false), Wait(1f), Sound(actionType.StopSound, siren, 0f, false));
		On(B.Obj("event_switches", null), actionCondition.OnCall, "switches",
			Act(actionType.SwitchAdd, 2, 1), Act(actionType.SwitchSub, 6, 1), Act(actionType.SwitchSet, 4, 1));
		On(B.Obj("event_hud", null), actionCondition.OnCall, "hud",
			Show(actionType.ShowHint, "to run", "Sprint", 2f), Show(actionType.ShowDialog, "Where am I?", "", 0f), Show(actionType.ShowIndication, "Chapter one", "", 2f),
			Wait(3f), Act(actionType.HideDialog, 0, 0), Act(actionType.HideHint, 0, 0), Act(actionType.HideIndication, 0, 0));
		// Item 8 is added twice here, while "removeItems" removes it once.
		On(B.Obj("event_inventory", null), actionCondition.OnCall, "inventory",
			Act(actionType.AddWeapon, 2, 0), Act(actionType.AddItem, 8, 0), Act(actionType.AddItem, 8, 0), Act(actionType.AddFile, 0, 0), Act(actionType.AddFile, 1, 0));
		On(B.Obj("event_removeItems", null), actionCondition.OnCall, "removeItems",
			Act(actionType.RemoveItem, 8, 0), Act(actionType.RemoveFile, 1, 0), Act(actionType.RemoveWeapon, 2, 0));
		On(B.Obj("event_note", null), actionCondition.OnCall, "note", Act(actionType.AddItem, 2, 0));
		On(B.Obj("event_haunt", null), actionCondition.OnCall, "haunt", Act(actionType.StartHaunting, 0, 0));
		On(B.Obj("event_unhaunt", null), actionCondition.OnCall, "unhaunt", Act(actionType.StopHaunting, 0, 0));
		On(B.Obj("event_trick", null), actionCondition.OnCall, "trick", Trick("teleport", trickPoint));
		On(B.Obj("event_badTrick", null), actionCondition.OnCall, "badTrick", Trick("dance", trickPoint));
		// _int 2 selects the storm preset, the third in the weather list; 0.01 goes to _float.
		On(B.Obj("event_weather", null), actionCondition.OnCall, "weather", Weather(2, 0.01f));
		On(B.Obj("event_ambient", null), actionCondition.OnCall, "ambient", Act(actionType.ExpandAmbient, 0, 0));
		On(B.Obj("event_pausePlayer", null), actionCondition.OnCall, "pausePlayer", Act(actionType.PausePlayer, 0, 0), Wait(2f), Act(actionType.UnpausePlayer, 0, 0));
		// The fade goes to opaque black, shows the dialog, then fades to the same black with alpha
		// 0.
		On(B.Obj("event_fade", null), actionCondition.OnCall, "fade", Fade(Color.black, 1f), Dialog("Darkness."), Fade(new Color(0f, 0f, 0f, 0f), 1f));
		// door_manual must already exist, which is why Doors runs before Events.
		On(B.Obj("event_doors", null), actionCondition.OnCall, "doors", Doors(GameObject.Find("door_manual"), doorType.Automatic_open));
		On(B.Obj("event_finish", null), actionCondition.OnCall, "finish", Act(actionType.FinishEpisode, 0, 0));
		On(B.Obj("event_achievement", null), actionCondition.OnCall, "achievement", Act(actionType.UnlockAchivement, 7, 0));
		On(B.Obj("event_kill", null), actionCondition.OnCall, "kill", Act(actionType.killPlayer, 0, 0));
	}

	// An object with a trigger box the player can walk into.
	static GameObject Area (string name, float x, float z) {
		// The trigger is centred 1.5 m up and is 2 m tall, so it spans y 0.5 to 2.5 over a 3 × 3 m
		// area.
		GameObject area = B.Obj(name, root, x, 1.5f, z);
		B.Box(area, 3f, 2f, 3f, true);
		return area;
	}

	// An item to pick up: used from inside its trigger, it runs its action and goes.
	static void Pickup (string name, float x, normalAction take) {
		GameObject item = Area(name, x, 20f);
		Focus(item, 0f, 0.4f, 0.4f, 0.4f);
		// The item's own action runs first, then Destroy removes the item object.
		On(item, actionCondition.OnUse, "", take, On(actionType.Destroy, item));
	}

	/// <summary>
	/// Every list is built here. The params array is copied into a new List in call order, which is
	/// the order the actions are listed.
	/// </summary>
	static actionInterface On (GameObject go, actionCondition trigger, string call, params normalAction[] actions) {
		actionInterface ai = go.AddComponent<actionInterface>();
		ai.actionTrigger = trigger;
		ai.call = call;
		ai.actions = new List<normalAction>(actions);
		return ai;
	}

	/// <summary>
	/// Every other action helper starts from here, so every action gets actionName set to its enum
	/// name.
	/// </summary>
	static normalAction Act (actionType type, int i, int i2) {
		normalAction a = new normalAction();
		a.action = type;
		a.actionName = type.ToString();
		a.settings._int = i;
		a.settings._int2 = i2;
		return a;
	}

	static normalAction On (actionType type, GameObject target) {
		normalAction a = Act(type, 0, 0);
		a.settings._object = target;
		return a;
	}

	static normalAction Wait (float seconds) {
		normalAction a = Act(actionType.Wait, 0, 0);
		a.settings._float = seconds;
		return a;
	}

	static normalAction Show (actionType type, string text, string key, float autoHide) {
		normalAction a = Act(type, 0, 0);
		a.settings.textToDisplay = text;
		a.settings.stringKey = key;
		a.settings.autoHideTime = autoHide;
		return a;
	}

	static normalAction Dialog (string text) {
		return Show(actionType.ShowDialog, text, "", 3f);
	}

	/// <summary>
	/// _smooth is fixed at 1 for every sound action.
	/// </summary>
	static normalAction Sound (actionType type, AudioClip clip, float pitch, bool loop) {
		normalAction a = Act(type, 0, 0);
		a.settings._aclip = clip;
		a.settings._float = pitch;
		a.settings._bool = loop;
		a.settings._smooth = 1f;
		return a;
	}

	static normalAction Light (bool on) {
		normalAction a = Act(actionType.SetLightPower, 0, 0);
		a.settings._bool = on;
		return a;
	}

	static normalAction Lamp (GameObject lamp, Color color, float intensity) {
		// The target is the lamp's first child, so the light has to be that object's first child.
		normalAction a = On(actionType.ChangeLightProperties, lamp.transform.GetChild(0).gameObject);
		a.settings._color = color;
		a.settings._float = intensity;
		return a;
	}

	static normalAction Call (GameObject target, string key) {
		normalAction a = On(actionType.Call, target);
		a.settings._string = key;
		return a;
	}

	static normalAction Speed (GameObject target, float speed, float smooth) {
		normalAction a = On(actionType.ChangeAnimationPropereties, target);
		a.settings._float = speed;
		a.settings._smooth = smooth;
		return a;
	}

	static normalAction Cinematic (Camera cam, bool on) {
		normalAction a = Act(actionType.SetCinematicMode, 0, 0);
		a.settings._bool = on;
		a.settings._camera = cam;
		// The clip name is fixed, so these actions suit only a camera that carries a "cine_pan"
		// clip.
		a.settings._string = "cine_pan";
		return a;
	}

	static normalAction Trick (string trick, GameObject target) {
		normalAction a = On(actionType.SlendyTrick, target);
		a.settings._string = trick;
		return a;
	}

	static normalAction Weather (int target, float speed) {
		normalAction a = Act(actionType.changeWeatherTarget, target, 0);
		a.settings._float = speed;
		return a;
	}

	static normalAction Fade (Color color, float time) {
		normalAction a = Act(actionType.ScreenFade, 0, 0);
		a.settings._color = color;
		a.settings._float = time;
		return a;
	}

	static normalAction Doors (GameObject door, doorType type) {
		normalAction a = On(actionType.ChangeDoorsPropereties, door);
		a.settings._doorType = type;
		return a;
	}

	// Everything else: usable item, enemies, decals, wanderer, terrain, water, highlight,
	// difficulty-only objects, time counter, ambient layers, volume adjust, console, input hints.
	static void Props () {
		GameObject desk = B.Obj("desk", root, 0f, 1f, -30f);
		B.Box(desk, 1f, 1f, 1f, false);
		B.Obj("lookTransform", desk.transform, 0f, 0.2f, -0.5f);
		desk.AddComponent<HM_usableItem>();

		HM_decalManager decals = B.Obj("decalManager", null).AddComponent<HM_decalManager>();
		decals.maxDecals = 3;
		decals.decalMesh = new Mesh();
		decals.decalMaterial = new Material();
		// CreatePrimitive gives the cube a BoxCollider and a MeshRenderer. The position below is
		// set in world space after parenting.
		GameObject wall = GameObject.CreatePrimitive(PrimitiveType.Cube);
		wall.name = "wall_wood";
		wall.transform.parent = root;
		wall.transform.position = new Vector3(0f, 1.5f, 30f);
		wall.transform.localScale = new Vector3(6f, 3f, 0.3f);
		wall.AddComponent<HM_material>().materialName = "wood";

		GameObject ghoul = GameObject.CreatePrimitive(PrimitiveType.Cube);
		ghoul.name = "ghoul";
		ghoul.transform.position = new Vector3(15f, 1f, -15f);
		HM_AI_generic ai = ghoul.AddComponent<HM_AI_generic>();
		ai.GetComponent<NavMeshAgent>().speed = 2f;
		// The AI component is passed where an HM_healtObject is expected, so HM_AI_generic derives
		// from it.
		Wounds(ai, ghoul);
		ai._rotator = ghoul.transform;
		GameObject barrel = GameObject.CreatePrimitive(PrimitiveType.Cube);
		barrel.name = "barrel";
		barrel.transform.position = new Vector3(3f, 0.5f, 25f);
		Wounds(barrel.AddComponent<HM_healtObject>(), barrel);

		GameObject wanderer = B.Obj("wanderer", null, -30f, 0f, -30f);
		foreach (string clip in new string[] { "idle", "walk", "run" })
			B.Clip(wanderer, clip, 1f, WrapMode.Loop);
		AgentRandomWalk walk = wanderer.AddComponent<AgentRandomWalk>();
		walk.nma = wanderer.AddComponent<NavMeshAgent>();

		GameObject terrain = B.Obj("Terrain", null);
		terrain.AddComponent<Terrain>();
		HM_terrainSettings quality = terrain.AddComponent<HM_terrainSettings>();
		// Index 0 keeps terrainQuality's defaults, index 1 halves them and index 2 quarters them,
		// and the last two turn shadows off.
		quality.terrainQualityPresets = new terrainQuality[] { new terrainQuality(), Foliage(0.5f, false), Foliage(0.25f, false) };
		GameObject water = B.Obj("water", null, 0f, -0.2f, 60f);
		water.AddComponent<WaterBase>();
		water.AddComponent<HM_waterQualitySetup>();

		GameObject crate = GameObject.CreatePrimitive(PrimitiveType.Cube);
		crate.name = "highlightCrate";
		crate.transform.position = new Vector3(-3f, 0.5f, 3f);
		crate.AddComponent<HM_objectHighlight>();

		B.Obj("hardOnly", root, 5f, 0f, -5f).AddComponent<HM_difficultyDependedObject>()._difficulties = new difficulty[] { difficulty.Hard, difficulty.Paranormal };
		B.Obj("easyOnly", root, 6f, 0f, -5f).AddComponent<HM_difficultyDependedObject>()._difficulties = new difficulty[] { difficulty.Easy };
		B.Obj("timeCounter", null).AddComponent<HM_timeCounter>();

		GameObject ambient = B.Obj("ambientPlayer", null);
		// The three looping layers start silent at volume 0, and Play is not called on them here.
		AudioSource[] layers = new AudioSource[3];
		for (int i = 0; i < layers.Length; i++) {
			layers[i] = B.Obj("ambientLayer_" + i, ambient.transform).AddComponent<AudioSource>();
			layers[i].clip = B.Sound("ambientLayer_" + i, 30f);
			layers[i].loop = true;
			layers[i].volume = 0f;
		}
		ambient.AddComponent<HM_multiAmbientPlayer>().ambientSources = layers;
		// This source stands at the radio's spot, (-20, 10).
		AudioSource music = B.Obj("radioMusic", root, -20f, 1f, 10f).AddComponent<AudioSource>();
		music.clip = B.Sound("radioMusic", 60f);
		music.loop = true;
		music.volume = 0.8f;
		music.Play();
		music.gameObject.AddComponent<TMP_realitimeVolumeAdjust>()._type = audioSourceType.Music;

		GameObject console = B.Obj("console", null);
		console.AddComponent<FPSGraphC>();
		console.AddComponent<Console>();

		GameObject hints = B.Obj("inputHints", null);
		GameObject pc = B.Obj("hint_pc", hints.transform), xbox = B.Obj("hint_xbox", hints.transform);
		// Both hints start inactive.
		pc.SetActive(false);
		xbox.SetActive(false);
		HM_displayIfInput display = hints.AddComponent<HM_displayIfInput>();
		display.displayIfPC = pc;
		display.displayIfXbox = xbox;
	}

	static materialDefinition Surface (string name) {
		materialDefinition m = new materialDefinition();
		m._name = name;
		m._decalTexture = new Texture2D(4, 4);
		m._decalTexture.name = "decal_" + name;
		m._decalSound = m._fallSound = B.Sound("hit_" + name, 0.5f);
		m._footstepSound = B.Sound("step_" + name, 0.3f);
		// The impact object is parked 100 m below the origin at the scene root, one for each
		// surface.
		GameObject impact = B.Obj("impact_" + name, null, 0f, -100f, 0f);
		impact.AddComponent<ParticleSystem>();
		m._impactParticle = impact;
		return m;
	}

	// The half-health renderer and the replacement shown when the object dies.
	static void Wounds (HM_healtObject health, GameObject body) {
		health.primaryRenderer = body.renderer;
		GameObject half = B.Obj(body.name + "_wounded", body.transform);
		health.halfHealthObject = half.AddComponent<MeshRenderer>();
		health.halfHealthObject.enabled = false;
		// The replacement is made at the scene root, 100 m down, not under the body.
		health.replacementObject = B.Obj(body.name + "_remains", null, 0f, -100f, 0f);
	}

	/// <summary>
	/// Scales the default distances and densities. maxMeshTrees is cast to int after scaling, so an
	/// odd count such as 5 × 0.5 = 2.5 becomes 2.
	/// </summary>
	static terrainQuality Foliage (float scale, bool shadows) {
		terrainQuality q = new terrainQuality();
		q.castShadows = shadows;
		q.detailDistance *= scale;
		q.detailDensity *= scale;
		q.treeDistance *= scale;
		q.treeBillboardStart *= scale;
		q.maxMeshTrees = (int)(q.maxMeshTrees * scale);
		return q;
	}
}
