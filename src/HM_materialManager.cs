/*
 * Singleton holding the list of material definitions, each pairing a name with decal, sound and
 * impact particle assets; HM_material looks these entries up by name.
 */
using UnityEngine;

[SerializeAll]
public class HM_materialManager : MonoBehaviour {
	
	public static HM_materialManager instance;
	
	public materialDefinition[] materials;
	
	// Use this for initialization
	void Start () {
		
		instance = this;
		
	}
	
}

[System.Serializable]
public class materialDefinition {
	
	public string _name;
	
	public Texture2D _decalTexture;

	public AudioClip _decalSound;
	
	public AudioClip _footstepSound;
	
	public AudioClip _fallSound;
	
	public GameObject _impactParticle;
	
}
