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
		
		// Scale comes from world bounds and is set before parenting, which keeps the world size.
		highlightCube.transform.localScale = transform.renderer.bounds.size;
		
		highlightCube.transform.parent = transform;
		
		highlightCube.transform.position = transform.renderer.bounds.center;
		
		highlightCube.renderer.material = Resources.Load("objectHighlightMaterial") as Material;
		
	}
	
	void OnDestroy () {
		
		Destroy(highlightCube);
		
	}
}
