/*
 * Sources an input axis can read from: keys, mouse, controller sticks, pad and triggers, virtual
 * joystick, gyroscope and scroll.
 */
#region enums

public enum axisType{
	_None,
	_Key,
	_MouseX,
	_MouseY,
	_ControllerLeftJoystickX,
	_ControllerLeftJoystickY,
	_ControllerRightJoystickX,
	_ControllerRightJoystickY,
	_ControllerDPadX,
	_ControllerDPadY,
	_ControllerTriggers,
	_VirtualJoystickX,
	_VirtualJoystickY,
	_GyroscopeX,
	_GyroscopeY,
	_GyroscopeZ,
	_ControllerTrigger_Left,
	_ControllerTrigger_Right,
	_mouseScroll
}
#endregion
