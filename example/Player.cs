// Stands in for the Unity project's player scene (00_playerInit): TMP_playerInit and the player kept across scenes.
using UnityEngine;
using B = Build;

/// <summary>
/// Builds the player scene in code: an init object, the player with its camera, hands and file
/// book, the pause menu, and a crosshair. The player, the UI root and the crosshair each get
/// simpleDontDestroy.
/// </summary>
public static class Player {

	// PLAYER
	//   camPos, leftHand (the eye height and the hands' left bone)
	//   Camera (MainCamera: look, fear effects, heartbeat, image effects)
	//     pawnCamera, fileBook (slot template, texts, page light, equip hint)
	//   hands (HM_pawnInterpolate and its clips)
	//     flashlightPawn, gunPawn
	// UI Root (2D) (pause menu: panels pause, quitConfirm, overwriteConfirm, saveList, episodeFinished)
	// crosshair, playerInit
	public static void Build () {
		B.Obj("playerInit", null).AddComponent<TMP_playerInit>().menuBGToStop = Scenes.menuMusic;

		// The pivot is the collider's centre, 0.9 m up: HM_physicWalk's ground ray starts there.
		GameObject player = B.Obj("PLAYER", null, 0f, 0.9f, 0f);
		player.tag = "Player";
		// Layer 10 is the player layer the level's masks read.
		player.layer = 10;
		player.AddComponent<simpleDontDestroy>();
		HM_playerManager manager = player.AddComponent<HM_playerManager>();
		manager.footstepSound = B.Sound("footstep", 0.3f);
		player.AddComponent<Rigidbody>();
		// The box is 1.8 m tall and centred on the 0.9 m pivot, so it spans from the ground up to
		// 1.8 m.
		B.Box(player, 0.6f, 1.8f, 0.6f, false);
		HM_physicWalk walk = player.AddComponent<HM_physicWalk>();
		player.AddComponent<HM_movementRecorder>();
		// 0.7 m above the pivot puts the eyes 1.6 m above the ground; the camera uses the same
		// offset.
		Transform camPos = B.Obj("camPos", player.transform, 0f, 0.7f, 0f).transform;

		GameObject cam = B.Obj("Camera", player.transform, 0f, 0.7f, 0f);
		cam.tag = "MainCamera";
		B.View(cam.AddComponent<Camera>());
		cam.AddComponent<HM_MouseLook>()._camPos = camPos;
		// Looping and already playing at volume 0; the post-effects control gets this source as
		// its heartbeat.
		AudioSource heart = cam.AddComponent<AudioSource>();
		heart.clip = B.Sound("heartbeat", 1f);
		heart.loop = true;
		heart.volume = 0f;
		heart.Play();
		HM_ingameCamPostFXControl fx = cam.AddComponent<HM_ingameCamPostFXControl>();
		fx.heartBeatSFX = heart;
		fx.vi = cam.AddComponent<Vignetting>();
		fx.shake = cam.AddComponent<Shake>();
		ScreenOverlay overlay = cam.AddComponent<ScreenOverlay>();
		// Starts disabled and is handed to the pause menu as soFX.
		overlay.enabled = false;
		cam.AddComponent<SunShafts>();
		cam.AddComponent<SUNtoLightshaft>();
		cam.AddComponent<SSAOEffect>();
		cam.AddComponent<DepthOfField34>();
		GameObject pawnCam = B.Obj("pawnCamera", cam.transform);
		pawnCam.AddComponent<Camera>();
		pawnCam.AddComponent<BloomAndLensFlares>();
		pawnCam.AddComponent<AntialiasingAsPostEffect>();

		Hands(player, walk);
		FileBook(cam.transform);
		// Menu needs the overlay made above, so it runs after the camera setup.
		Menu(overlay);

		GameObject crosshair = B.Obj("crosshair", null);
		crosshair.AddComponent<GUITexture>();
		crosshair.AddComponent<simpleDontDestroy>();
	}

	static void Hands (GameObject player, HM_physicWalk walk) {
		GameObject hands = B.Obj("hands", player.transform, 0f, 2f, 0f);
		// Eight looping clips, an idle and a run for each held type; "idle_hands" is added first
		// and so becomes the default.
		foreach (string type in new string[] { "_hands", "_flashlight", "_gun", "_crowbar" }) {
			B.Clip(hands, "idle" + type, 2f, WrapMode.Loop);
			B.Clip(hands, "run" + type, 0.8f, WrapMode.Loop);
		}
		B.Clip(hands, "fire_gun", 0.3f, WrapMode.Once);
		B.Clip(hands, "reload_gun", 1.5f, WrapMode.Once);
		B.Clip(hands, "reload_flashlight", 1.5f, WrapMode.Once);
		B.Clip(hands, "hit_crowbar", 0.6f, WrapMode.Once);
		B.Clip(hands, "hit2_crowbar", 0.6f, WrapMode.Once);
		B.Clip(hands, "FIXED_leftHandForward", 0.5f, WrapMode.ClampForever);
		B.Clip(hands, "FIXED_leftHandSwitch", 1f, WrapMode.Once);
		B.Clip(hands, "changeItem", 1f, WrapMode.Once);
		B.Clip(hands, "event0_in", 0.5f, WrapMode.Once);
		B.Clip(hands, "event0", 1f, WrapMode.ClampForever);
		B.Clip(hands, "event0_out", 0.5f, WrapMode.Once);
		HM_pawnInterpolate pawn = hands.AddComponent<HM_pawnInterpolate>();
		pawn._physicWalk = walk;
		// This is the Animation that Build.Clip added when the first clip was made.
		pawn.pawnAnimation = hands.animation;
		pawn.leftHandFIXEDTransform = B.Obj("leftHand", hands.transform, -0.2f, 0f, 0.3f).transform;

		// The flashlight and the gun share the same spot in the hands.
		GameObject flashlight = B.Obj("flashlightPawn", hands.transform, 0.2f, 0f, 0.3f);
		Light light = flashlight.AddComponent<Light>();
		light.intensity = 2f;
		flashlight.AddComponent<HM_flashlight>();

		GameObject gun = B.Obj("gunPawn", hands.transform, 0.2f, 0f, 0.3f);
		gun.AddComponent<HM_pistol>();
	}

	static void FileBook (Transform cam) {
		GameObject book = B.Obj("fileBook", cam, 0f, -0.1f, 0.4f);
		B.Clip(book, "fileBook_close", 0.5f, WrapMode.Once);
		GameObject slot = B.Obj("slot", book.transform, -0.25f, 0.1f, 0f);
		// The slot is the template for the book's item buttons and carries a count text.
		slot.transform.localScale = new Vector3(0.08f, 0.08f, 0.08f);
		slot.AddComponent<MeshRenderer>().material = new Material();
		B.Obj("count", slot.transform).AddComponent<TextMesh>();
		Light light = B.Obj("bookLight", book.transform, 0f, 0.3f, -0.2f).AddComponent<Light>();
		light.enabled = false;

		HM_fileBook fileBook = book.AddComponent<HM_fileBook>();
		fileBook.isFileAvailable = true;
		fileBook.buttonObject = slot;
		fileBook.itemName = B.Obj("itemName", book.transform, 0f, -0.1f, 0f).AddComponent<TextMesh>();
		fileBook.itemDescription = B.Obj("itemDescription", book.transform, 0f, -0.15f, 0f).AddComponent<TextMesh>();
		fileBook.sharedFileMaterial = new Material();
		// The page renders with the book's shared material, so changes to that material show on
		// the page.
		B.Obj("page", book.transform, 0.25f, 0f, 0f).AddComponent<MeshRenderer>().sharedMaterial = fileBook.sharedFileMaterial;
		fileBook.inventory3DLight = light;
		fileBook.equipHint = new GameObject[] { B.Obj("equipHint", book.transform, 0f, -0.2f, 0f) };
		fileBook.equipHint[0].AddComponent<TextMesh>().text = "Action: equip";
		fileBook.openSFX = B.Sound("bookOpen", 0.5f);
		fileBook.closeSFX = B.Sound("bookClose", 0.5f);
	}

	// The pause menu; each button sends its message to the menu script on the root.
	static void Menu (ScreenOverlay overlay) {
		GameObject root = B.Obj("UI Root (2D)", null);
		root.AddComponent<simpleDontDestroy>();
		GameObject uiCam = B.Obj("UICamera", root.transform);
		uiCam.AddComponent<Camera>();
		uiCam.AddComponent<UICamera>();
		GameObject menuRoot = B.Obj("menu", root.transform);
		// The menu script lives on the UI root, and every button sends its message to that root.
		HM_ingameMenuNGUI menu = root.AddComponent<HM_ingameMenuNGUI>();
		menu.menuRoot = menuRoot;
		menu.soFX = overlay;

		string[] panels = { "pause", "quitConfirm", "overwriteConfirm", "saveList", "episodeFinished" };
		Transform[] p = new Transform[panels.Length];
		// The panel's index is also its socket's relatedID: 0 pause, 1 quitConfirm, 2
		// overwriteConfirm, 3 saveList, 4 episodeFinished.
		for (int i = 0; i < panels.Length; i++)
			p[i] = B.Panel(menu.panelSockets, menuRoot.transform, panels[i], i);

		// The save list (3) opens only through the SaveGame action: the level's save point.
		UIButtonKeys resume = B.Button("resume", p[0], 0f, root, "resumeGame");
		B.Link(resume, B.Button("quit", p[0], -50f, root, "askForQuit"));
		B.Link(B.Button("quitYes", p[1], 0f, root, "quitYes"), B.Button("quitNo", p[1], -50f, root, "quitNo"));
		B.Link(B.Button("overwriteYes", p[2], 0f, root, "overwriteYes"), B.Button("overwriteNo", p[2], -50f, root, "overwriteNo"));
		menu.selectOnStart = resume;
		// The episode-finished button sends quitYes, the same message as the quit confirmation.
		menu.selectOnEpisodeFinished = B.Button("toMainMenu", p[4], 0f, root, "quitYes");

		menu.saveGameLabel = B.Obj("saveName", p[3], 0f, 150f, 0f).AddComponent<UILabel>();
		menu.saveGameLabel.text = "save";
		UIButtonKeys newSave = B.Button("newSave", p[3], 100f, root, "createNewSave");
		// The grid is written straight into the menu's field through out.
		UIButtonKeys first = B.SaveList("saveGrid", p[3], out menu.loadButtonsGrid);
		menu.firstButton = first.gameObject;
		menu.selectIfGameStates = first;
		menu.resumeSaveGameMenu = B.Button("back", p[3], -400f, root, "resumeGame");
		// Down-arrow order runs new save, first save, back, matching their heights of 100, 0 and
		// -400.
		B.Link(newSave, first, menu.resumeSaveGameMenu);
	}
}
