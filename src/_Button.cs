/*
 * Button input enums: controller keys, mouse buttons, press timing and input device kind.
 */
#region enums

public enum controllerKey{
	LB,
	RB,
	Select,
	Start,
	X,
	Y,
	A,
	B,
	LS,
	RS
}

public enum mouseButtons{
	LMB,
	MMB,
	RMB
}

public enum buttonFrequency{
	_Frame,
	_OnDown,
	_OnUp
}

public enum buttonType{
	_None,
	_Keyboard,
	_Mouse,
	_Controller,
	_Touch
}
#endregion
