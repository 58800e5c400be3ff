/// <summary>
/// Difficulty levels from Easy to Paranormal, numbered 0 to 3 in order.
/// </summary>
public enum difficulty {
	Easy,
	Normal,
	Hard,
	Paranormal
} 
