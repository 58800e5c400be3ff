/*
 * Each physics step adds the player's scared value times 0.00001 to HM_slendyAI's angry value.
 */
using UnityEngine;

public class HM_fearToSlenderAgro : MonoBehaviour {

	void FixedUpdate () {
		HM_slendyAI.instance.angry += HM_playerManager.instance.scared * 0.00001f;


	}


}
