using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays clips through a pool of AudioSources on child objects; the pool grows when every channel is busy.
/// </summary>
public class soundPlayer : MonoBehaviour {

	public static soundPlayer instance;

	public audioSettings defaultSettings = new audioSettings();
	public List<AudioSource> channels = new List<AudioSource>();

	/// <summary>
	/// stopSoundSmoothly takes a channel from full volume to silence in this many seconds.
	/// </summary>
	public float fadeOutTime = 1f;
	List<AudioSource> fadingChannels = new List<AudioSource>();

	// Awake, not Start: TMP_mainMenu starts its music in its own Start.
	void Awake () {
		instance = this;
		DontDestroyOnLoad(this);
	}

	public void playSound (AudioClip clip, audioSettings settings, Vector3 position, bool loop = false, bool music = false) {
		if (clip == null)
			return;
		if (settings == null)
			settings = defaultSettings;

		AudioSource channel = null;
		foreach (AudioSource c in channels) {
			if (!c.isPlaying) {
				channel = c;
				break;
			}
		}
		if (channel == null) {
			GameObject go = new GameObject("channel" + channels.Count);
			go.transform.parent = transform;
			channel = go.AddComponent<AudioSource>();
			channels.Add(channel);
		}
		fadingChannels.Remove(channel);

		channel.transform.position = position;
		channel.clip = clip;
		channel.priority = settings._priority;
		channel.volume = settings._volume * HM_settings.instance.getFloatSetting(music ? "MusicVolume" : "SFXVolume");
		channel.pitch = settings._pitch;
		channel.dopplerLevel = settings._doppler;
		channel.rolloffMode = settings._rolloff;
		channel.minDistance = settings._minDistance;
		channel.maxDistance = settings._maxDistance;
		channel.panLevel = settings._panLevel;
		channel.spread = settings._spread;
		channel.pan = settings._2Dpan;
		channel.bypassEffects = settings._bypass;
		channel.loop = loop || settings._loop;
		channel.Play();
	}

	public void stopSound (AudioClip clip) {
		foreach (AudioSource c in channels) {
			if (c.clip == clip)
				c.Stop();
		}
	}

	/// <summary>
	/// May be called every frame (TMP_playerInit does while loading): a channel already fading is not restarted.
	/// </summary>
	public void stopSoundSmoothly (AudioClip clip) {
		foreach (AudioSource c in channels) {
			if (c.clip == clip && c.isPlaying && !fadingChannels.Contains(c))
				fadingChannels.Add(c);
		}
	}

	void Update () {
		for (int i = fadingChannels.Count - 1; i >= 0; i--) {
			AudioSource c = fadingChannels[i];
			c.volume -= Time.deltaTime / fadeOutTime;
			if (c.volume <= 0) {
				c.Stop();
				fadingChannels.RemoveAt(i);
			}
		}
	}
}
