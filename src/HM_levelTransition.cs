using UnityEngine;

public class HM_levelTransition : MonoBehaviour {
	
	/// <summary>
	/// Empty, so it draws no gizmos.
	/// </summary>
	void OnDrawGizmos () {
		
	}
	
}
