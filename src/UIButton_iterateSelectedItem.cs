/*
 * On click, moves the centered carousel item one step forward or back, wrapping at both ends, then
 * recenters.
 */
using UnityEngine;

public class UIButton_iterateSelectedItem : MonoBehaviour {
	public UICenterOnChild center;
	public bool isPlus = true;

	void OnClick () {
		// Stays 0 if no item matches the centered name.
		int _ind = 0;
		foreach (GameObject go in center.items) {
			if (go.name == center.centeredObjectName) {
				_ind = center.items.IndexOf(go);
				break;
			}
		}

		int newid = _ind;
		if (isPlus) {
			newid++;
		}
		else {
			newid--;
		}
		if (newid > center.items.Count - 1) {
			newid = 0;
		}
		if (newid < 0) {
			newid = center.items.Count-1;
		}

		center.mCenteredObject = center.items[newid];
		center.Recenter ();
	}
}
