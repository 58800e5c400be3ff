/*
 * Moves a NavMesh agent in a random cycle of standing, walking and running, and blends its idle,
 * walk and run animations to match. The randomWalk coroutine picks a state and destination every
 * 15 seconds and stores it in _state. Update reads _state each frame and moves the walk and run
 * weights toward it, then clamps all weights to 0..1.
 */
using UnityEngine;
using System.Collections;

public class AgentRandomWalk : MonoBehaviour {
	public UnityEngine.NavMeshAgent nma;
	private Animation myAnim;
	public float walkRadius = 10.0f;
	public randomWalkStates _state = randomWalkStates.Walk;
	public float runSpeed = 8.0f;
	public float walkSpeed = 4.0f;	


	void Start () {
		StartCoroutine(randomWalk());
		myAnim = gameObject.GetComponent<Animation>();
		// A higher layer takes blend weight before lower ones, so run overrides walk and walk
		// overrides idle whenever their weights are above zero.
		myAnim["idle"].layer = 0;
		myAnim["walk"].layer = 1;
		myAnim["run"].layer = 2;
		
		foreach(AnimationState state in myAnim)
		{
			state.enabled = true;
			state.weight = 1;
		}
		
		if (!myAnim.isPlaying)
		{
			myAnim.Play();
		}
		
		
	}
	
	void Update ()
	{
		if(_state == randomWalkStates.Idle)
		{
			// Weights change by one per second of game time, so a full fade from 0 to 1 takes
			// about one second (at 60 fps, about 0.0167 per frame).
			myAnim["walk"].weight -= 1 *Time.deltaTime;
			myAnim["run"].weight -= 1 *Time.deltaTime;
		}
		else if(_state == randomWalkStates.Walk)
		{
			myAnim["walk"].weight += 1 *Time.deltaTime;
			myAnim["run"].weight -= 1 *Time.deltaTime;
		}
		else if(_state == randomWalkStates.Run)
		{
			myAnim["run"].weight += 1 *Time.deltaTime;
			myAnim["walk"].weight -= 1 *Time.deltaTime;

		}
		
		clampWeights();
	}
	
	void clampWeights ()
	{
		foreach(AnimationState state in myAnim)
		{
			if (state.weight < 0.0f)
			{
				state.weight = 0.0f;
			}
			
			if (state.weight > 1.0f)
			{
				state.weight = 1.0f;
			}
		}
	}
	
	
	IEnumerator randomWalk () {
		while(true){
			// The upper bound is exclusive, so the result is 0, 1 or 2, each with a one-in-three
			// chance.
			int rnd = UnityEngine.Random.Range(0, 3);
			if(rnd == 0){
				_state = randomWalkStates.Idle;
				nma.Stop();
			}
			if(rnd == 1)
			{
				nma.speed = walkSpeed;
				_state = randomWalkStates.Walk;
			}
			if(rnd == 2)
			{
				nma.speed = runSpeed;
				_state = randomWalkStates.Run;
			}
			
			if(_state != randomWalkStates.Idle)
			{
				// Picks a random point within walkRadius of the agent. SamplePosition then looks
				// for the nearest NavMesh point within walkRadius, using area mask 1.
				Vector3 randomDirection = Random.insideUnitSphere * walkRadius;
				randomDirection += transform.position;
				UnityEngine.NavMeshHit hit;
				UnityEngine.NavMesh.SamplePosition(randomDirection, out hit, walkRadius, 1); Vector3 finalPosition = hit.position;
				nma.destination = finalPosition;

			}
			yield return new WaitForSeconds (15);
		}
	
	}
}
