/*
 * Holds playback settings for one sound, serializable so they can be edited in the inspector;
 * PlaySound actions build one and override pitch and loop.
 */
using UnityEngine;

[System.Serializable]
public class audioSettings {
	
	// Audio controllers
	public AudioClip _clip;
	public int _priority = 128;
	public float _volume = 1f;
	public float _pitch = 1f;
	public float _doppler = 1f;
	public AudioRolloffMode _rolloff = AudioRolloffMode.Linear;
	public float _minDistance = 10f;
	public float _panLevel = 1f;
	public float _maxDistance = 30f;
	public float _spread;
	public float _2Dpan;
	
	// System controllers
	public bool _bypass;
	public bool _loop;
}
