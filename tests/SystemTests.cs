// Flashlight, stalker, fear, weather, ambient, episode end, hands, health, decals, agents, quality, console, item data, played through the host.
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class SystemTests {

	static HM_playerManager Pm { get { return HM_playerManager.instance; } }
	static HM_slendyAI Ai { get { return HM_slendyAI.instance; } }
	static HM_pawnInterpolate Hands { get { return HM_pawnInterpolate.instance; } }

	// Starts the level's event_NAME (its call key is its name) and lets its list run.
	static string Ev (string name) {
		return Play.Do("send event_" + name + " callMe " + name, "seconds 0.25");
	}

	static void Equip (int id) {
		Play.Do("set PLAYER HM_playerManager currentItem " + id, "send PLAYER setItem", "seconds 1");
	}

	static void Shoot (int n) {
		for (int i = 0; i < n; i++)
			Play.Do("press Mouse0", "seconds 0.35");
	}

	static Vector3 At (string name) {
		return Play.Find(name).transform.position;
	}

	static void Near (Vector3 want, Vector3 got) {
		Assert.True(Vector3.Distance(want, got) < 0.1f, want + " != " + got);
	}

	static void Eq (float want, float got, float tol = 0.02f) {
		Assert.InRange(got, want - tol, want + tol);
	}

	static void Same (Color want, Color got) {
		Assert.True(Mathf.Abs(want.r - got.r) + Mathf.Abs(want.g - got.g) + Mathf.Abs(want.b - got.b) + Mathf.Abs(want.a - got.a) < 0.02f, want + " != " + got);
	}

	// Seeds Random so that its next Range(0, 100) lands in [lo, hi].
	static void Roll (float lo, float hi) {
		for (int s = 1; ; s++) {
			Random.seed = s;
			float r = Random.Range(0f, 100f);
			Random.seed = s;
			if (r >= lo && r <= hi)
				return;
		}
	}

	// The scroll steps the power, intensity follows power and battery, no drain in pause; low-battery hint only with a battery held; Reload.
	[Fact]
	public void FlashlightPowerBatteryAndReload () {
		Play.NewGame();
		Equip(3);
		HM_flashlight f = HM_flashlight.instance;
		Play.Do("axis MouseScroll -1", "frames 3", "axis MouseScroll 0");
		f.currentBatteryCapacity = 50;
		Play.Do("frames 1");
		Eq(0.7f, f.GetComponent<Light>().intensity);
		Play.Do("press Escape", "seconds 5");
		Assert.Equal(50, f.currentBatteryCapacity);
		Play.Do("press Escape");
		Assert.Contains("Can't reload! No batteries!", Play.Do("press R"));
		f.currentBatteryCapacity = 15;
		Play.RunUntil(() => f.currentBatteryCapacity == 14, 5f);
		float t = Time.time;
		Assert.NotEqual("to change batteries", HM_3DHUD.instance.hintText.text);
		Ev("inventory");
		Play.RunUntil(() => f.currentBatteryCapacity == 13, 5f);
		Eq(4f, Time.time - t, 0.03f);
		Assert.Equal("to change batteries", HM_3DHUD.instance.hintText.text);
		Play.Do("press R", "seconds 1.6");
		Assert.Equal(100, f.currentBatteryCapacity);
		Assert.Equal(1, Pm.availableAdventureItems[8].count);
	}

	// Normal's 4 s: the test above.
	[Theory]
	[InlineData("btn_easy", 5f)]
	[InlineData("btn_hard", 3f)]
	[InlineData("btn_paranormal", 1f)]
	public void BatteryDrainsEverySecondsByDifficulty (string button, float seconds) {
		Play.NewGame(button);
		Equip(3);
		HM_flashlight f = HM_flashlight.instance;
		int c = f.currentBatteryCapacity;
		Play.RunUntil(() => f.currentBatteryCapacity < c, 6f);
		float t = Time.time;
		Play.RunUntil(() => f.currentBatteryCapacity < c - 1, 6f);
		Eq(seconds, Time.time - t, 0.03f);
	}

	// Haunting by action; watched within 30 m, fear, noise and watch time rise and a long look brings it close; tricks every 7 s; unhaunt.
	[Fact]
	public void StalkerHauntsWatchesAndCloses () {
		Play.NewGame();
		HM_settings.instance._gameSettings.SFXVolume = 0.5f;
		Play.Do("move slendy 8 0 -28", "aim slendy");
		Assert.Contains("SLendy is tricking!", Ev("haunt"));
		Assert.True(Ai.isChasing && Ai.isTrickLotteryActive);
		Play.Do("frames 5");
		Assert.True(Pm.scared > 0f && Ai.howLongHeWatches > 0f && Ai.mainNoiseSource.volume > 0f);
		float d = Vector3.Distance(At("slendy"), At("PLAYER"));
		Assert.DoesNotContain("tricking", Play.Do("seconds 6.5"));
		Assert.True(Vector3.Distance(At("slendy"), At("PLAYER")) < d - 15f);
		Eq(0.5f, Ai.mainNoiseSource.volume);
		Assert.Contains("tricking", Play.Do("seconds 0.5"));
		Ev("unhaunt");
		Assert.False(Ai.isChasing || Ai.isTrickLotteryActive);
	}

	// The lottery's roll picks a trick that runs only above its anger: ahead 0.35, behind 0.2, rewind 0.65; else it hides (behind on Paranormal).
	[Theory]
	[InlineData("btn_paranormal", 0f, 10f, 0f, "ahead")]
	[InlineData("btn_normal", 0f, 10f, 0f, "stays")]
	[InlineData("btn_hard", 11f, 20f, 0f, "behind")]
	[InlineData("btn_normal", 11f, 20f, 0f, "stays")]
	[InlineData("btn_normal", 21f, 30f, 0.7f, "rewind")]
	[InlineData("btn_paranormal", 21f, 30f, 0f, "stays")]
	[InlineData("btn_normal", 31f, 100f, 0f, "hidden")]
	[InlineData("btn_paranormal", 31f, 100f, 0f, "behind")]
	public void TrickLotteryByAngerAndDifficulty (string button, float lo, float hi, float angry, string result) {
		Play.NewGame(button);
		if (angry > 0f)
			Ai.angry = angry;
		Play.Do("move PLAYER 2 0.9 2");
		Vector3 s = At("slendy");
		Play.Do("send event_haunt callMe haunt");
		Roll(lo, hi);
		Play.Do("frames 1");
		Near(result == "ahead" ? new Vector3(2f, 0f, 12f) : result == "behind" ? new Vector3(2f, 0f, -8f) : result == "hidden" ? new Vector3(-100f, -100f, -100f) : s, At("slendy"));
		Near(result == "rewind" ? new Vector3(0f, 0.9f, 0f) : new Vector3(2f, 0.9f, 2f), At("PLAYER"));
	}

	// externalTrick by action: "teleport" to its target, an unknown name logs; in view, hiding and going behind wait unless forced.
	[Fact]
	public void ExternalTricks () {
		Play.NewGame();
		Ev("trick");
		Near(At("trickPoint"), At("slendy"));
		Assert.Contains("Trick failed. Wrong key provided!", Ev("badTrick"));
		Play.Do("move slendy 8 0 -20", "aim slendy", "frames 1");
		Ai.externalTrick("hideSlendy", null);
		Ai.externalTrick("teleportBack", null);
		Near(new Vector3(8f, 0f, -20f), At("slendy"));
		Ai.externalTrick("hideSlendyForce", null);
		Near(new Vector3(-100f, -100f, -100f), At("slendy"));
	}

	// HM_movementRecorder records every recordingFrequency seconds; a rewind goes to the latest record or to an index.
	[Fact]
	public void RewindReturnsThePlayerToRecords () {
		Play.NewGame();
		Play.Get<HM_movementRecorder>("PLAYER").recordingFrequency = 1f;
		Play.Do("seconds 1", "move PLAYER 5 0.9 5", "seconds 1", "move PLAYER 9 0.9 9");
		Ai.rewindPlayer(-1);
		Near(new Vector3(5f, 0.9f, 5f), At("PLAYER"));
		Ai.rewindPlayer(0);
		Near(new Vector3(0f, 0.9f, 0f), At("PLAYER"));
		Assert.Equal("God, what was that?!", HM_3DHUD.instance.dialogText.text);
	}

	// The kill trigger ignores other bodies; the player walking into the haunting stalker: Game Over, the camera zooms on the head, then the main menu.
	[Fact]
	public void WalkingIntoTheStalkerEndsTheGame () {
		Play.NewGame("btn_easy");
		float fov = Camera.main.fov;
		Play.Do("move slendy 3 0 25", "frames 3");
		Assert.False(Pm.cinematicMode);
		Ev("haunt");
		Ev("trick");
		Play.Do("move PLAYER 12 0.9 -40", "aim slendy", "seconds 3");
		Assert.False(Pm.cinematicMode);
		Play.Do("hold W", "seconds 2", "release W");
		Assert.Equal("Game Over", HM_3DHUD.instance.dialogText.text);
		Assert.True(Pm.cinematicMode && Camera.main.fov < fov);
		Play.RunUntil(() => Application.loadedLevelName == "00_mainMenu", 4f);
	}

	// HM_fearToSlenderAgro: anger grows by fear each physics step.
	[Fact]
	public void FearRaisesAnger () {
		Play.NewGame();
		float a = Ai.angry;
		Play.Do("seconds 1");
		Assert.Equal(a, Ai.angry);
		Pm.scared = 100f;
		Play.Do("seconds 1");
		Eq(0.05f, Ai.angry - a, 0.002f);
	}

	// Vignette and blur pulse between calm and fear values, shake and heartbeat follow fear; the pause look when paused.
	[Fact]
	public void FearDrivesCameraEffects () {
		Play.NewGame();
		HM_ingameCamPostFXControl fx = HM_ingameCamPostFXControl.instance;
		float lo = 99f, hi = 0f, blur = 0f;
		for (int i = 0; i < 25; i++) {
			Pm.scared = 0.5f;
			Play.Do("frames 1");
			lo = Mathf.Min(lo, fx.vi.intensity);
			hi = Mathf.Max(hi, fx.vi.intensity);
			blur = Mathf.Max(blur, fx.vi.blur);
		}
		Eq(6.85f, lo, 0.1f);
		Eq(6.85f + 7.5f, hi, 0.1f);
		Eq(2.5f, blur, 0.05f);
		Eq(0.0025f, fx.shake.maxOffset, 0.0001f);
		Eq(1f, fx.heartBeatSFX.volume);
		Play.Do("press Escape", "frames 1");
		Assert.Equal(6f, fx.vi.intensity);
		Assert.Equal(5f, fx.vi.blur);
	}

	// The presets blend by weatherTime; lamps take the light colour, off and on; changeWeatherTarget restarts toward the storm.
	[Fact]
	public void WeatherBlendsPresetsAndPowersLamps () {
		Play.NewGame("btn_hard");
		HM_weatherMaster w = HM_weatherMaster.instance;
		weatherSettings a = w._weatherSettings[0], b = w._weatherSettings[1], c = w._weatherSettings[2];
		float t = w.weatherTime;
		Light sun = Play.Get<Light>("SUN"), lamp = Play.Get<Light>("lamp_0_light");
		Same(Color.Lerp(a.sunColor, b.sunColor, t), sun.color);
		Same(Color.Lerp(a.fogColor, b.fogColor, t), RenderSettings.fogColor);
		Same(Color.Lerp(a.ambientColor, b.ambientColor, t), RenderSettings.ambientLight);
		Same(Color.Lerp(a.globalRimColor, b.globalRimColor, t), Play.Get<MeshRenderer>("Ground").sharedMaterial.GetColor("_RimColor"));
		Eq(250f, Play.Get<ParticleSystem>("rain").emissionRate, 1f);
		Eq(t, b.ambientSFX.volume);
		Eq(1f - t, a.ambientSFX.volume);
		Same(Color.Lerp(a.dynamicLightsColor, b.dynamicLightsColor, t), lamp.color);
		Ev("lightsOff");
		Same(new Color(0f, 0f, 0f, 0f), lamp.color);
		Same(Color.black, Play.Get<MeshRenderer>("lamp_0").materials[0].GetColor("_Emission"));
		Ev("lightsOn");
		Same(Color.Lerp(a.dynamicLightsColor, b.dynamicLightsColor, t), lamp.color);
		Play.Find("lamp_0").SetActive(false);
		Play.Find("lamp_0").SetActive(true);
		Ev("weather");
		Play.Do("seconds 1");
		t = w.weatherTime;
		Same(Color.Lerp(b.dynamicLightsColor, c.dynamicLightsColor, t), lamp.color);
		Eq(0.2f, t, 0.05f);
		Eq(Mathf.Lerp(b.sunDensity, c.sunDensity, t), sun.intensity);
		Eq(t, c.ambientSFX.volume);
		Eq(1f - t, b.ambientSFX.volume);
	}

	// weatherTime's start and its step every 0.05 s (a frame is 0.02 s: a step each third frame) by difficulty.
	[Theory]
	[InlineData("btn_easy", 0f, 0.00001f)]
	[InlineData("btn_normal", 0.25f, 0.00005f)]
	[InlineData("btn_hard", 0.5f, 0.0001f)]
	[InlineData("btn_paranormal", 1f, 0f)]
	public void WeatherTimeStartsAndRunsByDifficulty (string button, float start, float step) {
		Play.NewGame(button);
		float t = HM_weatherMaster.instance.weatherTime;
		Assert.InRange(t, start, start + 20f * step);
		Play.Do("seconds 0.6");
		Eq(10f * step, HM_weatherMaster.instance.weatherTime - t, step + 1e-6f);
	}

	// Thunder: each second a roll under the blended frequency flashes the sun white and plays a thunder clip.
	[Theory]
	[InlineData(0f, false)]
	[InlineData(100f, true)]
	public void ThunderFollowsItsFrequency (float frequency, bool thunder) {
		Play.NewGame();
		foreach (weatherSettings s in HM_weatherMaster.instance._weatherSettings)
			s.thunderFrequency = frequency;
		Light sun = Play.Get<Light>("SUN");
		bool flash = false;
		for (int i = 0; i < 75; i++) {
			Play.Do("frames 1");
			flash |= sun.color == Color.white && sun.intensity == 2f;
		}
		Assert.Equal(thunder, flash);
		Assert.Equal(thunder, soundPlayer.instance.channels.Exists(ch => ch.clip.name == "thunder"));
	}

	// Every layer plays from the start, expandAmbient raises the next to the SFX volume (a fourth has none); TMP_realitimeVolumeAdjust.
	[Fact]
	public void AmbientLayersAndVolumeAdjust () {
		Play.NewGame();
		HM_settings.instance._gameSettings.SFXVolume = 0.5f;
		HM_multiAmbientPlayer amb = HM_multiAmbientPlayer.instance;
		Assert.All(amb.ambientSources, s => Assert.True(s.isPlaying && s.volume == 0f));
		Ev("ambient");
		Ev("ambient");
		Assert.Equal(new float[] { 0.5f, 0.5f, 0f }, amb.ambientSources.Select(s => s.volume).ToArray());
		HM_settings.instance._gameSettings.MusicVolume = 0.25f;
		GameObject once = new GameObject("once");
		once.AddComponent<AudioSource>().volume = 0.6f;
		once.AddComponent<TMP_realitimeVolumeAdjust>().oneTimeAdjust = true;
		Play.Do("frames 2");
		Eq(0.2f, Play.Get<AudioSource>("radioMusic").volume, 0.001f);
		Eq(0.3f, once.audio.volume, 0.001f);
		HM_settings.instance._gameSettings.SFXVolume = 1f;
		Play.Do("frames 1");
		Eq(0.3f, once.audio.volume, 0.001f);
		Assert.Null(once.GetComponent<TMP_realitimeVolumeAdjust>());
	}

	// UnlockAchivement; FinishEpisode (Normal at 0:30: achievements 2, 6 and 5) pauses, fades to white and opens panel 4; killPlayer.
	[Fact]
	public void EpisodeEndAchievementsAndKill () {
		Play.NewGame();
		Assert.Contains("Achievement unlocked: 7", Ev("achievement"));
		HM_timeCounter.instance.minutes = 30;
		string o = Ev("finish");
		Assert.Contains("Episode finished!", o);
		Assert.Equal("2 6 5", Achievements(o));
		Play.Do("seconds 1");
		Assert.True(Pm.isPaused);
		Assert.Equal(Color.white, HM_screenFader.instance.currentColor);
		Assert.Equal(1f, Play.Get<UIPanel>("episodeFinished").alpha);
		Assert.Equal(0f, Play.Get<UIPanel>("pause").alpha);
		Assert.Equal(Play.Find("toMainMenu"), UICamera.selectedObject);
		Pm.isPaused = false;
		Ev("kill");
		Assert.Equal("Game Over", HM_3DHUD.instance.dialogText.text);
		Assert.True(Pm.cinematicMode);
	}

	static string Achievements (string log) {
		return string.Join(" ", Regex.Matches(log, @"Achievement unlocked: (\d+)").Select(m => m.Groups[1].Value));
	}

	// FinishEpisode's achievements: the difficulty's, 6 within 30 minutes, 5 within 2 hours (Normal at 0:30: the test above).
	[Theory]
	[InlineData("btn_easy", 0, 31, "1 5")]
	[InlineData("btn_normal", 0, 31, "2 5")]
	[InlineData("btn_hard", 1, 59, "3 5")]
	[InlineData("btn_paranormal", 2, 0, "4")]
	public void FinishAchievementsByDifficultyAndTime (string button, int hours, int minutes, string ids) {
		Play.NewGame(button);
		HM_timeCounter.instance.hours = hours;
		HM_timeCounter.instance.minutes = minutes;
		Assert.Equal(ids, Achievements(Ev("finish")));
	}

	// Walking blends the run clip by speed (more when sprinting); the ground's footstep at the middle and end of each cycle, none standing.
	[Fact]
	public void HandsBlendWalkingAndStep () {
		Play.NewGame();
		AudioClip step = Build.Sound("step", 30f);
		HM_materialManager.instance.materials[Play.Get<HM_material>("Ground").materialID]._footstepSound = step;
		System.Func<int> steps = () => soundPlayer.instance.channels.Count(c => c.clip == step);
		AnimationState run = Hands.pawnAnimation["run_hands"];
		Play.Do("seconds 1");
		Assert.Equal(0, steps());
		Play.Do("hold W", "seconds 2");
		Eq(3f * 0.035f + 0.1f, run.weight);
		Eq(0.96f, run.speed);
		Assert.InRange(steps(), 3, 4);
		Play.Do("hold LeftShift", "seconds 1");
		Eq(6f * 0.2f + 0.1f, run.weight);
		Play.Do("release W", "release LeftShift");
	}

	// Hit, with the level's crowbar picked up and equipped in the file book, plays its clip and frees the hands at three quarters;
	// use plays the left-hand switch and ends canUse; setCanUse/setCantUse/setViewTransform.
	[Fact]
	public void HandsHitUseAndView () {
		Play.NewGame();
		Play.Do("move PLAYER -35 0.9 19", "aim pickup_crowbar", "frames 3", "press E", "seconds 1.2", "press Tab", "press RightArrow", "seconds 0.3", "press E", "seconds 1");
		Assert.Equal("_crowbar", Hands.animationType);
		Play.Do("send hands hit 1", "frames 1");
		Assert.True(Hands.isFiring && Hands.pawnAnimation.IsPlaying("hit2_crowbar"));
		Play.Do("seconds 0.5");
		Assert.False(Hands.isFiring);
		GameObject desk = Play.Find("desk");
		Hands.setCanUse(desk);
		Play.Do("seconds 1");
		Assert.Equal(desk.transform, HM_MouseLook.instance.alternateCamPos);
		Assert.True(Hands.pawnAnimation["FIXED_leftHandForward"].weight > 0.9f);
		Play.Do("send hands runUseRoutine", "frames 1");
		Assert.True(Hands.isUsing && Hands.pawnAnimation.IsPlaying("FIXED_leftHandSwitch"));
		Play.Do("seconds 1");
		Assert.False(Hands.isUsing || Hands.canUse);
		Hands.setCantUse();
		Hands.setViewTransform(null);
		Assert.Null(HM_MouseLook.instance.alternateCamPos);
		Play.Do("send hands setViewTransform desk");
		Assert.Equal(desk.transform, HM_MouseLook.instance.alternateCamPos);
	}

	// timeEvent "event0" holds the hands until Action is mashed to a full counter; an empty type only logs.
	[Fact]
	public void TimeEventNeedsMashing () {
		Play.NewGame();
		Assert.Contains("Cant execute time event called: ", Play.Do("send hands timeEvent \"\""));
		Assert.False(Hands.isUsing);
		Play.Do("send hands timeEvent event0", "seconds 3");
		Assert.True(Hands.isUsing);
		for (int i = 0; i < 12; i++)
			Play.Do("press E");
		Play.Do("seconds 0.6");
		Assert.False(Hands.isUsing);
	}

	// The gun fires while its clip lasts (a decal with the wall's texture), reloads a partial clip from what ammunition is left.
	[Fact]
	public void PistolFiresAndReloads () {
		Play.NewGame();
		Ev("inventory");
		Equip(2);
		HM_pistol gun = Play.Get<HM_pistol>("gunPawn");
		Play.Do("aim wall_wood");
		Shoot(1);
		Assert.Equal(7, gun.clip);
		Assert.Equal("decal_wood", Play.Find("wall_wood").transform.Find("decal_0").renderer.material.mainTexture.name);
		gun.clip = 0;
		Shoot(1);
		Assert.Null(Play.Find("decal_1"));
		gun.ammunition = 3;
		Play.Do("press R", "seconds 1.6");
		Assert.Equal(3, gun.clip);
		Assert.Equal(0, gun.ammunition);
		Play.Do("press R", "frames 1");
		Assert.False(Hands.isReloading);
	}

	// Shots at the barrel: at half health the wounded renderer shows; at zero its remains appear in its place and it hides.
	[Fact]
	public void GunWoundsAndDestroysTheBarrel () {
		Play.NewGame();
		Ev("inventory");
		Equip(2);
		Play.Do("aim barrel");
		Shoot(1);
		Assert.True(Play.Get<MeshRenderer>("barrel").enabled);
		Shoot(1);
		Assert.False(Play.Get<MeshRenderer>("barrel").enabled);
		Assert.True(Play.Get<MeshRenderer>("barrel_wounded").enabled);
		Shoot(2);
		Assert.False(Play.Find("barrel").activeSelf);
		Near(new Vector3(3f, 0.5f, 25f), At("barrel_remains(Clone)"));
	}

	// HM_AI_generic chases a player it sees within 20 m, not one farther off.
	[Fact]
	public void GhoulChasesAPlayerInSight () {
		Play.NewGame();
		Vector3 g = At("ghoul");
		Play.Do("seconds 1");
		Near(g, At("ghoul"));
		Play.Do("move PLAYER 8 0.9 -8", "seconds 1");
		Assert.True(Play.Get<HM_AI_generic>("ghoul").seePlayer);
		Eq(Vector3.Distance(g, At("PLAYER")) - 2f, Vector3.Distance(At("ghoul"), At("PLAYER")), 0.1f);
	}

	// A ghoul shot from beyond its 20 m sight comes for the player all the same.
	[Fact]
	public void GhoulChasesOneThatHurtsIt () {
		Play.NewGame();
		Ev("inventory");
		Equip(2);
		Vector3 g = At("ghoul");
		Play.Do("aim ghoul");
		Shoot(1);
		Play.Do("seconds 1");
		Assert.True(Vector3.Distance(At("ghoul"), At("PLAYER")) < Vector3.Distance(g, At("PLAYER")) - 1f);
	}

	// Decals take the material's texture, sound and particles up to maxDecals, then the oldest moves; no material, no texture.
	[Fact]
	public void DecalsSpawnThenRecycleTheOldest () {
		Play.NewGame();
		GameObject wall = Play.Find("wall_wood");
		for (int i = 0; i < 5; i++)
			HM_decalManager.instance.spawnDecal(new Vector3(i, 1f, 29.85f), Vector3.back, wall.GetComponent<HM_material>(), wall.transform);
		Assert.Equal(3, Engine.Objects().Count(g => g.name.StartsWith("decal_")));
		Near(new Vector3(3f, 1f, 29.83f), At("decal_0"));
		Near(new Vector3(4f, 1f, 29.83f), At("decal_1"));
		Near(new Vector3(2f, 1f, 29.83f), At("decal_2"));
		Assert.Equal("decal_wood", Play.Get<MeshRenderer>("decal_0").material.mainTexture.name);
		Assert.Equal(5, Engine.Objects().Count(g => g.name == "impact_wood(Clone)"));
		Assert.Contains(soundPlayer.instance.channels, c => c.clip.name == "hit_wood");
		HM_decalManager.instance.spawnDecal(Vector3.zero, Vector3.up, null, null);
		HM_decalManager.instance.spawnDecal(Vector3.zero, Vector3.up, null, null);
		Assert.Equal(HM_decalManager.instance.transform, Play.Find("decal_0").transform.parent);
		Assert.Null(Play.Get<MeshRenderer>("decal_0").material.mainTexture);
		Object.Destroy(wall);
		Play.Do("frames 1");
		HM_decalManager.instance.spawnDecal(Vector3.one, Vector3.up, null, null);
		Near(new Vector3(1f, 1.02f, 1f), At("decal_1"));
	}

	// AgentRandomWalk's roll: idle stands, walk and run head over the ground for a point within walkRadius at their speed; the clips blend toward the state.
	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	[InlineData(2)]
	public void WandererPicksAStateAndHeadsOut (int state) {
		Play.NewGame();
		AgentRandomWalk w = Play.Get<AgentRandomWalk>("wanderer");
		int s = 1;
		for (Random.seed = s; Random.Range(0, 3) != state; Random.seed = ++s) {}
		Random.seed = s;
		w.StopAllCoroutines();
		w.StartCoroutine("randomWalk");
		Vector3 from = w.transform.position;
		Assert.Equal((randomWalkStates)state, w._state);
		Play.Do("seconds 1");
		Eq(state == 1 ? 1f : 0f, w.animation["walk"].weight);
		Eq(state == 2 ? 1f : 0f, w.animation["run"].weight);
		float moved = Vector3.Distance(from, w.transform.position);
		Vector3 flat = w.nma.destination - from;
		flat.y = 0f;
		if (state == 0)
			Assert.Equal(0f, moved);
		else {
			Eq(Mathf.Min(w.nma.speed, flat.magnitude), moved, 0.1f);
			Assert.InRange(Vector3.Distance(from, w.nma.destination), 0f, w.walkRadius);
		}
	}

	// Terrain preset 0 at start (the console's foliage commands pick the others), the sun linked to the sun shafts, the highlight cube over its object.
	[Fact]
	public void QualityObjectsSetUp () {
		Play.NewGame();
		Terrain t = Play.Get<Terrain>("Terrain");
		Assert.Equal(200f, t.treeDistance);
		Assert.True(t.castShadows);
		Assert.Equal(Play.Find("SUN").transform, Play.Get<SunShafts>("Camera").sunTransform);
		Transform cube = Play.Find("highlightCrate").transform.Find("Cube");
		Near(At("highlightCrate"), cube.position);
		Assert.Equal(Vector3.one, cube.localScale);
		Assert.NotNull(cube.renderer.sharedMaterial);
		GameObject wide = GameObject.CreatePrimitive(PrimitiveType.Cube);
		wide.transform.localScale = new Vector3(2f, 1f, 1f);
		wide.AddComponent<HM_objectHighlight>();
		Play.Do("frames 1");
		Assert.Equal(Vector3.one, wide.transform.Find("Cube").localScale);
	}

	[Theory]
	[InlineData(0, WaterQuality.High)]
	[InlineData(1, WaterQuality.Medium)]
	[InlineData(2, WaterQuality.Low)]
	public void WaterQualityFollowsTheSetting (int setting, WaterQuality quality) {
		Play.NewGame(data: Play.Settings("{\"WaterQuality\": " + setting + "}"));
		Assert.Equal(quality, Play.Get<WaterBase>("water").waterQuality);
	}

	// Difficulty-only objects hide unless the difficulty is listed (on Hard after a load: the last test).
	[Fact]
	public void DifficultyOnlyObjects () {
		Play.NewGame("btn_easy");
		Assert.False(Play.Find("hardOnly").activeSelf);
		Assert.True(Play.Find("easyOnly").activeSelf);
	}

	// The level's console removes itself at Start; one added now runs each command on its object before its own Start; unknown ones warn.
	[Fact]
	public void ConsoleCommandsActOnTheirObjects () {
		Play.NewGame();
		Assert.Null(Play.Find("console"));
		GameObject go = new GameObject("myConsole");
		go.AddComponent<FPSGraphC>();
		go.AddComponent<Console>();
		System.Func<string, string> run = c => Play.Do("send myConsole exeCommand " + c);
		Behaviour[] fx = { Play.Get<BloomAndLensFlares>("pawnCamera"), Play.Get<AntialiasingAsPostEffect>("pawnCamera"), Play.Get<SSAOEffect>("Camera"),
			Play.Get<DepthOfField34>("Camera"), Play.Get<SunShafts>("Camera"), go.GetComponent<FPSGraphC>() };
		string[] names = { "bloom", "AA", "SSAO", "DOF", "volumetric", "fps" };
		for (int i = 0; i < fx.Length; i++) {
			run(names[i] + "Off");
			Assert.False(fx[i].enabled, names[i]);
			run(names[i] + "On");
			Assert.True(fx[i].enabled, names[i]);
		}
		Terrain t = Play.Get<Terrain>("Terrain");
		run("foliageOff");
		Assert.Equal(0f, t.treeDistance + t.detailObjectDistance);
		run("foliageOn");
		Assert.Equal(44f, t.detailObjectDistance);
		foreach (string q in new string[] { "Low 50", "Medium 100", "High 200" }) {
			run("foliage" + q.Split(' ')[0]);
			Assert.Equal(float.Parse(q.Split(' ')[1]), t.treeDistance);
			Assert.Equal(t.treeDistance / 2f, t.treeMaximumFullLODCount);
			Assert.Equal(q.StartsWith("High"), t.castShadows);
		}
		run("time_0.5");
		Assert.Equal(0.5f, HM_weatherMaster.instance.weatherTime);
		Assert.Contains("PRINTING AVAILABLE COMMANDS:", run("help"));
		Assert.Contains("dance : unknown command.", run("dance"));
		Play.Do("frames 1");
		Assert.Null(Play.Find("myConsole"));
	}

	// HM_DATA's tables by id; after the level loads, weapon pawns are found by name and hidden.
	[Fact]
	public void ItemDataTablesAndWeaponPawns () {
		Play.NewGame();
		HM_DATA d = HM_DATA.instance;
		Assert.Equal("Gun", d.runtimeWeaponItems[2].name);
		Assert.Equal("Battery", d.runtimeAdventureItems[8].name);
		Assert.Equal(3, d.runtimeFileItems.Count);
		Assert.Same(Play.Find("gunPawn"), d.runtimeWeaponItems[2].weaponPawn);
		Assert.Same(Play.Find("flashlightPawn"), d.runtimeWeaponItems[3].weaponPawn);
		Assert.False(Play.Find("gunPawn").activeSelf || Play.Find("flashlightPawn").activeSelf);
		Assert.Null(d.runtimeWeaponItems[1].weaponPawn);
	}
}
