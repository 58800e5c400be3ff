// Stands in for Unity's standard image effects: the camera effects with the fields the scripts set, no rendering.
using UnityEngine;

public class Vignetting : MonoBehaviour {
	public float intensity;
	public float blur;
}

public class Shake : MonoBehaviour {
	public float maxOffset;
}

public class ScreenOverlay : MonoBehaviour {}
public class BloomAndLensFlares : MonoBehaviour {}
public class AntialiasingAsPostEffect : MonoBehaviour {}
public class SSAOEffect : MonoBehaviour {}
public class DepthOfField34 : MonoBehaviour {}
public class FPSGraphC : MonoBehaviour {}

public class SunShafts : MonoBehaviour {
	public Transform sunTransform;
}
