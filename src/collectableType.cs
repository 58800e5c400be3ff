/// <summary>
/// Kinds of collectable: weapon, adventure item or file.
/// </summary>
public enum collectableType {
	Weapon,
	AdventureItem,
	File
}
