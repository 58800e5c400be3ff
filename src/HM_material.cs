/*
 * At Start, converts materialName into its index in the manager's materials array; if several
 * names match, the last one wins, and if none match, materialID keeps its set value.
 */
using UnityEngine;

public class HM_material : MonoBehaviour {

	public string materialName;
	
	public int materialID;
	
	// Use this for initialization
	void Start () {
		
		int iter = -1;
		
		foreach (materialDefinition _mtlDef in HM_materialManager.instance.materials) {
			
			iter ++;
			
			if (materialName == _mtlDef._name) {
				
				materialID = iter;
				
			}
			
		}
		
	}
}
