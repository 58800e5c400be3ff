/*
 * A pursuing figure that always turns to face its target, which Start sets to the player, and
 * follows it with a NavMeshAgent while isChasing is set. Each frame it checks whether the camera
 * has a clear line to it and its renderer is on screen; watching raises the player's fear, the
 * noise volume and a watch timer that switches the agent to close pursuit. A coroutine lottery
 * runs while haunting and picks tricks gated by angry, which Start sets from the difficulty. Once
 * killPlayer is called, Update stops after turning to face the target, and LateUpdate aims and
 * zooms the player camera at the head.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HM_slendyAI : MonoBehaviour {

	public static HM_slendyAI instance;
	
	NavMeshAgent _nma;

	Animation pawnAnim;
	public Transform currTarget;

	/// <summary>
	/// seekDistance is where the agent stops short of the target. Update overwrites it with 2 or
	/// 80, so the configured value only lasts until the first frame that reaches that code. angry
	/// is clamped to 0..1 in Update, scales the tentacles and sets which lottery tricks can fire.
	/// </summary>
	public float seekDistance = 25, angry = 0.1f;
	public Transform[] tentacles;

	/// <summary>
	/// Grows by 5 per second of watching and drops to 0 on any frame without watching, so it
	/// reaches 1 after about 0.2 s of watching without a break.
	/// </summary>
	public float howLongHeWatches;

	public AudioClip teleportSFX, hideSFX, catchSFX;

	public bool isChasing;
	public bool isTricking;
	/// <summary>
	/// Set by the lottery coroutine and cleared by stopHaunting; OnGameLoaded reads it to restart
	/// the lottery.
	/// </summary>
	public bool isTrickLotteryActive;

	int layerMask;

	public Transform[] viewTestCasters;
	public Transform headTransform;

	/// <summary>
	/// Set by killPlayer. While true, Update does nothing but face the target, the lottery waits,
	/// and LateUpdate drives the camera.
	/// </summary>
	bool amIKillingPlayer = false;

	public Renderer rendererToTrack;
	public Renderer slenderPawnRenderer;

	public HM_movementRecorder playerMovementRecorder;

	public AudioSource mainNoiseSource;
	// The noise before the volume setting, which scales it once a frame
	float noiseVolume;
	

	void OnEnable() {
		
		HM_saveGameManager.instance.OnGameLoaded += OnGameLoaded;

	}

	void OnDisable() {
		
		HM_saveGameManager.instance.OnGameLoaded -= OnGameLoaded;

	}

	void Start () {

		instance = this;

		_nma = gameObject.GetComponent<NavMeshAgent>();

		currTarget = HM_playerManager.instance.transform;

		pawnAnim = transform.Find("Pawn").animation;

		// Each clip gets its own layer, then every state is played at weight 0 so all of them keep
		// running and can be blended by weight; only stand starts fully weighted.
		pawnAnim["stand"].layer = 0;
		pawnAnim["fly"].layer = 1;
		pawnAnim["crouch"].layer = 2;
		pawnAnim["kill"].layer = 3;

		foreach (AnimationState anim in pawnAnim){
			
			pawnAnim.Play(anim.name);
			

			anim.weight = 0;

		}

		pawnAnim["stand"].weight = 1;

		pawnAnim.Play("stand");

		// The inverted mask makes the Linecast in visibleTest hit every layer except those set in
		// the constant.
		layerMask = 68608;
		layerMask = ~layerMask;

		
		playerMovementRecorder = GameObject.Find("PLAYER").GetComponent<HM_movementRecorder>();

		mainNoiseSource.volume = 0f;

		// While a save is loading, the difficulty values below are skipped and angry keeps its
		// current value.
		if(HM_saveGameManager.instance.isLoading) return;

		// Easy keeps the configured angry value; Normal, Hard and Paranormal set 0.2, 0.3 and 0.5.
		if(HM_settings.instance._difficulty == difficulty.Easy){

			angry = angry;

		}

		if(HM_settings.instance._difficulty == difficulty.Normal){

			angry = 0.2f;

		}

		if(HM_settings.instance._difficulty == difficulty.Hard){

			angry = 0.3f;

		}

		if(HM_settings.instance._difficulty == difficulty.Paranormal){

			angry = 0.5f;

		}
	

	}
	

	void Update () {

		// constantly look at player
		transform.LookAt(currTarget.position, Vector3.up);

		if(amIKillingPlayer) return;

		// exit if cinematic mode is true
		if(HM_playerManager.instance.cinematicMode || HM_playerManager.instance.isPaused) return;

		// handle pursuing
		if(isChasing){

			// constantly update destination in Update()
			if(_nma.enabled) _nma.SetDestination(currTarget.position);
			

			// Both lerp toward a quarter of the agent's speed. At 4 units per second the target is
			// 1, and scaling by deltaTime eases toward it over about a second.
			pawnAnim["fly"].speed = Mathf.Lerp(pawnAnim["fly"].speed, _nma.velocity.magnitude * 0.25f, Time.deltaTime);
			pawnAnim["fly"].weight = Mathf.Lerp(pawnAnim["fly"].weight, _nma.velocity.magnitude * 0.25f, Time.deltaTime);

			if(Vector3.Distance(transform.position, currTarget.position) <= seekDistance){
			

				_nma.Stop();


			}

		}

		// calculate watching time
		if(visibleTest() && !amIKillingPlayer && rendererToTrack.isVisible){

			// Fear rises by 1 per second of watching.
			HM_playerManager.instance.scared += 1f * Time.deltaTime;

			howLongHeWatches += 5f * Time.deltaTime;

			// Noise rises at 2 per second and falls at 1 per second, so it reaches full after 0.5
			// s of watching and fades out over 1 s.
			noiseVolume = Mathf.Clamp01(noiseVolume + 2f * Time.deltaTime);

			Debug.Log("Player look at slendy " + howLongHeWatches + " units long.");

		}else{

			howLongHeWatches = 0;
			noiseVolume = Mathf.Clamp01(noiseVolume - 1f * Time.deltaTime);

		}

		// apply volume setting to noise
		mainNoiseSource.volume = noiseVolume * HM_playerManager.instance.settingsVolumeMultiplier;



		// handle too long watching time
		if(howLongHeWatches >= 1){

			seekDistance = 2;

			// An invalid or partial path means the agent can't reach the target, so he appears 2
			// units in front of it instead.
			if(_nma.path.status == NavMeshPathStatus.PathInvalid || _nma.path.status == NavMeshPathStatus.PathPartial){

				teleportFront(2f);
			
			}

		}else{

			seekDistance = 80;

		}

		// prevent angry value from going negative
		if(angry <= 0) angry = 0f;

		// At full anger the short stop distance wins over the 80 set just above, whether or not he
		// is watched.
		if(angry >= 1){

			seekDistance = 2f;

			angry = 1f;
		}


		// DEBUG
		if(Input.GetKeyDown(KeyCode.PageDown)){

			teleportBack(10f);

		}

		if(Input.GetKeyDown(KeyCode.PageUp)){

			teleportFront(10f);

		}

		if(Input.GetKeyDown(KeyCode.End)){
			
			rewindPlayer(-1);

		}
		
	}

	void LateUpdate(){
		
		foreach(Transform t in tentacles){

			// angry 0.5 gives a scale of 1.
			t.localScale = new Vector3(angry, angry, angry) * 2f;

		}

		if(amIKillingPlayer){

			HM_MouseLook.instance.transform.LookAt(headTransform);
			// The FOV drops by one degree per frame until it stops at 11, so the zoom speed
			// follows the frame rate.
			HM_MouseLook.instance.camera.fov--;
			if(HM_MouseLook.instance.camera.fov <= 11) HM_MouseLook.instance.camera.fov = 11;

		}
	
	}

	public void killPlayer(){

		HM_playerManager.instance.killPlayer("Game Over", 2);

		amIKillingPlayer = true;

		pawnAnim.CrossFade("kill", 1f);

		if(catchSFX != null) soundPlayer.instance.playSound(catchSFX, soundPlayer.instance.defaultSettings, transform.position, false);

		// The agent is disabled so it can't move him during the kill.
		_nma.Stop();
		_nma.enabled = false;

	}

	/// <summary>
	/// Hides the pawn and blinks the screen, then moves him offset units along the target's forward
	/// direction. He is dropped onto whatever a downward ray hits, or left at that point if it hits
	/// nothing. The agent is disabled around the move and enabled again at the new spot. The pawn
	/// reappears 0.1 s later.
	/// </summary>
	public void teleportFront(float offset){

		hidePawn();

		StartCoroutine(HM_screenFader.instance.blinkScreen(new Color(0, 0, 0, 1)));

		Vector3 pos = currTarget.transform.position + currTarget.forward * offset;

		RaycastHit hit;

		if(Physics.Raycast(pos, -Vector3.up, out hit, Mathf.Infinity)){

			pos = hit.point;

		}

		_nma.enabled = false;

		transform.position = pos;

		_nma.enabled = true;

		HM_playerManager.instance.scared = 1;

		if(teleportSFX != null) soundPlayer.instance.playSound(teleportSFX, soundPlayer.instance.defaultSettings, transform.position, false);

		StartCoroutine(retrievePawnInSeconds(0.1f));


	}

	public void teleportBack(float offset){

		// Skipped when any caster has a clear view of the camera, so he never jumps while seen.
		if(visibleTest()) return;
		// cheeeky
		if(offset <= 0) offset *= -1;

		Vector3 pos = currTarget.transform.position + currTarget.forward * -offset;

		RaycastHit hit;
		
		if(Physics.Raycast(pos, -Vector3.up, out hit, Mathf.Infinity)){
			
			pos = hit.point;

		}

		_nma.enabled = false;

		transform.position = pos;

		_nma.enabled = true;

	}

	/// <summary>
	/// Same ground snap and agent reset as the other teleports, without fade, sound or fear change.
	/// </summary>
	public void teleport(Vector3 _pos){

		RaycastHit hit;

		if(Physics.Raycast(_pos, -Vector3.up, out hit, Mathf.Infinity)){

			_pos = hit.point;

		}

		_nma.enabled = false;

		transform.position = _pos;

		_nma.enabled = true;

	}

	public void rewindPlayer(int _i){
	
		StartCoroutine(HM_screenFader.instance.blinkScreen(new Color(0, 0, 0, 1)));

		HM_playerManager.instance.scared = 1f;
		
		// Any value of -1 or less rewinds to the latest recorded point; other values are passed on
		// as an index.
		if(_i <= -1){

			playerMovementRecorder.rewindToLatest();

		}else{

			playerMovementRecorder.rewindTo(_i);

		}

		HM_3DHUD.instance.displayDialog("God, what was that?!", 1);

	}

	public void hideSlendy(){
		
		// Does nothing while his renderer is on screen. Otherwise he is parked at (-100,-100,-100)
		// with the agent off, and only the teleport methods enable the agent again.
		if(rendererToTrack.isVisible) return;

		_nma.enabled = false;


		isChasing = false;

		if(hideSFX != null) soundPlayer.instance.playSound(hideSFX, soundPlayer.instance.defaultSettings, transform.position, false);

		transform.position = new Vector3(-100, -100, -100);

	}
	public void hideSlendyForce(){
		
		Debug.Log("foo");

		_nma.enabled = false;


		isChasing = false;

		if(hideSFX != null) soundPlayer.instance.playSound(hideSFX, soundPlayer.instance.defaultSettings, transform.position, false);

		transform.position = new Vector3(-100, -100, -100);

	}

	public void startHaunting(){

		// If the lottery is already running, neither it nor isChasing is touched.
		if(isTrickLotteryActive) return;

		StartCoroutine("trickLottery");
		
		isChasing = true;

	}

	public void stopHaunting(){

		// Stopping by name works because the lottery was started by name.
		StopCoroutine("trickLottery");
		
		isTrickLotteryActive = false;
		isChasing = false;

	}

	public IEnumerator retrievePawnInSeconds(float _time){

		yield return new WaitForSeconds(_time);
		
		showPawn();

	}

	public void hidePawn(){

		slenderPawnRenderer.enabled = false;

	}

	public void showPawn(){

		slenderPawnRenderer.enabled = true;

	}


	/// <summary>
	/// True if at least one caster has an unblocked line to the main camera within 30 units.
	/// Without a main camera the world origin is tested instead.
	/// </summary>
	public bool visibleTest(){

		bool ret = false;

		Vector3 evalPos = Vector3.zero;

		if(Camera.main != null) evalPos = Camera.main.transform.position;

		foreach(Transform trans in viewTestCasters){

			Vector3 tPos = trans.position;

			if(!Physics.Linecast(tPos, evalPos, layerMask)){

				float dist = Vector3.Distance(tPos, evalPos);

				if(dist <= 30){

					ret = true;

				}

			}

		}

		return ret;
		
	}



	IEnumerator trickLottery(){

		isTrickLotteryActive = true;
	
		// loop for slendy tricks
		while(true){

			// pause tricking while slendy is killing
			while(amIKillingPlayer)
				yield return null;


			// pause tricking while in reading mode
			while(HM_playerManager.instance.cinematicMode || HM_playerManager.instance.isPaused)
				yield return null;

			// if slendy is not tricking, engage lottery
			if(!isTricking){

				// get random number

				float rnd = Random.Range(0f, 100f);


				Debug.Log("SLendy is tricking!");

				// The roll picks one trick, and each needs angry above its own threshold. At angry
				// 0.2, none of the first three fire, because 0.2 is not greater than 0.2.
				if(rnd >= 0 && rnd <= 10){

					if(angry > 0.35f){
						teleportFront(10);
					}

				}else if(rnd >= 11 && rnd <= 20){
					
					if(angry > 0.2f){
						teleportBack(10);
					}

				}else if(rnd >= 21 && rnd <= 30){
					
					if(angry > 0.65f){
						rewindPlayer(-1);
					}

				}else{

					// Any other roll teleports him behind the player on Paranormal and hides him
					// on the other difficulties.
					if(HM_settings.instance._difficulty == difficulty.Paranormal){

						teleportBack(10);

					}else{

						hideSlendy();

					}

					Debug.Log("Lottery failed...");
					
				}

			}

			// wait for a while
			yield return new WaitForSeconds(7f);

		}

	}

	/// <summary>
	/// trans is only read for "teleport" and can be null for the other keys.
	/// </summary>
	public void externalTrick(string type, Transform trans){

		Debug.Log("Trick on demand...");

		if(type == "teleportFront"){
			teleportFront(10);
		}else if(type == "teleportBack"){
			teleportBack(10);
		}else if(type == "rewindPlayer"){
			rewindPlayer(-1);
		}else if(type == "teleport"){
			teleport(trans.position);
		}else if(type == "hideSlendy"){
			hideSlendy();
		}else if(type == "hideSlendyForce"){
			hideSlendyForce();
		}else{
			Debug.Log("Trick failed. Wrong key provided!");
		}

	}


	void OnGameLoaded(){

		// If the flag is set when a save finishes loading, the lottery is started again by name,
		// so stopHaunting can still stop it.
		if(isTrickLotteryActive){

			StartCoroutine("trickLottery");

		}

	}

}
