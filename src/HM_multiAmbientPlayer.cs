/*
 * Every ambient source starts playing at Start. Each call to expandAmbient raises the next source
 * in array order to the SFX volume, so ambient layers stack up over time. After a save loads, the
 * layers already expanded get their volume back and restart if they had stopped.
 */
using UnityEngine;

public class HM_multiAmbientPlayer : MonoBehaviour {

	public static HM_multiAmbientPlayer instance;
	
	public AudioSource[] ambientSources;
	
	public int nextAmbientToPlay = 0;
	
	void OnEnable () {
		
		HM_saveGameManager.instance.OnGameLoaded += OnGameLoaded;
		
	}
	
	void OnDisable () {
		
		HM_saveGameManager.instance.OnGameLoaded -= OnGameLoaded;
		
	}
	
	// Use this for initialization
	void Start () {
		
		instance = this;
		
		foreach (AudioSource a in ambientSources) {
			
			a.Play();
			
		}
		
	}
	
	public void expandAmbient () {
		
		// Sources not yet expanded keep whatever volume they had in the scene.
		ambientSources[nextAmbientToPlay].volume = 1f * HM_settings.instance.getFloatSetting("SFXVolume");
		
		nextAmbientToPlay += 1;
		
	}
	
	void OnGameLoaded () {
		
		// Only the layers already expanded, those before nextAmbientToPlay, are turned up again.
		for (int i = 0; i < nextAmbientToPlay; i ++) {
			
			ambientSources[i].volume = 1f * HM_settings.instance.getFloatSetting("SFXVolume");
		
			if ( !ambientSources[i].isPlaying ) {
				
				ambientSources[i].Play();
				
			}
			
		}
		
	}

}
