/// <summary>
/// Two categories of audio source: music and sound effects.
/// </summary>
public enum audioSourceType{
	Music,
	SFX
}
