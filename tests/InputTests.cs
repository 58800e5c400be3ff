// InputManager's buttons, axes, touch, virtual joystick and presets, HM_loadInputPreset, HM_displayIfInput and fI_TouchButton, played through the host.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class InputTests {

	static InputManager Im { get { return InputManager.instance; } }

	static float V (string name) {
		return Im.GetInputValue(name);
	}

	// This preset loaded in place of the PC one (once the game has started).
	static void With (params inputDefinition[] inputs) {
		Play.Do("frames 2");
		inputPreset p = new inputPreset();
		p.presetName = "test";
		p._savedInputs = new List<inputDefinition>(inputs);
		Im._presets.Add(p);
		Im.LoadDefaultPreset("test");
	}

	// What a direct call logs.
	static string Log (System.Action a) {
		TextWriter old = System.Console.Out;
		StringWriter w = new StringWriter();
		System.Console.SetOut(w);
		try {
			a();
		}
		finally {
			System.Console.SetOut(old);
		}
		return w.ToString();
	}

	// The PC preset's keys, mouse and axes in the level; InputType 1 loads the XBOX preset on the next frame (dead zone, flipped and trigger axes), 0 the PC one again.
	[Fact]
	public void PresetsFollowTheInputTypeSetting () {
		Play.NewGame();
		Assert.True(Play.Find("hint_pc").activeSelf);
		Assert.False(Play.Find("hint_xbox").activeSelf);
		Play.Do("press E");
		Assert.Equal(1f, V("Action"));
		Play.Do("press Mouse0");
		Assert.Equal(1f, V("Fire"));
		Play.Do("hold LeftShift", "hold W", "frames 10");
		Assert.Equal(1f, V("Sprint"));
		Assert.Equal(0.2f, V("moveY"), 3);
		Play.Do("release LeftShift", "release W", "axis MouseScroll 0.5", "frames 1");
		Assert.Equal(0f, V("Sprint"));
		Assert.Equal(0.5f, V("flashlightPower"));
		Play.Do("axis MouseScroll 0", "set HM_settings HM_settings _gameSettings.InputType 1", "frames 1");
		Play.Do("press E", "axis ControllerLS_Y 0.1", "axis ControllerDPad_Y -1", "axis ControllerTriggers 0.7", "frames 1");
		Assert.Equal(0f, V("Action"));
		Assert.Equal(0f, V("moveY"));
		Assert.Equal(-1f, V("up"));
		Assert.Equal(1f, V("down"));
		Assert.Equal(0.7f, V("Fire"));
		Play.Do("axis ControllerLS_Y 0.5", "axis ControllerTriggers -0.7", "press JoystickButton0");
		Assert.Equal(1f, V("Action"));
		Assert.Equal(0.5f, V("moveY"));
		Assert.Equal(0f, V("Fire"));
		Play.Do("set HM_settings HM_settings _gameSettings.InputType 0", "frames 1", "press E");
		Assert.Equal(1f, V("Action"));
	}

	// HM_displayIfInput shows the XBOX object for InputType 1 and neither for an unknown type.
	[Theory]
	[InlineData(1, true)]
	[InlineData(2, false)]
	public void InputHintsFollowTheInputType (int type, bool xbox) {
		Play.NewGame(data: Play.Settings("{\"InputType\": " + type + "}"));
		Assert.Equal(xbox, Play.Find("hint_xbox").activeSelf);
		Assert.False(Play.Find("hint_pc").activeSelf);
	}

	// Keyboard (either key), mouse and controller buttons: on down and on up for one frame, held while held.
	[Fact]
	public void ButtonsOnDownUpAndHeld () {
		List<inputDefinition> defs = new List<inputDefinition>();
		foreach (buttonType t in new buttonType[] { buttonType._Keyboard, buttonType._Mouse, buttonType._Controller })
			foreach (buttonFrequency f in new buttonFrequency[] { buttonFrequency._OnDown, buttonFrequency._OnUp, buttonFrequency._Frame }) {
				inputDefinition d = Scenes.Button(t + "" + f, t, f);
				d.primaryKeyCode = KeyCode.K;
				d._mouseButton = mouseButtons.RMB;
				d._controllerKey = controllerKey.B;
				defs.Add(d);
			}
		defs[0].secondaryKeyCode = KeyCode.L;
		Play.Start();
		With(defs.ToArray());
		System.Func<string> read = () => string.Join(" ", defs.Select(d => V(d._inputName)));
		Play.Do("hold K", "hold Mouse1", "hold JoystickButton1", "frames 1");
		Assert.Equal("1 0 1 1 0 1 1 0 1", read());
		Play.Do("frames 1");
		Assert.Equal("0 0 1 0 0 1 0 0 1", read());
		Play.Do("release K", "release Mouse1", "release JoystickButton1", "frames 1");
		Assert.Equal("0 1 0 0 1 0 0 1 0", read());
		Play.Do("frames 1");
		Assert.Equal("0 0 0 0 0 0 0 0 0", read());
		Play.Do("press L");
		Assert.Equal(1f, V(defs[0]._inputName));
	}

	// A key axis ramps 0.02 a frame toward the held key (the first wins) and falls back 60% a frame when released.
	[Fact]
	public void KeyAxesRampAndFallBack () {
		Play.Start();
		Play.Do("frames 2", "hold D", "frames 10");
		Assert.Equal(0.2f, V("moveX"), 3);
		Play.Do("hold A", "frames 60");
		Assert.Equal(1f, V("moveX"));
		Play.Do("release D", "frames 1");
		Assert.Equal(0.98f, V("moveX"), 3);
		Play.Do("release A", "frames 2");
		Assert.Equal(0.98f * 0.16f, V("moveX"), 3);
		Im.GetInputObject("moveX").deadZone = 0.05f;
		Im.GetInputObject("moveX").sensitivity = 0.5f;
		Play.Do("hold D", "frames 60");
		Assert.Equal(0.5f, V("moveX"), 3);
	}

	// Axes: values inside the dead zone are 0 and outside it unscaled; then times the sensitivity; flipped negates only the value read; the left trigger's half (the right one's: the presets test's Fire).
	[Theory]
	[InlineData(axisType._ControllerLeftJoystickX, "ControllerLS_X", 0.15f, 0.2f, 1f, false, 0f)]
	[InlineData(axisType._ControllerLeftJoystickX, "ControllerLS_X", -0.15f, 0.2f, 1f, false, 0f)]
	[InlineData(axisType._ControllerLeftJoystickX, "ControllerLS_X", -0.25f, 0.2f, 1f, false, -0.25f)]
	[InlineData(axisType._ControllerRightJoystickY, "ControllerRS_Y", 0.5f, 0f, 2f, false, 1f)]
	[InlineData(axisType._MouseX, "Mouse_X", 0.5f, 0f, 1f, true, -0.5f)]
	[InlineData(axisType._ControllerTrigger_Left, "ControllerTriggers", -0.6f, 0f, 1f, false, 0.6f)]
	[InlineData(axisType._ControllerTrigger_Left, "ControllerTriggers", 0.6f, 0f, 1f, false, 0f)]
	public void AxisDeadZoneSensitivityAndFlip (axisType type, string axis, float raw, float deadZone, float sensitivity, bool flipped, float value) {
		inputDefinition d = Scenes.Def("x", inputType._Axis);
		d._axisType = type;
		d.deadZone = deadZone;
		d.sensitivity = sensitivity;
		d.flippedAxis = flipped;
		Play.Start();
		With(d);
		Play.Do("axis " + axis + " " + raw, "frames 1");
		Assert.Equal(value, V("x"), 4);
		Assert.Equal(flipped ? -value : value, d._value, 4);
	}

	// A touch button over its screen region: on down when a finger begins in it; held while that finger stays down, even off the region; its fI_TouchButton. A virtual joystick: the touch's offset from its centre.
	[Fact]
	public void TouchButtonsAndVirtualJoystick () {
		Play.Start();
		inputDefinition down = Scenes.Button("tDown", buttonType._Touch, buttonFrequency._OnDown), held = Scenes.Button("tHeld", buttonType._Touch, buttonFrequency._Frame);
		foreach (inputDefinition d in new inputDefinition[] { down, held }) {
			d._touchType = touchType._Region;
			d.touchRegion = new Rect(0.5f, 0.5f, 0.2f, 0.2f);
			d.touchTexture = new Texture2D(4, 4);
		}
		inputDefinition joy = Scenes.Def("joyX", inputType._Axis);
		joy._axisType = axisType._VirtualJoystickX;
		joy._virtualJoystickType = virtualJoystickType._Joystick;
		joy._touchType = touchType._Region;
		joy.touchRegion = new Rect(0.25f, 0.5f, 0.2f, 0.2f);
		joy.virtualJoystickScript = new GameObject("joystick").AddComponent<fI_VirtualJoystick>();
		With(down, held, joy);
		Play.Do("frames 1");
		fI_TouchButton b = Play.Get<fI_TouchButton>("tDown_guiObject");
		Assert.Equal("tDown", b.key);
		Assert.Equal(new Rect(512f, 288f, 256f, 144f).ToString(), b.GetComponent<GUITexture>().pixelInset.ToString());
		Input.SetTouches(new Touch { fingerId = 0, position = new Vector2(700f, 300f), phase = TouchPhase.Began }, new Touch { fingerId = 1, position = new Vector2(100f, 100f), phase = TouchPhase.Began });
		Play.Do("frames 1");
		Assert.Equal(new float[] { 1f, 1f }, new float[] { V("tDown"), V("tHeld") });
		Play.Do("frames 1");
		Assert.Equal(new float[] { 0f, 1f }, new float[] { V("tDown"), V("tHeld") });
		Play.Do("touch 0 100 300 Moved", "frames 1");
		Assert.Equal(1f, V("tHeld"));
		Play.Do("touch none", "frames 1");
		Assert.Equal(0f, V("tHeld"));
		Play.Do("touch 1 384 360 Began", "frames 2");
		Assert.Equal(0.5f, V("joyX"), 3);
		Play.Do("touch 1 1000 360 Moved", "frames 2");
		Assert.Equal(1f, V("joyX"));
		Play.Do("touch none", "frames 2");
		Assert.Equal(0f, V("joyX"));
	}

	// The TOUCH preset: a touch on its button (bottom right) is Action; a drag up from the joystick's centre (bottom left) walks the player forward;
	// the tilt the host feeds (Input.acceleration) turns the view.
	[Fact]
	public void TouchPresetActsAndWalks () {
		Play.NewGame();
		Play.Do("send InputManager LoadDefaultPreset TOUCH", "frames 1", "touch 0 1088 216 Began", "frames 1");
		Assert.Equal(1f, V("Action"));
		Assert.NotNull(Play.Get<fI_TouchButton>("Action_guiObject"));
		Play.Do("touch 1 128 72 Began", "frames 1", "touch 1 128 180 Moved", "seconds 1");
		Assert.Equal(1f, V("moveY"), 2);
		Assert.True(HM_playerManager.instance.transform.position.z > 1f);
		Vector3 look = Camera.main.transform.eulerAngles;
		Play.Do("tilt 0.5 -0.5 0", "frames 10");
		Assert.Equal(new float[] { 0.5f, -0.5f }, new float[] { V("lookX"), V("lookY") });
		Assert.True(Vector3.Angle(Camera.main.transform.forward, Quaternion.Euler(look) * Vector3.forward) > 1f);
	}

	// An unknown default preset or a missing runtime one keeps the bindings and logs; a remap by UpdateRuntimeInput is live at once, and again once saved and loaded back through PlayerPrefs.
	[Fact]
	public void PresetsLoadSaveAndRemap () {
		Play.Start();
		Play.Do("frames 2");
		Assert.Contains("Can't load default preset: nope", Play.Do("send InputManager LoadDefaultPreset nope"));
		Assert.Contains("Can't load runtime preset: missing", Play.Do("send InputManager LoadRuntimePreset missing"));
		Play.Do("press E");
		Assert.Equal(1f, V("Action"));
		inputDefinition f = Scenes.Button("Action", buttonType._Keyboard, buttonFrequency._OnDown);
		f.primaryKeyCode = KeyCode.F;
		Assert.Contains("Can't overwrite inputDefinition: nope", Log(() => Im.UpdateRuntimeInput("nope", f)));
		Im.UpdateRuntimeInput("Action", f);
		Play.Do("press F");
		Assert.Equal(1f, V("Action"));
		Play.Do("send InputManager SaveRuntimePreset remap", "send InputManager LoadDefaultPreset XBOX", "send InputManager LoadRuntimePreset remap", "press F");
		Assert.Equal(1f, V("Action"));
		Play.Do("press E");
		Assert.Equal(0f, V("Action"));
		Play.Do("hold D", "frames 5");
		Assert.Equal(0.1f, V("moveX"), 3);
	}
}
