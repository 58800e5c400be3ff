// Stands in for the HighlightingSystem package: HighlightableObject keeps its constant highlight state, no drawing.
using UnityEngine;

public class HighlightableObject : MonoBehaviour {
	public Color constantColor = Color.white;
	public bool constantlyOn;

	public void ConstantParams (Color color) {
		constantColor = color;
	}

	public void ConstantOn () {
		constantlyOn = true;
	}

	public void ConstantOff () {
		constantlyOn = false;
	}
}
