/*
 * While InputManager reports a nonzero value for key, draws hoverTexture over this GUITexture, 15
 * px larger on each side.
 */
using UnityEngine;

public class fI_TouchButton : MonoBehaviour {
	
	[HideInInspector]
	public string key;
	[HideInInspector]
	public Texture2D normalTexture;
	[HideInInspector]
	public Texture2D hoverTexture;
	
	GUITexture _texture;
	
	Rect basicPixelInset;
	
	Rect enlargedPixelInset;
	
	void Start () {
		_texture = gameObject.GetComponent<GUITexture>();
		basicPixelInset = _texture.pixelInset;
		
		// extend pixelInset by 30 px in both directions.
		// format is rect(x, y, width, height);
		enlargedPixelInset = basicPixelInset;
		enlargedPixelInset.width += 30;
		enlargedPixelInset.height += 30;
		enlargedPixelInset.x -= 15;
		enlargedPixelInset.y -= 15;
		
		// pixelInset counts y from the bottom, but GUI rects count from the top, so y is flipped:
		// Screen.height 600, y 85 and rect height 130 give 600-85-130 = 385.
		enlargedPixelInset.y = Screen.height - enlargedPixelInset.y - enlargedPixelInset.height;
	}
	
	void OnGUI () {
		if (InputManager.instance.GetInputValue(key) != 0){
			GUI.DrawTexture(enlargedPixelInset, hoverTexture);
		} 
	}
}
