using UnityEngine;

[RequireComponent(typeof(NavMeshAgent))]
public class HM_AI_generic : HM_healtObject 
{
	private Transform _playerTransform;
	private NavMeshAgent _agent;
	public bool seePlayer;
	public Transform _rotator;
	private int layerMask;
	
	public override void Start()
	{
		base.Start();
		
		_playerTransform = HM_playerManager.instance.gameObject.GetComponent<Transform>();
		_agent = gameObject.GetComponent<NavMeshAgent>();
		
		// Every layer except layer 10 blocks the line of sight.
		layerMask = 1 << 10;
		layerMask = ~layerMask;
	}
	
	public override void Update()
	{
		// During cinematics the enemy neither ticks its base update nor chases.
		if(HM_playerManager.instance.cinematicMode)
			return;
			
		base.Update();
		
		Debug.DrawLine(transform.position, _playerTransform.position, Color.red);
		
		// The player is seen only when nothing blocks the line and the distance is within 20
		// units.
		if(Physics.Linecast(transform.position, _playerTransform.position, layerMask)==false)
		{
			float distance = Vector3.Distance(transform.position, _playerTransform.position);
			if(distance <= 20)
			{
	    		seePlayer = true;
			}
			else
			{
				seePlayer = false;
			}
		}
		else
		{
			seePlayer = false;
		}
		
		if(seePlayer)
		{
			_agent.SetDestination(_playerTransform.position);
		}
	}
	
	public override void takeDamage(int dmg)
	{
		// Being hit makes the enemy chase even when the player is out of sight: Update works out
		// seePlayer again before it reads it, so the chase starts here.
		seePlayer = true;
		_agent.SetDestination(_playerTransform.position);
		base.takeDamage(dmg);
	}
	
	public override void restoreHealth(int dmg)
	{
		base.restoreHealth(dmg);
	}
	
	public override void kill()
	{
		// The agent is stopped before the base kill runs.
		_agent.Stop();
		
		base.kill();
	}
}
