using UnityEngine;

/// <summary>
/// Adds a cube matching this object's renderer bounds, drawn with the objectHighlightMaterial
/// resource.
/// </summary>
public class HM_objectHighlight : MonoBehaviour {
	
	private GameObject highlightCube;

	// Use this for initialization
	void Start () {
		
		highlightCube = GameObject.CreatePrimitive(PrimitiveType.Cube);
		
		highlightCube.transform.parent = transform;
		
		highlightCube.transform.position = transform.renderer.bounds.center;
		
		// Scale comes from world bounds while the cube is parented, so a scaled parent changes its
		// final size.
		highlightCube.transform.localScale = transform.renderer.bounds.size;
		
		highlightCube.renderer.material = Resources.Load("objectHighlightMaterial") as Material;
		
	}
	
	void OnDestroy () {
		
		Destroy(highlightCube);
		
	}
}
