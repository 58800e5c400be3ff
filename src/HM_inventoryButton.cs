using UnityEngine;

/// <summary>
/// A file book slot: type 0 is a weapon, 1 an adventure item; id -1 marks an empty slot.
/// </summary>
public class HM_inventoryButton : MonoBehaviour {

	public int type = 0;
	public int id = -1;
}
