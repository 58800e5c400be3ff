using UnityEngine;

public class simpleDontDestroy : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// This keeps only the component, which Unity treats as keeping its whole GameObject when
		// scenes change.
		DontDestroyOnLoad(this);
	}
}
