// Stands in for Unity's standard water: WaterBase keeps its quality setting, no rendering.
using UnityEngine;

public enum WaterQuality { High, Medium, Low }

public class WaterBase : MonoBehaviour {
	public WaterQuality waterQuality = WaterQuality.High;
}
