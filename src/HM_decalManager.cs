/*
 * Places impact decals at hit points and recycles them once maxDecals exist. While under the cap,
 * spawnDecal builds a new quad object and records its renderer in decalRenderers; after that it
 * reuses the stored renderers in turn through currentDecal, so the oldest decal is moved first.
 * When a material is passed, the texture, sound and particle prefab come from HM_materialManager's
 * table, indexed by the material's materialID. The static instance is assigned in Start, so it is
 * null until this component has started.
 */
using UnityEngine;
using System.Collections.Generic;

[SerializeAll]
public class HM_decalManager : MonoBehaviour {

	/// <summary>
	/// Assigned in Start; callers reaching it earlier get null.
	/// </summary>
	public static HM_decalManager instance;
	public int maxDecals = 32;	     			// Max amount of decals.
	/// <summary>
	/// Rises by one per newly built decal and never falls, so it equals the length of
	/// decalRenderers and stops at maxDecals.
	/// </summary>
	private int spawnedDecals = 0;     			// Used to count how many decals are currently visible.
	/// <summary>
	/// Index into decalRenderers of the slot to reuse next; wraps back to 0 after the last slot.
	/// </summary>
	private int currentDecal = 0;      			// Index of the next decal to reuse.
	public Mesh decalMesh;
	public Material decalMaterial;     			// The actual decal material!
	private List<Renderer> decalRenderers =  new List<Renderer>(); // Array of objects to increase performance.

    void Start() {

		instance = this;


    }
		
	
    /*--------------------------------------
     DecalManager
     SpawnDecal
    --------------------------------------*/	
	public void spawnDecal (Vector3 _position, Vector3 _normal, HM_material _material, Transform _parent) {
	
		// Below the cap a new object is created; at the cap an existing slot is recycled instead.
		if (spawnedDecals < maxDecals) {

			GameObject decal = new GameObject();
			decal.name = "decal_" + spawnedDecals;
			decal.AddComponent<MeshFilter>();
			decal.AddComponent<MeshRenderer>();
			decal.GetComponent<MeshFilter>().mesh = decalMesh;

			if (_parent != null) {
				decal.transform.parent = _parent;
			} else {
				decal.transform.parent = transform;
			}

			// Both branches give every decal the same scale of 0.1 on each axis.
			decal.transform.localScale = new Vector3 (0.1f, 0.1f, 0.1f);
	
			// Reading renderer.material gives this object its own material instance, so the
			// texture set below changes only this decal and not decalMaterial.
			decal.renderer.material = decalMaterial;

			if (_material != null) {
				decal.renderer.material.mainTexture = HM_materialManager.instance.materials [_material.materialID]._decalTexture;
				soundPlayer.instance.playSound (HM_materialManager.instance.materials [_material.materialID]._decalSound, null, _position);
				GameObject _particle = Instantiate (HM_materialManager.instance.materials [_material.materialID]._impactParticle) as GameObject;

				// The cast yields null if the prefab is not a GameObject, and then no particles
				// are placed.
				if (_particle != null) {
				
					_particle.transform.position = _position;
					_particle.transform.rotation = Quaternion.LookRotation (_normal);

					ParticleSystem[] systems = _particle.GetComponentsInChildren<ParticleSystem>();
				
					foreach (ParticleSystem emitter in systems) {
					
						// Emits 50 particles at once from every particle system under the spawned
						// prefab.
						emitter.Emit(50);
					
					}

				}

			}
			
			// Lifts the decal 0.02 units off the surface along the normal, so a hit at y = 0 with
			// normal (0,1,0) gives y = 0.02; LookRotation turns the decal's forward axis along the
			// normal.
			decal.gameObject.transform.position = _position + _normal * 0.02f;
			decal.gameObject.transform.rotation = Quaternion.LookRotation (_normal);
		
			decalRenderers.Add(decal.renderer);
		
			spawnedDecals ++;
		
		} else {

			// Only reached once the list holds maxDecals renderers, so currentDecal is always a
			// valid index here.
			Renderer decalToChange = decalRenderers [currentDecal];

			// A decal destroyed with the object it was on is built again in its slot.
			if (decalToChange == null) {
				GameObject decal = new GameObject("decal_" + currentDecal);
				decal.AddComponent<MeshFilter>().mesh = decalMesh;
				decal.transform.localScale = new Vector3 (0.1f, 0.1f, 0.1f);
				// The rebuilt renderer goes back into the same slot, so the ring keeps its length.
				decalToChange = decalRenderers [currentDecal] = decal.AddComponent<MeshRenderer>();
			}
			
			if (_parent != null) {
				decalToChange.transform.parent = _parent;
			} else {
				decalToChange.transform.parent = transform;
			}
			
			// Assigning decalMaterial again resets a texture left over from the slot's last use;
			// with no _material the decal shows decalMaterial's own texture.
			decalToChange.material = decalMaterial;

			if (_material != null) {
				decalToChange.material.mainTexture = HM_materialManager.instance.materials [_material.materialID]._decalTexture;
				soundPlayer.instance.playSound (HM_materialManager.instance.materials [_material.materialID]._decalSound, null, _position);
				GameObject _particle = Instantiate (HM_materialManager.instance.materials [_material.materialID]._impactParticle) as GameObject;
				
				_particle.transform.position = _position;
				_particle.transform.rotation = Quaternion.LookRotation (_normal);

				ParticleSystem[] systems = _particle.GetComponentsInChildren<ParticleSystem>();
				
				foreach (ParticleSystem emitter in systems) {
					
					emitter.Emit(50);
					
				}
			}

			decalToChange.transform.position = _position + _normal * 0.02f;
			decalToChange.transform.rotation = Quaternion.LookRotation (_normal);
		
			// With maxDecals 32, slot 31 is followed by slot 0, which was filled first and is
			// therefore the oldest.
			currentDecal ++;
			
			if (currentDecal > decalRenderers.Count - 1) {
				currentDecal = 0;
			}			
		

			
		}
		
	}
	
}
