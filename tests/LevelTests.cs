/*
 * Drives the level through Play's scripted commands (move, aim, press, hold, send, set, seconds,
 * frames) and then checks scene state: switches, HUD texts and fades, inventory, the file book,
 * cinematics, doors, the code terminal and usable items. Each test starts a fresh game, and most
 * call Begin so that the level's OnStart list has finished before the test acts. The small helpers
 * wrap the reads the tests repeat. Inside one Do call the commands run in order, so an aim has to
 * come before its press, and the frames or seconds steps give the scene time to react before the
 * next check.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Scripted events, object, switch, sound and HUD actions, inventory, file book, cinematics, doors, code terminal, usable items.
public class LevelTests {

	/// <summary>
	/// Passes the commands to Play.Do in the order given and returns the log they produce, which
	/// Done and Opened read.
	/// </summary>
	static string Do (params string[] c) { return Play.Do(c); }
	static string Dialog { get { return HM_3DHUD.instance.dialogText.text; } }
	static int Sw (int id) { return switchManager.instance.getSwitchValue(id); }
	/// <summary>
	/// Counts occurrences of DONE! in a log as the number of pieces minus one. For example, "x
	/// DONE! y DONE!" splits into three pieces, which gives 2, and an empty log gives 0.
	/// </summary>
	static int Done (string log) { return log.Split("DONE!").Length - 1; }
	static HM_playerManager Pm { get { return HM_playerManager.instance; } }
	static HM_fileBook Book { get { return HM_fileBook.instance; } }

	// A new game, past the level's OnStart list.
	static void Begin () {
		Play.NewGame();
		// The OnStart test shows switch 1 still at 0 after 1.5 s and at 1 after 2.5 s, so this
		// wait lands past the list's delayed step.
		Do("seconds 2.5");
	}

	static bool Opened (string door) {
		// Any "True" in the show log counts as open, so this only works while the log holds just
		// the opened field.
		return Do("show " + door + " HM_doorsMaster opened").Contains("True");
	}

	// At the code terminal, the code typed on its aimed buttons, then the check.
	static void EnterCode (string code) {
		// Each digit is the name of a terminal button. The player stands at this spot in range of
		// the buttons, and each aim gets one frame to register before E is pressed.
		Do("move PLAYER -10 0.9 9");
		foreach (char digit in code)
			Do("aim " + digit, "frames 1", "press E");
		// The typed code is checked and the display cleared within this 0.4 s, as the terminal
		// test shows.
		Do("seconds 0.4");
	}

	// Into the door's terminal a, aiming at its focus collider.
	static void AtDoor (string door, float x) {
		// The x coordinate selects which door the player stands at, and three frames let the aim
		// on the door's _f collider register.
		Do("move PLAYER " + x + " 0.9 8.5", "aim " + door + "_f", "frames 3");
	}

	[Fact]
	public void OnStartListRunsInOrderAndWaits () {
		Play.NewGame();
		// The weapon and the indication text are already set when NewGame returns. Only the switch
		// is delayed.
		Assert.True(Pm.availableWeaponItems.ContainsKey(3));
		Assert.Equal("Find a way out.", HM_3DHUD.instance.indicationText.text);
		Do("seconds 1.5");
		Assert.Equal(0, Sw(1));
		Do("seconds 1");
		Assert.Equal(1, Sw(1));
	}

	[Fact]
	public void TriggerEnterListStartsForThePlayerOnly () {
		Begin();
		// A non-player object in the trigger must not start the list. The barrel is then moved
		// away, so the player's entry is the only cause of the dialog.
		Do("move barrel 0 1.5 -10", "seconds 0.5");
		Assert.Equal("", Dialog);
		Do("move barrel 3 0.5 25", "move PLAYER 0 0.9 -10", "seconds 0.5");
		Assert.Equal("Something moved in the dark.", Dialog);
		Assert.Contains(soundPlayer.instance.channels, c => c.clip.name == "whisper" && c.isPlaying);
	}

	// Switch triggers compare strictly and start once while the switch stays there.
	[Theory]
	[InlineData(2, 2, "It hums louder.")]
	[InlineData(6, -1, "It went quiet.")]
	public void SwitchListStartsOnceWhenItsSwitchGetsThere (int id, int value, string text) {
		Begin();
		switchManager.instance.setSwitch(id, value);
		// Exactly one DONE! over 2 s shows the list did not restart on later frames while the
		// switch kept its value.
		Assert.Equal(1, Done(Do("seconds 2")));
		Assert.Equal(text, Dialog);
	}

	[Fact]
	public void OnCallListStartsOnItsKeyOnly () {
		Begin();
		// The call key must match exactly, so "rang" starts nothing and "ring" starts the list.
		Assert.Equal(0, Done(Do("send event_callTarget callMe rang", "seconds 0.5")));
		Assert.Equal("", Dialog);
		Assert.Equal(1, Done(Do("send event_callTarget callMe ring", "seconds 0.5")));
		Assert.Equal("Ring!", Dialog);
	}

	[Fact]
	public void OnUseObjectHighlightsFromInsideItsTriggerAndActionRunsIt () {
		Begin();
		HighlightableObject ho = Play.Get<HighlightableObject>("radio");
		// At z 12.2 the player is outside the radio's trigger, so neither the highlight nor the
		// use happens. At z 11 both work.
		Do("move PLAYER -20 0.9 12.2", "aim radio", "frames 3", "press E", "seconds 0.3");
		Assert.False(ho.constantlyOn);
		Assert.Equal("", Dialog);
		Do("move PLAYER -20 0.9 11", "aim radio", "frames 3");
		Assert.True(ho.constantlyOn);
		Assert.Equal("to use", HM_3DHUD.instance.hintText.text);
		// Leaving the trigger while still aiming clears canUse.
		Do("move PLAYER -20 0.9 12.2", "aim radio", "frames 2");
		Assert.False(HM_pawnInterpolate.instance.canUse);
		Do("move PLAYER -20 0.9 11", "aim radio", "frames 3", "press E", "seconds 0.3");
		Assert.Equal("Only static.", Dialog);
		Assert.True(HM_pawnInterpolate.instance.isUsing);
	}

	// The gate against switchValue 1 with the switch at 0, 1 and 2.
	[Theory]
	[InlineData(switchTestType.SwitchEqual, "-+-")]
	[InlineData(switchTestType.SwitchLess, "+--")]
	[InlineData(switchTestType.SwitchGreater, "--+")]
	[InlineData(switchTestType.SwitchEqualGrater, "-++")]
	[InlineData(switchTestType.SwitchEqualLess, "++-")]
	public void SwitchGateTestsTheSwitch (switchTestType type, string passes) {
		Begin();
		// Each character of passes stands for a switch value of 0, 1 and 2 in turn. For
		// SwitchLess, "+--" means only 0 passes, because only 0 is below 1.
		Do("set event_gate actionInterface checkSwitchType " + type);
		for (int v = 0; v < 3; v++) {
			switchManager.instance.setSwitch(4, v);
			Assert.Equal(passes[v] == '+' ? 1 : 0, Done(Do("send event_gate callMe gate", "seconds 0.3")));
		}
	}

	// A failed gate runs nothing and shows its text unless textIfFailedAutohide is not above zero.
	[Fact]
	public void FailedGateShowsItsText () {
		Begin();
		// With the auto-hide at 0 a failed gate shows nothing. With 5 it shows its text, and in
		// both cases nothing runs.
		Do("set event_gate actionInterface textIfFailedAutohide 0");
		Assert.Equal(0, Done(Do("send event_gate callMe gate", "seconds 0.5")));
		Assert.Equal("", Dialog);
		Do("set event_gate actionInterface textIfFailedAutohide 5");
		Assert.Equal(0, Done(Do("send event_gate callMe gate", "seconds 0.5")));
		Assert.Equal("It won't budge.", Dialog);
	}

	[Fact]
	public void ByPassedListRunsNothing () {
		Begin();
		string log = Do("send event_bypass callMe bypass", "seconds 0.5");
		Assert.Contains("Function bypassed.", log);
		Assert.Equal(0, Done(log));
		Assert.Equal("", Dialog);
	}

	[Fact]
	public void ObjectActionsActOnTheirTargets () {
		Begin();
		Animation fan = Play.Find("fan").animation;
		Do("send event_objects callMe objects", "seconds 1");
		// crate_a is deactivated, crate_b stays active, and crate_c is destroyed, so Find returns
		// null for it.
		Assert.False(Play.Find("crate_a").activeSelf);
		Assert.True(Play.Find("crate_b").activeSelf);
		Assert.Null(Play.Find("crate_c"));
		Assert.Equal("Ring!", Dialog);
		Assert.True(fan.isPlaying);
		// After 1 s the speed is still easing toward its target. After a further 1.5 s it has
		// settled at 2 and the animation has stopped.
		Assert.InRange(fan["fan_spin"].speed, 1.2f, 1.8f);
		Do("seconds 1.5");
		Assert.False(fan.isPlaying);
		Assert.Equal(2f, fan["fan_spin"].speed, 3);
		Light light = Play.Get<Light>("fan_light");
		Assert.Equal(Color.red, light.color);
		Assert.Equal(2f, light.intensity);
	}

	[Fact]
	public void LightPowerTurnsLampsBlackAndBackToTheWeatherColour () {
		Begin();
		Light lamp = Play.Get<Light>("lamp_1_light");
		Do("send event_lightsOff callMe lightsOff", "seconds 0.3");
		// Lights off sets every channel to zero, alpha included.
		Assert.Equal(new Color(0f, 0f, 0f, 0f), lamp.color);
		Do("send event_lightsOn callMe lightsOn", "seconds 0.3");
		// A red channel above 1 shows that the restored weather colour is not plain white.
		Assert.True(lamp.color.r > 1f);
	}

	// SwitchAdd 2 +1, SwitchSub 6 -1, SwitchSet 4 = 1; a second call runs only the last action again.
	[Fact]
	public void SwitchActionsChangeTheSwitchesThatTriggersRead () {
		Begin();
		Do("send event_switches callMe switches", "seconds 0.5");
		Assert.Equal(new[] { 1, -1, 1 }, new[] { Sw(2), Sw(6), Sw(4) });
		Assert.Equal("The power is back.", Dialog);
		Do("send event_switches callMe switches", "seconds 0.5");
		// SwitchSet writes the same 1 again, so the unchanged values show that the add and the
		// subtract were not repeated.
		Assert.Equal(new[] { 1, -1, 1 }, new[] { Sw(2), Sw(6), Sw(4) });
	}

	[Fact]
	public void SoundActionsPlayEaseAndStopTheClip () {
		Begin();
		AudioSource siren = null;
		Do("send event_sounds callMe sounds");
		// The predicate assigns siren while it polls, for up to 0.5 s, so siren holds the playing
		// channel once RunUntil returns.
		Play.RunUntil(() => (siren = soundPlayer.instance.channels.Find(c => c.isPlaying && c.clip.name == "siren")) != null, 0.5f);
		Assert.True(siren.loop);
		Assert.Equal(1.5f, siren.pitch);
		Do("seconds 0.5");
		// The pitch eases from 1.5 toward 0.5: mid-range after 0.5 s, at 0.5 after 1.3 s, and
		// stopped 1.5 s after that.
		Assert.InRange(siren.pitch, 0.6f, 1.4f);
		Do("seconds 0.8");
		Assert.Equal(0.5f, siren.pitch, 3);
		Assert.True(siren.isPlaying);
		Do("seconds 1.5");
		Assert.False(siren.isPlaying);
	}

	// Hint (auto-hide 2 s), dialog (none) and indication fade in over about a second; the list hides them after 3 s.
	[Fact]
	public void HudFadesTextsInAndOut () {
		Play.NewGame();
		// Uses NewGame with a 4.5 s wait instead of Begin. After 0.6 s the hint is still partway
		// through its fade-in.
		Do("seconds 4.5", "send event_hud callMe hud", "seconds 0.6");
		HM_3DHUD hud = HM_3DHUD.instance;
		Material hint = hud.hintText.renderer.material, dialog = hud.dialogText.renderer.material;
		Assert.InRange(hint.color.r, 0.2f, 0.8f);
		// The call's dialog arrives while the HUD texts are still fading in.
		Do("send event_callTarget callMe ring", "seconds 1");
		Assert.Equal("Where am I?", Dialog);
		Assert.Equal(Color.white, hint.color);
		Assert.Equal(Color.white, dialog.color);
		Assert.Equal("Chapter one", hud.indicationText.text);
		Assert.Same(InputManager.instance.inputIcon("Sprint"), hud.hintKey.renderer.material.mainTexture);
		// About 3 s after the hud call, the hint's 2 s auto-hide has started fading it while the
		// dialog stays white. By about 5.5 s the list has hidden all three texts.
		Do("seconds 1.4");
		Assert.InRange(hint.color.r, 0.05f, 0.8f);
		Assert.Equal(Color.white, dialog.color);
		Do("seconds 2.5");
		Assert.Equal(Color.black, hint.color);
		Assert.Equal(Color.black, dialog.color);
		Assert.Equal(Color.black, hud.indicationText.renderer.material.color);
	}

	[Fact]
	public void InventoryActionsChangeTheCollectionsAndSwitches () {
		Begin();
		Do("send event_inventory callMe inventory", "seconds 1");
		Assert.True(Pm.availableWeaponItems.ContainsKey(2));
		// The action adds a second battery, so the count for item 8 goes from 1 to 2, and the
		// remove list takes one back off.
		Assert.Equal(2, Pm.availableAdventureItems[8].count);
		Assert.Equal(new[] { 0, 1 }, Pm.availableFileItems.Select(f => f.ID));
		Assert.Equal(new[] { 1, 1 }, new[] { Sw(20), Sw(22) });
		Do("send event_removeItems callMe removeItems", "seconds 1");
		Assert.Equal(1, Pm.availableAdventureItems[8].count);
		Assert.Equal(new[] { 0 }, Pm.availableFileItems.Select(f => f.ID));
		Assert.False(Pm.availableWeaponItems.ContainsKey(2));
	}

	[Fact]
	public void FileBookOpensByInventoryInputButNotWhilePausedOrInACinematic () {
		Begin();
		// Twelve extra adventure entries, IDs 100 to 111, are added before the book is opened.
		for (int i = 0; i < 12; i++)
			Pm.availableAdventureItems[100 + i] = new adventureItem { ID = 100 + i };
		Do("press Tab");
		Assert.True(Book.opened);
		Do("press Tab");
		Assert.False(Book.opened);
		// Escape pauses the game, so the Tab that follows does not open the book.
		Do("press Escape", "press Tab");
		Assert.False(Book.opened);
		// The first Escape unpauses. Then the pausePlayer list puts the player in cinematic mode,
		// which also blocks Tab.
		Do("press Escape", "send event_pausePlayer callMe pausePlayer", "seconds 0.3", "press Tab");
		Assert.True(Pm.cinematicMode);
		Assert.False(Book.opened);
	}

	// Slots: flashlight, gun, battery x2, then empty ones; 12 slots, 6 a row.
	[Fact]
	public void FileBookNavigatesSlotsAndFiles () {
		Begin();
		Do("send event_inventory callMe inventory", "seconds 1", "press Tab");
		TextMesh name = Book.itemName;
		Assert.Equal("Flashlight", name.text);
		Assert.Equal(1, Book.selectedFile);
		Assert.Equal("page_02", Book.sharedFileMaterial.mainTexture.name);
		// Two presses move the selection from the flashlight in slot 0 to the batteries in slot 2.
		Do("press RightArrow", "seconds 0.3", "press RightArrow", "seconds 0.3");
		Assert.Equal("Battery", name.text);
		Assert.Equal("For the flashlight.", Book.itemDescription.text);
		// Some TextMesh in the book shows the battery count of 2.
		Assert.Contains(Book.GetComponentsInChildren<TextMesh>(), t => t.text == "2");
		// Rows wrap over 12 slots at 6 per row. Up from 2 gives 2 − 6 + 12 = 8, and down from 8
		// gives 8 + 6 − 12 = 2.
		Do("press UpArrow", "seconds 0.3");
		Assert.Equal(8, Book.selectedItem);
		Do("press DownArrow", "seconds 0.3");
		Assert.Equal(2, Book.selectedItem);
		// Left from 2 gives 1, then 0, then wraps to 11, an empty slot with no name.
		Do("press LeftArrow", "seconds 0.3", "press LeftArrow", "seconds 0.3", "press LeftArrow", "seconds 0.3");
		Assert.Equal(11, Book.selectedItem);
		Assert.Equal("", name.text);
		// There are two files. The second Comma stays at 0, and later the second Period stays at
		// 1, so file selection clamps instead of wrapping.
		Do("press Comma", "press Comma");
		Assert.Equal(0, Book.selectedFile);
		Assert.Equal("page_01", Book.sharedFileMaterial.mainTexture.name);
		Do("press Period", "press Period");
		Assert.Equal(1, Book.selectedFile);
	}

	[Fact]
	public void FileBookShowsTheTerminalCodeForDollar () {
		Begin();
		Do("send event_note callMe note", "seconds 0.5", "press Tab", "press RightArrow");
		Assert.Equal("Four digits scribbled in a hurry: " + HM_codeTerminalMaster.instance.password, Book.itemDescription.text);
	}

	// Action on an item does nothing; on a weapon it closes the book and equips it halfway through changeItem.
	[Fact]
	public void FileBookEquipsAWeaponOnAction () {
		Begin();
		// E on the battery slot leaves the book open. One step left is the gun, where E closes the
		// book and sets currentItem to 2.
		Do("send event_inventory callMe inventory", "seconds 1", "press Tab", "press RightArrow", "seconds 0.3", "press RightArrow", "seconds 0.3", "press E");
		Assert.True(Book.opened);
		Do("press LeftArrow", "seconds 0.3", "press E");
		Assert.False(Book.opened);
		Assert.Equal(2, Pm.currentItem);
		Do("seconds 0.6");
		// After 0.6 s the gun pawn has replaced the flashlight pawn.
		Assert.True(Play.Find("gunPawn").activeSelf);
		Assert.False(Play.Find("flashlightPawn").activeSelf);
		Assert.Equal("_gun", HM_pawnInterpolate.instance.animationType);
	}

	// The 3 s clip's event at half time shows the dialog; the list's next action ends the cinematic.
	[Fact]
	public void CinematicPlaysItsClipAndEvents () {
		Begin();
		Camera cam = Play.Get<Camera>("Camera");
		Do("send event_cinematic callMe cine", "seconds 0.3");
		Assert.True(Pm.cinematicMode);
		Assert.False(cam.enabled);
		Assert.True(Play.Find("cinematicCamera").activeSelf);
		// At 1.2 s there is no dialog yet. At 2.0 s, past the clip's 1.5 s event, it shows, and by
		// 3.5 s the cinematic has ended.
		Do("seconds 0.9");
		Assert.Equal("", Dialog);
		Do("seconds 0.8");
		Assert.Equal("Did you see that?", Dialog);
		Do("seconds 1.5");
		Assert.False(Pm.cinematicMode);
		Assert.True(cam.enabled);
		Assert.False(Play.Find("cinematicCamera").activeSelf);
	}

	[Fact]
	public void PauseSkipsTheCinematic () {
		Begin();
		// Escape during a cinematic starts a fade and skips it instead of pausing. The clip's
		// dialog event then never fires.
		Do("send event_cinematic callMe cine", "seconds 0.5", "press Escape");
		Assert.True(HM_screenFader.instance.fading);
		Do("seconds 0.3");
		Assert.False(Pm.cinematicMode);
		Assert.False(Pm.isPaused);
		Assert.True(Play.Get<Camera>("Camera").enabled);
		Do("seconds 2");
		Assert.Equal("", Dialog);
	}

	[Fact]
	public void PausePlayerStopsWalkingUntilUnpause () {
		Begin();
		Transform player = Pm.transform;
		Do("send event_pausePlayer callMe pausePlayer", "seconds 0.3", "hold W", "seconds 1");
		Assert.True(Pm.cinematicMode);
		// With W held, z stays at 0 to two decimals while the player is paused. After the list
		// ends, the held W moves the player forward.
		Assert.Equal(0f, player.position.z, 2);
		Do("seconds 2");
		Assert.False(Pm.cinematicMode);
		Assert.True(player.position.z > 0.5f);
	}

	// Fade to black over 1 s, then the dialog, then back to clear.
	[Fact]
	public void ScreenFadeWaitsForTheFade () {
		Begin();
		// At 0.7 s the fade is still running. At 1.3 s it is mostly black and the dialog shows. At
		// 2.5 s the colour is fully clear again.
		Do("send event_fade callMe fade", "seconds 0.7");
		Assert.True(HM_screenFader.instance.fading);
		Assert.Equal("", Dialog);
		Do("seconds 0.6");
		Assert.True(HM_screenFader.instance.currentColor.a > 0.8f);
		Assert.Equal("Darkness.", Dialog);
		Do("seconds 1.2");
		Assert.Equal(new Color(0f, 0f, 0f, 0f), HM_screenFader.instance.currentColor);
	}

	[Fact]
	public void ManualDoorOpensAndClosesWithActionWhenAimed () {
		Begin();
		AtDoor("door_manual", 10f);
		// Inside the trigger but aimed at the lamp, E does not touch the door.
		Do("aim lamp_1", "frames 3", "press E", "seconds 1.1");
		Assert.False(Opened("door_manual"));
		Do("aim door_manual_f", "frames 3");
		Assert.True(Play.Get<HighlightableObject>("door_manual").constantlyOn);
		Do("press E");
		Assert.True(Play.Get<Animation>("door_manual_wing").IsPlaying("door_manual_open"));
		Do("seconds 1.1");
		Assert.True(Opened("door_manual"));
		Do("press E", "seconds 1.1");
		Assert.False(Opened("door_manual"));
	}

	// Locked without the gate key (item 5) or the terminal's right code (switch 5 = 1); the key picked up is used up at the door (switch 21 = 2); then it opens.
	[Theory]
	[InlineData("door_item", 20f)]
	[InlineData("door_switch", 30f)]
	public void LockedDoorOpensWithItsItemOrSwitch (string door, float x) {
		Begin();
		AtDoor(door, x);
		Do("press E", "seconds 1.1");
		Assert.Equal("Locked...", Dialog);
		Assert.False(Opened(door));
		bool item = door == "door_item";
		// The key pickup sets switch 21 to 1. The switch door instead needs the code read from the
		// display, which sets switch 5 to 1.
		if (item)
			Do("move PLAYER -25 0.9 19", "aim pickup_key", "frames 3", "press E", "seconds 1.2");
		else
			EnterCode(Play.Get<TextMesh>("codeDisplay").text);
		Assert.Equal(1, Sw(item ? 21 : 5));
		AtDoor(door, x);
		if (item)
			Assert.True(!Pm.availableAdventureItems.ContainsKey(5) && Sw(21) == 2);
		Do("press E", "seconds 1.1");
		Assert.True(Opened(door));
	}

	// door_auto is Automatic_full; event_doors makes door_manual Automatic_open (ChangeDoorsPropereties).
	[Theory]
	[InlineData("door_auto", 40f, "", true, true)]
	[InlineData("door_manual", 10f, "send event_doors callMe doors", true, false)]
	[InlineData("door_manual", 10f, "set door_manual HM_doorsMaster _doorType Automatic_close", false, true)]
	public void AutomaticDoorsOpenOrCloseByThemselves (string door, float x, string setup, bool opens, bool closes) {
		Begin();
		// door_auto has an empty setup string. Each row lists whether the door opens and closes by
		// itself.
		Do(setup, "seconds 0.3");
		AtDoor(door, x);
		Do("seconds 1.2");
		Assert.Equal(opens, Opened(door));
		// A door that does not open by itself is opened with E, so both branches reach an open
		// door before the close check.
		if (!opens)
			Do("press E", "seconds 1.1");
		Assert.True(Opened(door));
		// After 3.3 s an auto-closing door has shut. Otherwise E closes it.
		Do("seconds 3.3");
		Assert.Equal(!closes, Opened(door));
		if (!closes) {
			Do("press E", "seconds 1.1");
			Assert.False(Opened(door));
		}
	}

	// Digits typed on aimed buttons show padded; four of them send "true" or "false" to the terminal's lists and clear.
	[Theory]
	[InlineData(true, "Access granted.")]
	[InlineData(false, "Wrong code.")]
	public void CodeTerminalChecksTheTypedCode (bool right, string text) {
		Begin();
		HM_codeTerminalMaster terminal = HM_codeTerminalMaster.instance;
		string code = Play.Get<TextMesh>("codeDisplay").text;
		Assert.Equal(terminal.password, code);
		Assert.Matches("^[0-9]{4}$", code);
		if (!right)
			code = (code[0] == '9' ? "0" : "9") + code.Substring(1);
		// The button is aimed from the terminal spot, but the player steps back to z 5 before
		// pressing, so nothing is entered.
		Do("move PLAYER -10 0.9 9", "aim 5", "frames 1", "move PLAYER -10 0.9 5", "frames 2", "press E");
		Assert.Equal("", terminal.enteredCode);
		Do("move PLAYER -10 0.9 9");
		foreach (char digit in code) {
			Do("aim " + digit, "frames 1", "press E");
			if (terminal.enteredCode.Length == 1)
				Assert.Equal(digit + "000", terminal.txt.text);
		}
		Do("seconds 0.4");
		Assert.Equal("0000", terminal.txt.text);
		Assert.Equal(text, Dialog);
		Assert.Equal(right ? 1 : 0, Sw(5));
	}

	// Within 2 m the camera turns to the desk while the hands can use; looking away it turns freely.
	[Fact]
	public void UsableItemWithinTwoMetresLetsTheHandsUse () {
		Begin();
		// At z −31.6 the player is within 2 m of the desk. The camera gets the desk's
		// lookTransform as its alternate position.
		Do("move PLAYER 0 0.9 -31.6", "aim desk", "frames 3");
		Assert.True(HM_pawnInterpolate.instance.canUse);
		Assert.Equal("lookTransform", HM_MouseLook.instance.alternateCamPos.name);
		Transform cam = Camera.main.transform;
		Vector3 toDesk = Play.Find("desk").transform.position - cam.position;
		// Looking away with the mouse clears canUse, and the camera turns freely to more than 90°
		// from the desk.
		Do("aim crate_a", "axis Mouse_X 1", "frames 30", "axis Mouse_X 0");
		Assert.False(HM_pawnInterpolate.instance.canUse);
		Assert.True(Vector3.Angle(cam.forward, toDesk) > 90f);
		Do("aim desk", "seconds 1");
		Assert.True(HM_pawnInterpolate.instance.canUse);
		// Aiming back for 1 s lets the camera turn to within 5° of the look transform.
		Assert.True(Vector3.Angle(cam.forward, HM_MouseLook.instance.alternateCamPos.position - cam.position) < 5f);
		// At z −33 the player is beyond 2 m, so canUse is cleared and the alternate camera
		// position is removed.
		Do("move PLAYER 0 0.9 -33", "aim desk", "frames 3");
		Assert.False(HM_pawnInterpolate.instance.canUse);
		Assert.Null(HM_MouseLook.instance.alternateCamPos);
	}
}
