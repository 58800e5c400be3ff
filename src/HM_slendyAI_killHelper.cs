/*
 * Calls killPlayer on the linked AI when an object named PLAYER enters this trigger.
 */
using UnityEngine;

public class HM_slendyAI_killHelper : MonoBehaviour {

	public HM_slendyAI SAI;
	
	void OnTriggerEnter(Collider other){

		if(other.name == "PLAYER"){

			SAI.killPlayer();


		}

	}

}
