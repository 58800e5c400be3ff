/// <summary>
/// Two kinds of touch area: rect and region.
/// </summary>
public enum touchType{
	_Rect,
	_Region
}
