// Stands in for the HighlightingSystem package: HighlightableObject keeps its constant highlight state, no drawing.
using UnityEngine;

public class HighlightableObject : MonoBehaviour {
	public bool constantlyOn;

	// The highlight's colour only tints what is drawn, and nothing is drawn here.
	public void ConstantParams (Color color) {
	}

	public void ConstantOn () {
		constantlyOn = true;
	}

	public void ConstantOff () {
		constantlyOn = false;
	}
}
