/*
 * Blends lighting, fog, sky tint, rain, thunder chance, rim colours and ambient sounds between two
 * neighbouring presets: the one at index targetWeatherSetting - 1 and the target. weatherTime,
 * from 0 to 1, is the blend factor. The runTime coroutine advances weatherTime in small steps.
 * Update applies the blend at most every 0.1 s, and only when weatherTime has changed. Lamps
 * receive the blended colour through OnLightUpdate. thunderLottery flashes the sun now and then,
 * and changeTarget moves to a new pair of presets from the start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class weatherSettings{

	public string weatherSettingName = string.Empty;
	public string weatherSettingDescription = string.Empty;
	public Color ambientColor;
	public Color sunColor;
	public float sunDensity = 0;

	public Vector3 sunRotationEuler = Vector3.zero;
	
	public Color fogColor;
	public float fogDensity = 0;

	public AudioSource ambientSFX;
	public Color skyBoxColor;
	public Color dynamicLightsColor;
	public Color globalRimColor;

	/// <summary>
	/// thunderFrequency is a chance in percent, rolled once per second in thunderLottery.
	/// </summary>
	public float rainFogIntensity, rainIntensity, thunderFrequency;

}

public class HM_weatherMaster : MonoBehaviour {

	public static HM_weatherMaster instance;

	public float weatherTime;
	/// <summary>
	/// The last weatherTime that was applied, so Update can skip frames where nothing changed.
	/// </summary>
	float latestWeahterTime;

	public weatherSettings[] _weatherSettings;

	GameObject ROOT;

	Light Sun;

	List<Renderer> renderers = new List<Renderer>();
	
	/// <summary>
	/// The blend also reads the entry before this index, so it must be at least 1 and below the
	/// array length.
	/// </summary>
	int targetWeatherSetting = 1;

	public Material dynamicLightsEmissionMaterial;

	public ParticleSystem[] rainParticles;
	public ParticleSystem rainFogParticles;

	float thunderFreq;

	public AudioClip[] thunderSFXs;

	/// <summary>
	/// Read once in Start and multiplied into both ambient volumes.
	/// </summary>
	float settingsVolumeMultiplier = 1;
	
	float interpolationPeriod = 0.1f;
	float time;

	/// <summary>
	/// LateUpdate keeps calling forceLightUpdate until OnLightUpdate has at least one subscriber.
	/// The lamps only subscribe after a delay in their Start.
	/// </summary>
	bool initialized = false;

	public delegate void updateLights(Color _col);
	public event updateLights OnLightUpdate;

	void OnEnable() {
		
		HM_saveGameManager.instance.OnGameLoaded += OnGameLoaded;

	}

	void OnDisable() {
		
		HM_saveGameManager.instance.OnGameLoaded -= OnGameLoaded;

	}

	void Start () {

		instance = this;

		ROOT = GameObject.Find("ROOT");
		Sun = GameObject.Find("SUN").GetComponent<Light>();
		// These writes fill the first two slots, so the array needs at least two entries.
		rainParticles[0] = GameObject.Find("rain").GetComponent<ParticleSystem>();
		rainParticles[1] = GameObject.Find("rainDrops").GetComponent<ParticleSystem>();
		rainFogParticles = GameObject.Find("fog").GetComponent<ParticleSystem>();

		// The renderer list is built once, so objects added under ROOT later are not given rim
		// colours.
		Renderer[] tmpRends = ROOT.GetComponentsInChildren<Renderer>();

		foreach(Renderer rend in tmpRends){
		
			renderers.Add(rend);

		}

		foreach(weatherSettings setting in _weatherSettings){
		
			// Every ambient source starts silent, and Update fades in the ones being blended.
			if(setting.ambientSFX != null) setting.ambientSFX.volume = 0;

		}

		settingsVolumeMultiplier = HM_settings.instance.getFloatSetting("SFXVolume");


		// Thunder starts before the load check, so it runs for new games and loaded saves alike.
		StartCoroutine(thunderLottery());

		// For a loaded save, OnGameLoaded sets weatherTime and starts runTime instead.
		if(HM_saveGameManager.instance.isLoading) return;

		// Each step adds the speed every 0.05 s. Easy goes from 0 at 0.0002 per second, reaching 1
		// after about 5000 s. Normal goes from 0.25 at 0.001 per second, about 750 s. Hard goes
		// from 0.5 at 0.002 per second, about 250 s. Paranormal starts at 1, and its coroutine
		// ends after one step.
		if(HM_settings.instance._difficulty == difficulty.Easy){
		
			weatherTime = 0;
			StartCoroutine("runTime", 0.00001f);

		}

		if(HM_settings.instance._difficulty == difficulty.Normal){
			
			weatherTime = 0.25f;
			StartCoroutine("runTime", 0.00005f);

		}

		if(HM_settings.instance._difficulty == difficulty.Hard){
			
			weatherTime = 0.5f;
			StartCoroutine("runTime", 0.0001f);

		}

		if(HM_settings.instance._difficulty == difficulty.Paranormal){
			
			weatherTime = 1f;
			StartCoroutine("runTime", 0.0001f);

		}
		
	}

	void Update () {

		time += Time.deltaTime;

		// calculate weather based on the time variable, and update only when weatherTime variable changes
		if(time >= interpolationPeriod && latestWeahterTime != weatherTime){

			Sun.color = Color.Lerp(_weatherSettings[targetWeatherSetting - 1].sunColor, _weatherSettings[targetWeatherSetting].sunColor, weatherTime);
			Sun.intensity = Mathf.Lerp(_weatherSettings[targetWeatherSetting - 1].sunDensity, _weatherSettings[targetWeatherSetting].sunDensity, weatherTime);
			Sun.transform.rotation = Quaternion.Euler(Vector3.Lerp(_weatherSettings[targetWeatherSetting - 1].sunRotationEuler, _weatherSettings[targetWeatherSetting].sunRotationEuler, weatherTime));
			
			rainFogParticles.emissionRate = Mathf.Lerp(_weatherSettings[targetWeatherSetting - 1].rainFogIntensity, _weatherSettings[targetWeatherSetting].rainFogIntensity, weatherTime);
			
			foreach(ParticleSystem ps in rainParticles){
			
				ps.emissionRate = Mathf.Lerp(_weatherSettings[targetWeatherSetting - 1].rainIntensity, _weatherSettings[targetWeatherSetting].rainIntensity, weatherTime);

			}
			
			thunderFreq = Mathf.Lerp(_weatherSettings[targetWeatherSetting - 1].thunderFrequency, _weatherSettings[targetWeatherSetting].thunderFrequency, weatherTime);
			
			RenderSettings.fogColor = Color.Lerp(_weatherSettings[targetWeatherSetting - 1].fogColor, _weatherSettings[targetWeatherSetting].fogColor, weatherTime);
			RenderSettings.fogDensity = Mathf.Lerp(_weatherSettings[targetWeatherSetting - 1].fogDensity, _weatherSettings[targetWeatherSetting].fogDensity, weatherTime);
			RenderSettings.ambientLight = Color.Lerp(_weatherSettings[targetWeatherSetting - 1].ambientColor, _weatherSettings[targetWeatherSetting].ambientColor, weatherTime);
			RenderSettings.skybox.SetColor("_Tint", Color.Lerp(_weatherSettings[targetWeatherSetting - 1].skyBoxColor, _weatherSettings[targetWeatherSetting].skyBoxColor, weatherTime));
			
			// These are shared materials, so the rim colour changes on every object that uses
			// them.
			foreach(Renderer r in renderers){
			
				foreach(Material m in r.sharedMaterials){
					
					if(m.HasProperty("_RimColor")){
					
						m.SetColor("_RimColor", Color.Lerp(_weatherSettings[targetWeatherSetting - 1].globalRimColor, _weatherSettings[targetWeatherSetting].globalRimColor, weatherTime));

					}

				}

			}

			if(OnLightUpdate != null) OnLightUpdate(Color.Lerp(_weatherSettings[targetWeatherSetting - 1].dynamicLightsColor, _weatherSettings[targetWeatherSetting].dynamicLightsColor, weatherTime));
			
			// Cross-fades the two ambient sounds. At weatherTime 0.25 the previous one plays at
			// 0.75 and the target at 0.25, both times the volume setting. Both presets need an
			// ambientSFX here.
			_weatherSettings[targetWeatherSetting - 1].ambientSFX.volume = Mathf.Lerp(1, 0, weatherTime) * settingsVolumeMultiplier;
			_weatherSettings[targetWeatherSetting].ambientSFX.volume = Mathf.Lerp(0, 1, weatherTime) * settingsVolumeMultiplier;

			time = 0;
			latestWeahterTime = weatherTime;

		}

	}

	void LateUpdate(){

		if(!initialized) forceLightUpdate();

	}


	IEnumerator runTime(float speed){

		while(true){

			weatherTime += speed;
		
			// weatherTime is capped at 1 and the coroutine ends, so changeTarget has to start a
			// new one.
			if(weatherTime >= 1){
			
				weatherTime = 1;

				break;

			}


			yield return new WaitForSeconds(0.05f);


		}

	}

	IEnumerator thunderLottery(){

		while(true){

			int rnd = Random.Range(0, 100);

			// A thunderFreq of 10 gives about a 10% chance of thunder each second.
			if(rnd < thunderFreq){

				StartCoroutine(thunder());

			}

			yield return new WaitForSeconds(1f);

		}

	}

	/// <summary>
	/// Sends the blended lamp colour right away, without Update's throttle. initialized is only set
	/// once someone is listening.
	/// </summary>
	public void forceLightUpdate(){

		if(OnLightUpdate != null){

			OnLightUpdate(Color.Lerp(_weatherSettings[targetWeatherSetting - 1].dynamicLightsColor, _weatherSettings[targetWeatherSetting].dynamicLightsColor, weatherTime));

			if(!initialized) initialized = true;

		}

	}

	IEnumerator thunder(){

		// Flashes the sun to full white for 0.15 s, then puts back the blended sun values.
		Sun.color = Color.white;
		Sun.intensity = 2;

		AudioClip tmpC = thunderSFXs[Random.Range(0, thunderSFXs.Length)];
		soundPlayer.instance.playSound(tmpC, soundPlayer.instance.defaultSettings, Vector3.zero, false);

		yield return new WaitForSeconds(0.15f);

		retrieveCurrentSun();

	}

	public void retrieveCurrentSun(){

		Sun.color = Color.Lerp(_weatherSettings[targetWeatherSetting - 1].sunColor, _weatherSettings[targetWeatherSetting].sunColor, weatherTime);
		Sun.intensity = Mathf.Lerp(_weatherSettings[targetWeatherSetting - 1].sunDensity, _weatherSettings[targetWeatherSetting].sunDensity, weatherTime);
		Sun.transform.rotation = Quaternion.Euler(Vector3.Lerp(_weatherSettings[targetWeatherSetting - 1].sunRotationEuler, _weatherSettings[targetWeatherSetting].sunRotationEuler, weatherTime));
	
	}

	/// <summary>
	/// Resets weatherTime to the difficulty's starting value, starts runTime, then pushes the lamp
	/// colour at once.
	/// </summary>
	void OnGameLoaded(){
		
		if(HM_settings.instance._difficulty == difficulty.Easy){
			
			weatherTime = 0;
			StartCoroutine("runTime", 0.00001f);

		}
		
		if(HM_settings.instance._difficulty == difficulty.Normal){
			
			weatherTime = 0.25f;
			StartCoroutine("runTime", 0.00005f);

		}
		
		if(HM_settings.instance._difficulty == difficulty.Hard){
			
			weatherTime = 0.5f;
			StartCoroutine("runTime", 0.0001f);

		}
		
		if(HM_settings.instance._difficulty == difficulty.Paranormal){
			
			weatherTime = 1f;
			StartCoroutine("runTime", 0.0001f);

		}

		forceLightUpdate();

	}

	/// <summary>
	/// Stopping runTime first leaves only one coroutine advancing weatherTime. The blend restarts
	/// at 0, which is fully the preset before targetID, so targetID must be at least 1.
	/// </summary>
	public void changeTarget(int targetID, float speed){

		StopCoroutine("runTime");

		weatherTime = 0;

		targetWeatherSetting = targetID;

		StartCoroutine("runTime", speed);

	}

}
