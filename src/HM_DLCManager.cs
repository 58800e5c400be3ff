/*
 * Exposes per-episode availability flags through a static instance set in Start; only episode one
 * defaults on.
 */
using UnityEngine;

public class HM_DLCManager : MonoBehaviour 
{		
	public static HM_DLCManager instance;
	public bool isEp01Available = true;
	public bool isEp02Available;
	public bool isEp03Available;
	public bool isEp04Available;
	public bool isEp05Available;
	public bool isEp06Available;
	
	void Start()
	{ 
		instance = this;
	
	}
}
