/// <summary>
/// Virtual joystick kinds: none, joystick or touch pad.
/// </summary>
public enum virtualJoystickType{
	_None,
	_Joystick,
	_TouchPad
}
