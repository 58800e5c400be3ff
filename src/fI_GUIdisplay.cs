/*
 * Shows the icon that InputManager gives for inputKey as this object's material texture, at Start
 * or on each updateIcon call.
 */
using UnityEngine;

public class fI_GUIdisplay : MonoBehaviour {
	
	Renderer myRenderer;
	
	public string inputKey = string.Empty;
	
	public bool updateIconOnStart = true;
	
	void Start () {
		myRenderer = gameObject.GetComponent<Renderer>();
		if (updateIconOnStart){
			updateIcon();
		}
	}
	
	/// <summary>
	/// Uses the renderer cached in Start, so Start must run first.
	/// </summary>
	public void updateIcon(){
		Texture2D iconTexture = InputManager.instance.inputIcon(inputKey);
		if (iconTexture != null){
			myRenderer.material.mainTexture = iconTexture;
		} else {
			Debug.LogWarning("Something is wrong with input display icon. KEY: " + inputKey);
		}
	}
}
