/*
 * Applies a terrain quality preset to the Terrain on this object. terrainQuality holds one
 * preset's shadow, detail-distance, detail-density and tree settings. setupTerrain copies the
 * chosen preset onto the Terrain. Start stores the static instance and applies preset 0, so the
 * array must hold at least one entry, and any later index must be within it.
 */
using UnityEngine;

[System.Serializable]
public class terrainQuality{

	public bool castShadows = true;
	public float detailDistance = 44.5f, detailDensity = 0.5f, treeDistance = 200, treeBillboardStart = 80, treeFadeLength = 5;
	public int maxMeshTrees = 100;

}

public class HM_terrainSettings : MonoBehaviour {
	public static HM_terrainSettings instance;

	public terrainQuality[] terrainQualityPresets;
	// Use this for initialization
	void Start () {

		instance = this;


		setupTerrain(0);

	}

	public void setupTerrain(int qualityID){
	
		Terrain t = gameObject.GetComponent<Terrain>();

		t.castShadows = terrainQualityPresets[qualityID].castShadows;
		t.detailObjectDistance = terrainQualityPresets[qualityID].detailDistance;
		t.detailObjectDensity = terrainQualityPresets[qualityID].detailDensity;
		t.treeDistance = terrainQualityPresets[qualityID].treeDistance;
		t.treeBillboardDistance = terrainQualityPresets[qualityID].treeBillboardStart;
		t.treeCrossFadeLength = terrainQualityPresets[qualityID].treeFadeLength;
		t.treeMaximumFullLODCount = terrainQualityPresets[qualityID].maxMeshTrees;

	}

}
