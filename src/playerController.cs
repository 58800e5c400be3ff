using UnityEngine;

public class playerController : MonoBehaviour {
	public static playerController instance;
	// Use this for initialization
	void Start () {
		// Set in Start, so other scripts reading instance in Awake see null.
		instance = this;
	}
}
