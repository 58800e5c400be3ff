/// <summary>
/// Door kinds: three automatic variants and one manual one.
/// </summary>
public enum doorType{
	Automatic_full,
	Automatic_open,
	Automatic_close,
	Manual_full
}
