/// <summary>
/// Input kinds: none, button or axis; _None is value 0.
/// </summary>
public enum inputType{
	_None,
	_Button,
	_Axis
}
