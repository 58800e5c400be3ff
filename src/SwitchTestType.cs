/// <summary>
/// Comparison kinds for a switch test, including combined equal-or-greater and equal-or-less tests.
/// </summary>
public enum switchTestType{
	SwitchEqual,
	SwitchLess,
	SwitchGreater,
	SwitchEqualGrater,
	SwitchEqualLess
}
