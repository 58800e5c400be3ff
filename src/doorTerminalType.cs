/// <summary>
/// Door terminal kinds: default, three switch comparisons, or item.
/// </summary>
public enum doorTerminalType{
	Default,
	SwitchEqual,
	SwitchLess,
	SwitchGreater,
	Item
}
