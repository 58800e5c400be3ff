/*
 * Each tick of about 0.02 seconds, this reads the player's scared level and uses it to set the
 * vignette intensity and blur, the camera shake offset and the heartbeat volume. The vignette
 * pulses because viLerp moves back and forth between 0 and 1, which swings it between the scared
 * peak and minVi. The heartbeat volume is scaled by the SFX volume setting, which is re-read
 * whenever a save finishes loading.
 */
using UnityEngine;

public class HM_ingameCamPostFXControl : MonoBehaviour {
	
	public static HM_ingameCamPostFXControl instance;
	
	public AudioSource heartBeatSFX;
	
	public Vignetting vi;
	
	private float viLerp;
	
	private bool viLerpDirection;
	
	public float minVi = 6.85f;
	public float maxVi = 15f;
	
	public Shake shake;
	
	private float time;
	
	private float settingsVolumeMultiplier = 1f;
	
	/// <summary>
	/// Length in seconds of one tick, so the pulse speed does not depend on frame rate.
	/// </summary>
	private float interpolationPeriod = 0.02f;
	
	void OnEnable () {
		
		HM_saveGameManager.instance.OnGameLoaded += OnGameLoaded;
		
	}
	
	void OnDisable () {
		
		HM_saveGameManager.instance.OnGameLoaded -= OnGameLoaded;
		
	}
	
	void OnGameLoaded () {
		
		settingsVolumeMultiplier = HM_settings.instance.getFloatSetting("SFXVolume");
		
	}
	
	// Use this for initialization
	void Start () {
		
		instance = this;
		
	}
	
	// Update is called once per frame
	void Update () {
		
		time += Time.deltaTime;
		
		if (time >= interpolationPeriod) {
			
			float scared = HM_playerManager.instance.scared;
			
			// Example with scared 0.5: at viLerp 0 the intensity is 6.85 + 7.5 = 14.35, and at
			// viLerp 1 it falls back to 6.85.
			vi.intensity = Mathf.Lerp (minVi + (maxVi * scared), minVi, viLerp);
			vi.blur = Mathf.Lerp (0f + (5f * scared), 0f, viLerp);
			
			if (HM_playerManager.instance.isPaused) {
				
				vi.intensity = 6f;
				vi.blur = 5f; 
					
			}
			
			if (viLerpDirection) {
				
				// A step of 0.1 per tick takes about ten ticks, or 0.2 seconds, for each half of
				// the pulse.
				viLerp += 0.10f;
				
			} else {
				
				viLerp -= 0.10f;
				
			}
			
			if (viLerp >= 1f) {
				
				viLerpDirection = false;
				
			}
			
			if (viLerp <= 0f) {
				
				viLerpDirection = true;
				
			}
			
			shake.maxOffset = scared * 0.005f;
			
			heartBeatSFX.volume = (scared * 2f) * settingsVolumeMultiplier;
			
			time = 0f;
			
		}
		
	}
}
