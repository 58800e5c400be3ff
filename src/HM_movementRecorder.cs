/*
 * Keeps a bounded list of past positions of this object. A position is recorded at Start, every
 * recordingFrequency seconds and whenever forcePositionRecord is called. The rewind methods move
 * the transform back to a stored entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class HM_movementRecorder : MonoBehaviour {
	
	#region positions
	List <Vector3> recordedPositions = new List <Vector3>();
	#endregion
	
	#region parameters
	public int maxRecordsCount = 50;
	
	/// <summary>
	/// Used as a period in seconds: 30 means one record every 30 seconds.
	/// </summary>
	public float recordingFrequency = 30f;
	
	private float time;
	#endregion
	
	// Use this for initialization
	void Start () {
		
		forcePositionRecord();
		
	}
	
	// Update is called once per frame
	void Update () {
		
		time += Time.deltaTime;
		
		if (time >= recordingFrequency) {
			
			recordedPositions.Add(transform.position);
			
			cleanUpOutdatedRecords();
			
			time = 0;
			
		}
		
	}
	
	public void forcePositionRecord () {
		
		recordedPositions.Add(transform.position);
		
		cleanUpOutdatedRecords();
		
	}
	
	public void rewindToLatest () {
		
		transform.position = recordedPositions[(recordedPositions.Count - 1)];
		
	}
	
	public void rewindTo (int _index) {
		
		transform.position = recordedPositions[_index];
		
	}
	
	public void cleanUpOutdatedRecords () {
		
		if (recordedPositions.Count > maxRecordsCount) {
			
			// Example with max 50: when the count reaches 51, iter is 1 and the loop runs for i =
			// 0 and 1, removing the two oldest entries and leaving 49.
			for (int iter = recordedPositions.Count - maxRecordsCount, i = 0; i <= iter; i++) {
				
				recordedPositions.RemoveAt(0);
				
			}
			
		}
		
	}
	
}
