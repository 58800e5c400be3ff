using UnityEngine;

public class TMP_realitimeVolumeAdjust : MonoBehaviour {

	private AudioSource s;
	public audioSourceType _type = audioSourceType.SFX;

	private string volumeKey = string.Empty;

	public float basicVolume =1;
	public bool oneTimeAdjust;

	// Use this for initialization
	void Start () {

		s = gameObject.GetComponent<AudioSource>();

		//No audiosource
		if (s == null){
			Destroy (this);
			return;
		}

		//Choose key
		if (_type == audioSourceType.Music)
			volumeKey = "MusicVolume";
		else
			volumeKey = "SFXVolume";

		//Set basic volume
		basicVolume = s.volume;
	}
	
	// Update is called once per frame
	void Update () {

		if (s == null)
			return;
	
		// Starting volume times the setting, so 0.8 at a setting of 0.5 gives 0.4. It is reapplied
		// every frame unless oneTimeAdjust is set.
		s.volume = basicVolume* HM_settings.instance.getFloatSetting(volumeKey);

		if (oneTimeAdjust)
			Destroy (this);
	}
}
