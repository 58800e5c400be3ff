/*
 * Counts time from Start in hours, minutes and seconds, adding one second after each scaled
 * one-second wait. At 60, seconds roll into minutes and minutes into hours.
 */
using UnityEngine;
using System.Collections;

public class HM_timeCounter : MonoBehaviour {

	public static HM_timeCounter instance;

	public int hours, minutes, seconds;

	// Use this for initialization
	void Start () {

		instance = this;
		
		StartCoroutine(count());

	}

	IEnumerator count(){

		while(true){

			yield return new WaitForSeconds(1f);
		
			seconds++;

			if(seconds == 60){
			
				seconds = 0;
				minutes++;

			}

			if(minutes == 60){
				
				minutes = 0;
				hours++;

			}


		}
	
	}
}
