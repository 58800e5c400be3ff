using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// normalizedTime runs from 0 at the clip start to 1 at its end.
/// </summary>
[System.Serializable]
public class animationEvent{
	//Normalised time of animation to call
	public float normalizedTime =0;

	//Code to call when this point in animation is reached
	public string callKey = string.Empty;
}

/// <summary>
/// One field of each kind, so a single serialized block can carry the parameters of any action.
/// </summary>
[System.Serializable]
public class actionPreferences{
	//For color
	public Color _color;

	// That we need to set a floatery float here.
	public float _float;

	//Same for int
	public int _int =0;
	
	//Double int
	public int _int2 =0;
	
	//Object
	public GameObject _object;
	
	//A nice looking toggle
	public bool _bool;
	
	//Smoothness
	public float _smooth;

	//Sounds
	public AudioClip _aclip;

	//for dialog/tutorial audio
	public audioSettings _asettings;

	//Just a simple string
	public string _string = string.Empty;

	//A type of door we are working with
	public doorType _doorType = doorType.Manual_full;

	//Terminal's related type
	public doorTerminalType _doorTerminalType_a;
	public doorTerminalType _doorTerminalType_b;

	//Do we have to deactivate the object's collider on trigger?
	public bool deactivateCollider =true;

	//terminals' test Req
	public int terminal_a_testID;
	public int terminal_b_testID;

	//Terminals' test value reference
	public int terminal_a_testVALUE;
	public int terminal_b_testVALUE;

	//A list of animation events
	public List<animationEvent> _animEvents = new List<animationEvent>();


	//--Variables related to some special case actions-----
	//Connect a camera to the trigger
	public Camera _camera;

	//Enable Auto-hiding the camera - call hide again after the number of seconds
	public float autoHideTime;

	//------------------------------

	//--For UI behaviours----------
	public string textToDisplay = string.Empty;
	
	public string stringKey = string.Empty;

	//-----------------------------
}
/// <summary>
/// Pairs an action type with its parameters. settings is allocated up front, so a new instance
/// never has it null.
/// </summary>
[System.Serializable]
public class normalAction{

	public actionType action;
	public string actionName = "Unknown action";

	//What we have to write here is the kind of behaviour we want to have set
	public actionPreferences settings = new actionPreferences();
}
