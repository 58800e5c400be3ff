using UnityEngine;
using System;

/// <summary>
/// One named binding that InputManager reads each frame into _value.
/// </summary>
[Serializable]
public class inputDefinition {
	public string _inputName;
	public inputType _inputType;
	public buttonType _buttonType;
	public axisType _axisType;
	public buttonFrequency _buttonFrequency;
	public controllerKey _controllerKey;
	public mouseButtons _mouseButton;
	public touchType _touchType;
	public virtualJoystickType _virtualJoystickType;

	public KeyCode primaryKeyCode = KeyCode.None;
	public KeyCode secondaryKeyCode = KeyCode.None;

	public float _value;
	// A key axis's ramp, before the dead zone and sensitivity
	public float _keyValue;
	public bool flippedAxis;
	public float deadZone;
	public float sensitivity = 1f;

	// Touch: touchRegion in screen fractions, touchRect in pixels
	public Rect touchRegion;
	public Rect touchRect;
	public bool contraintProportions;
	public int touchID = -1;
	public Texture2D touchTexture;
	public Texture2D touchTextureActive;

	// Virtual joystick
	public Texture2D joystickBGTexture;
	public Texture2D joystickKnobTexture_normal;
	public Texture2D joystickKnobTexture_active;
	public fI_VirtualJoystick virtualJoystickScript;

	// The input's icon, set by InputManager.RestartInputs
	public Texture2D _inputGUITexture;
}
