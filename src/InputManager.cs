using System;
using Serialization;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds every named input, reads each one's value once per frame in Update, and answers lookups by
/// name through _inputsDict.
/// </summary>
[System.Serializable]
public class InputManager : MonoBehaviour
{
	/// <summary>
	/// This is set in Start, not Awake, so it is still null while other scripts run their own
	/// Awake.
	/// </summary>
	public  static         InputManager                 instance;
						   
	/// <summary>
	/// Update and RestartInputs iterate this list, while lookups by name go through _inputsDict, so
	/// the two must hold the same objects.
	/// </summary>
	public  List<inputDefinition>       _inputs = new List<inputDefinition> ();
						   
	/// <summary>
	/// LoadDefaultPreset searches these by presetName, and the first match wins.
	/// </summary>
	public  List<inputPreset>           _presets = new List<inputPreset> ();
						   
	/// <summary>
	/// The key is _inputName. Awake and the preset loaders fill it with Add, so a duplicate name
	/// throws.
	/// </summary>
	private Dictionary<string, inputDefinition> _inputsDict = new Dictionary<string, inputDefinition> ();
							
	/// <summary>
	/// When true, Start keeps this object alive across scene loads, so the bindings survive the
	/// change.
	/// </summary>
	public  bool                 dontDestroyOnLoad = true;
							
	public  bool                 debugInfo = true;
	public  bool                 inspectorLook;

	//global icons
	public string iconKey_ESC = "fInput_gui/";
	public string iconKey_F1 = "fInput_gui/";
	public string iconKey_F2 = "fInput_gui/";
	public string iconKey_F3 = "fInput_gui/";
	public string iconKey_F4 = "fInput_gui/";
	public string iconKey_F5 = "fInput_gui/";
	public string iconKey_F6 = "fInput_gui/";
	public string iconKey_F7 = "fInput_gui/";
	public string iconKey_F8 = "fInput_gui/";
	public string iconKey_F9 = "fInput_gui/";
	public string iconKey_F10 = "fInput_gui/";
	public string iconKey_F11 = "fInput_gui/";
	public string iconKey_F12 = "fInput_gui/";
	public string iconKey_apostrophe = "fInput_gui/";
	public string iconKey_1 = "fInput_gui/";
	public string iconKey_2 = "fInput_gui/";
	public string iconKey_3 = "fInput_gui/";
	public string iconKey_4 = "fInput_gui/";
	public string iconKey_5 = "fInput_gui/";
	public string iconKey_6 = "fInput_gui/";
	public string iconKey_7 = "fInput_gui/";
	public string iconKey_8 = "fInput_gui/";
	public string iconKey_9 = "fInput_gui/";
	public string iconKey_0 = "fInput_gui/";
	public string iconKey_minus = "fInput_gui/";
	public string iconKey_plus = "fInput_gui/";
	public string iconKey_backSlash = "fInput_gui/";
	public string iconKey_backSpace = "fInput_gui/";
	public string iconKey_tab = "fInput_gui/";
	public string iconKey_q = "fInput_gui/";
	public string iconKey_w = "fInput_gui/";
	public string iconKey_e = "fInput_gui/";
	public string iconKey_r = "fInput_gui/";
	public string iconKey_t = "fInput_gui/";
	public string iconKey_y = "fInput_gui/";
	public string iconKey_u = "fInput_gui/";
	public string iconKey_i = "fInput_gui/";
	public string iconKey_o = "fInput_gui/";
	public string iconKey_p = "fInput_gui/";
	public string iconKey_leftBracket = "fInput_gui/";
	public string iconKey_rightBracket = "fInput_gui/";
	public string iconKey_enter = "fInput_gui/";
	public string iconKey_caps = "fInput_gui/";
	public string iconKey_a = "fInput_gui/";
	public string iconKey_s = "fInput_gui/";
	public string iconKey_d = "fInput_gui/";
	public string iconKey_f = "fInput_gui/";
	public string iconKey_g = "fInput_gui/";
	public string iconKey_h = "fInput_gui/";
	public string iconKey_j = "fInput_gui/";
	public string iconKey_k = "fInput_gui/";
	public string iconKey_l = "fInput_gui/";
	public string iconKey_semicolon = "fInput_gui/";
	public string iconKey_quote = "fInput_gui/";
	public string iconKey_leftShift = "fInput_gui/";
	public string iconKey_z = "fInput_gui/";
	public string iconKey_x = "fInput_gui/";
	public string iconKey_c = "fInput_gui/";
	public string iconKey_v = "fInput_gui/";
	public string iconKey_b = "fInput_gui/";
	public string iconKey_n = "fInput_gui/";
	public string iconKey_m = "fInput_gui/";
	public string iconKey_comma = "fInput_gui/";
	public string iconKey_dot = "fInput_gui/";
	public string iconKey_question = "fInput_gui/";
	public string iconKey_rightShift = "fInput_gui/";
	public string iconKey_leftCtrol = "fInput_gui/";
	public string iconKey_leftAlt = "fInput_gui/";
	public string iconKey_space = "fInput_gui/";
	public string iconKey_rightAlt = "fInput_gui/";
	public string iconKey_rightCtrl = "fInput_gui/";
	public string iconKey_upArrow = "fInput_gui/";
	public string iconKey_downArrow = "fInput_gui/";
	public string iconKey_leftArrow = "fInput_gui/";
	public string iconKey_rightArrow = "fInput_gui/";
	public string iconKey_ins = "fInput_gui/";

	/// <summary>
	/// Each icon path is passed to Resources.Load in RestartInputs, so it must name an asset under
	/// a Resources folder.
	/// </summary>
	public string iconJoy_leftAnalog = "fInput_gui/";
	public string iconJoy_rightAnalog = "fInput_gui/";
	public string iconJoy_leftBumper = "fInput_gui/";
	public string iconJoy_rightBumper = "fInput_gui/";
	public string iconJoy_leftTrigger = "fInput_gui/";
	public string iconJoy_rightTrigger = "fInput_gui/";
	public string iconJoy_select = "fInput_gui/";
	public string iconJoy_start = "fInput_gui/";
	public string iconJoy_arrows = "fInput_gui/";
	public string iconJoy_a = "fInput_gui/";
	public string iconJoy_x = "fInput_gui/";
	public string iconJoy_y = "fInput_gui/";
	public string iconJoy_b = "fInput_gui/";
	public string iconJoy_analogStickLeft = "fInput_gui/";
	public string iconJoy_analogStickRight = "fInput_gui/";
	public string iconJoy_triggers = "fInput_gui/";

	public string iconMouse_LMB = "fInput_gui/";
	public string iconMouse_MMB = "fInput_gui/";
	public string iconMouse_RMB = "fInput_gui/";
	public string iconMouse_move = "fInput_gui/";

	public Texture2D regionTex;
	

	/// <summary>
	/// This runs before any Start, so lookups by name already work in other scripts' Start. Two
	/// inputs with the same _inputName make Add throw here.
	/// </summary>
	void Awake()
	{	//adding into dictionary
		foreach(inputDefinition input in _inputs)
		{
			_inputsDict.Add(input._inputName, input);
		}
	}


	void Start()
	{	//global instance
		// A later InputManager that reaches Start overwrites this reference, so the most recent
		// one wins.
		instance = this;
		
		if(dontDestroyOnLoad)
		{	//don't destroy on load scene, so we still use the sane input definitions
			// Only this component is passed, but Unity keeps the whole GameObject, together with
			// its child touch objects, across scene loads.
			DontDestroyOnLoad(this);
		}
		
		//setting the textures and touchpad areas in the automatic initialization
		foreach(inputDefinition input in _inputs)
		{	
			// Touch buttons get a child object with a GUITexture. RestartInputs, called at the end
			// of Start, destroys these children and builds them again.
			if(input._inputType == inputType._Button && input._buttonType == buttonType._Touch)
			{	//inserting the touchable texture in the scene
				GameObject  guiObject = new GameObject(input._inputName + "_guiObject");
				guiObject.transform.parent = transform;
				guiObject.transform.localPosition = Vector3.zero;
				guiObject.transform.localScale = Vector3.zero;
				
				GUITexture  buttonGUI = guiObject.AddComponent<GUITexture>();
				
				//touch region calculation, calculates a Rect from 0-screenWidth/0-ScreenHeight 
				Rect calcTouchRect = new Rect(0,0,0, 0);
				if(input._touchType == touchType._Region)
				{	//normal calculation, translates the 0-1 values in a rect object
					// touchRegion x and y are the centre in screen fractions, and half the pixel width
					// and height are subtracted. Example on a 1000x500 screen with region (0.1, 0.9,
					// 0.2, 0.1): x = 100 - 100 = 0 and y = 450 - 25 = 425.
					calcTouchRect = new Rect(Screen.width*input.touchRegion.x - Screen.width*input.touchRegion.width*0.5f, Screen.height*input.touchRegion.y - Screen.height*input.touchRegion.height*0.5f, input.touchRegion.width, input.touchRegion.height);
					// The width and height are then replaced with pixel sizes. In the example this
					// gives 200x50.
					calcTouchRect.width = Screen.width*input.touchRegion.width;
					calcTouchRect.height = Screen.height*input.touchRegion.height;
					
					if(input.contraintProportions)
					{
						// With proportions constrained the height copies the pixel width, so the
						// rect is square. In the example it becomes 200x200, whatever the screen
						// aspect.
						calcTouchRect.height = calcTouchRect.width;
					}
					
					// For _Region inputs touchRect is recomputed from the current screen size. For
					// other touch types the value already stored in touchRect is used as it is.
					input.touchRect = calcTouchRect;
				}
				
				calcTouchRect = input.touchRect;
				// touchRect keeps a top-left origin, as Update does when it flips touch y, but
				// pixelInset counts from the bottom. Example: 500 - 425 - 50 = 25.
				calcTouchRect.y = Screen.height - calcTouchRect.y - calcTouchRect.height*1;
				buttonGUI.texture = input.touchTexture;
				buttonGUI.pixelInset = calcTouchRect;
				
				// Without a touch texture the GUITexture is still created but nothing highlights
				// it, because fI_TouchButton is never added.
				if(input.touchTexture != null)
				{
					fI_TouchButton   fInput_TouchButton = guiObject.AddComponent<fI_TouchButton>();
					fInput_TouchButton.normalTexture = input.touchTexture;
					fInput_TouchButton.hoverTexture = input.touchTextureActive;
					fInput_TouchButton.key = input._inputName;
				}
			}
			else if(input._inputType == inputType._Axis && input._axisType == axisType._VirtualJoystickX || input._inputType == inputType._Axis && input._axisType == axisType._VirtualJoystickY)
			{
				//the virtualJoystick and VirtualTouchPad calculations
				if(input._virtualJoystickType != virtualJoystickType._None)
				{	//normal calculation, translates the 0-1 values in a rect object
					Rect calcTouchRect = new Rect(0,0,0, 0);
					if(input._touchType == touchType._Region)
					{
						if(input._virtualJoystickType == virtualJoystickType._Joystick)
						{
							// The joystick rect flips y to a bottom origin here, while the touch
							// pad rect below keeps it unflipped. initialize is given each one in
							// these coordinates.
							calcTouchRect = new Rect(Screen.width*input.touchRegion.x - Screen.width*input.touchRegion.width*0.5f, Screen.height - (Screen.height*input.touchRegion.y + Screen.height*input.touchRegion.height*0.5f), input.touchRegion.width, input.touchRegion.height);
						}
						else if(input._virtualJoystickType == virtualJoystickType._TouchPad)
						{
							calcTouchRect = new Rect(Screen.width*input.touchRegion.x - Screen.width*input.touchRegion.width*0.5f, Screen.height*input.touchRegion.y - Screen.height*input.touchRegion.height*0.5f, input.touchRegion.width, input.touchRegion.height);
						}
						
						calcTouchRect.width = Screen.width*input.touchRegion.width;
						calcTouchRect.height = Screen.height*input.touchRegion.height;
						
						if(input.contraintProportions)
						{
							calcTouchRect.height = calcTouchRect.width;
						}
						
						input.touchRect = calcTouchRect;
					}
					
					// initialize receives true only for _TouchPad. Any other non-_None type is set
					// up with joystick textures.
					bool touchPad = false;
					if(input._virtualJoystickType == virtualJoystickType._TouchPad)
					{	
						touchPad = true;
						if(input.joystickBGTexture != null)
						{
							// An input texture replaces the script's own texture only when one is
							// assigned. A null texture leaves the script's current one in place.
							input.virtualJoystickScript.touchPadBG = input.joystickBGTexture;
						}
					}
					else
					{	if(input.joystickBGTexture != null)
						{
							input.virtualJoystickScript.joyBG = input.joystickBGTexture;
						}
						
						if(input.joystickKnobTexture_normal != null)
						{
							input.virtualJoystickScript.joyStick_normal = input.joystickKnobTexture_normal;
						}
						
						if(input.joystickKnobTexture_active != null)
						{
							input.virtualJoystickScript.joyStick_active = input.joystickKnobTexture_active;
						}
					}
					
					// virtualJoystickScript must be assigned for every input whose type is not
					// _None, or this line throws.
					input.virtualJoystickScript.initialize(input.touchRect, touchPad);
				}
			}
		}
		
		//restarting the input system: destroying and creating the necesary GUI textures for visualization
		RestartInputs();			
	}
	
	/// <summary>
	/// Every frame each input's _value is written again from its source. Buttons are always 0 or 1,
	/// and axes are dead-zoned and then scaled.
	/// </summary>
	void Update ()
	{
		foreach(inputDefinition input in _inputs)
		{	
			if(input._inputType == inputType._Button  && input._buttonType == buttonType._Keyboard)
			{	//OnDown behaviour for buttons
				if(input._buttonFrequency == buttonFrequency._OnDown)
				{
					// The primary and secondary keys are ORed, so either one triggers the binding.
					if(Input.GetKeyDown(input.primaryKeyCode) || Input.GetKeyDown(input.secondaryKeyCode))
					{
						input._value = 1;
					}
					else
					{
						input._value = 0;
					}
				}
				//OnUp behaviour for buttons
				else if(input._buttonFrequency == buttonFrequency._OnUp)
				{
					if(Input.GetKeyUp(input.primaryKeyCode) || Input.GetKeyUp(input.secondaryKeyCode))
					{
						input._value = 1;
					}
					else
					{
						input._value = 0;
					}
				}
				else
				{
					if(Input.GetKey(input.primaryKeyCode) || Input.GetKey(input.secondaryKeyCode))
					{
						input._value = 1;
					}
					else
					{
						input._value = 0;
					}
				}
			}
			else if(input._inputType == inputType._Button && input._buttonType == buttonType._Controller)
			{
				if(input._buttonFrequency == buttonFrequency._OnDown)
				{//key A OnDown
					if(input._controllerKey == controllerKey.A)
					{
						// Controller buttons map A=0, B=1, X=2, Y=3, LB=4, RB=5, Select=6,
						// Start=7, LS=8 and RS=9. The same table appears in the _OnUp and held
						// branches below.
						if(Input.GetKeyDown(KeyCode.JoystickButton0))
						{
							input._value = 1;
						}
						else
						{
							input._value = 0;
						}
					}//key B OnDown
					else if(input._controllerKey == controllerKey.B)
					{
						if(Input.GetKeyDown(KeyCode.JoystickButton1))
						{
							input._value = 1;
						}
						else
						{
							input._value = 0;
						}
					}//key X OnDown
					else if(input._controllerKey == controllerKey.X)
					{
						if(Input.GetKeyDown(KeyCode.JoystickButton2))
						{
							input._value = 1;
						}
						else
						{
							input._value = 0;
						}
					}//key Y OnDown
					else if(input._controllerKey == controllerKey.Y)
					{
						if(Input.GetKeyDown(KeyCode.JoystickButton3))
						{
							input._value = 1;
						}
						else
						{
							input._value = 0;
						}
					}//key LB OnDown
					else if(input._controllerKey == controllerKey.LB)
					{
						if(Input.GetKeyDown(KeyCode.JoystickButton4))
						{
							input._value = 1;
						}
						else
						{
							input._value = 0;
						}
					}//key RB OnDown
					else if(input._controllerKey == controllerKey.RB)
					{
						if(Input.GetKeyDown(KeyCode.JoystickButton5))
						{
							input._value = 1;
						}
						else
						{
							input._value = 0;
						}
					}//key LS OnDown
					else if(input._controllerKey == controllerKey.LS)
					{
						if(Input.GetKeyDown(KeyCode.JoystickButton8))
						{
							input._value = 1;
						}
						else
						{
							input._value = 0;
						}
					}//key RS OnDown
					else if(input._controllerKey == controllerKey.RS)
					{
						if(Input.GetKeyDown(KeyCode.JoystickButton9))
						{
							input._value = 1;
						}
						else
						{
							input._value = 0;
						}
					}//key Select OnDown
					else if(input._controllerKey == controllerKey.Select)
					{
						if(Input.GetKeyDown(KeyCode.JoystickButton6))
						{
							input._value = 1;
						}
						else
						{
							input._value = 0;
						}
					}//key Start OnDown
					else if(input._controllerKey == controllerKey.Start)
					{
						if(Input.GetKeyDown(KeyCode.JoystickButton7))
						{
							input._value = 1;
						}
						else
						{
							input._value = 0;
						}
					}
					else
					{
						// A controllerKey outside the listed ones always reads 0.
						input._value = 0;
					}
				}
				else if(input._buttonFrequency == buttonFrequency._OnUp)
				{//key A OnUp
					if(input._controllerKey == controllerKey.A)
					{
						if(Input.GetKeyUp(KeyCode.JoystickButton0))
						{
							input._value = 1;
						}
						else
						{
							input._value = 0;
						}
					}//key B OnUp
					else if(input._controllerKey == controllerKey.B)
					{
						if(Input.GetKeyUp(KeyCode.JoystickButton1))
						{
							input._value = 1;
						}
						else
						{
							input._value = 0;
						}
					}//key X OnUp
					else if(input._controllerKey == controllerKey.X)
					{
						if(Input.GetKeyUp(KeyCode.JoystickButton2))
						{
							input._value = 1;
						}
						else
						{
							input._value = 0;
						}
					}//key Y OnUp
					else if(input._controllerKey == controllerKey.Y)
					{
						if(Input.GetKeyUp(KeyCode.JoystickButton3))
						{
							input._value = 1;
						}
						else
						{
							input._value = 0;
						}
					}//key LB OnUp
					else if(input._controllerKey == controllerKey.LB)
					{
						if(Input.GetKeyUp(KeyCode.JoystickButton4))
						{
							input._value = 1;
						}
						else
						{
							input._value = 0;
						}
					}//key RB OnUp
					else if(input._controllerKey == controllerKey.RB)
					{
						if(Input.GetKeyUp(KeyCode.JoystickButton5))
						{
							input._value = 1;
						}
						else
						{
							input._value = 0;
						}
					}//key LS OnUp
					else if(input._controllerKey == controllerKey.LS)
					{
						if(Input.GetKeyUp(KeyCode.JoystickButton8))
						{
							input._value = 1;
						}
						else
						{
							input._value = 0;
						}
					}//key RS OnUp
					else if(input._controllerKey == controllerKey.RS)
					{
						if(Input.GetKeyUp(KeyCode.JoystickButton9))
						{
							input._value = 1;
						}
						else
						{
							input._value = 0;
						}
					}//key Select OnUp
					else if(input._controllerKey == controllerKey.Select)
					{
						if(Input.GetKeyUp(KeyCode.JoystickButton6))
						{
							input._value = 1;
						}
						else
						{
							input._value = 0;
						}
					}//key Start OnUp
					else if(input._controllerKey == controllerKey.Start)
					{
						if(Input.GetKeyUp(KeyCode.JoystickButton7))
						{
							input._value = 1;
						}
						else
						{
							input._value = 0;
						}
					}
					else
					{
						input._value = 0;
					}
				}
				else
				{
					if(input._controllerKey == controllerKey.A)
					{
						if(Input.GetKey(KeyCode.JoystickButton0))
						{
							input._value = 1;
						}
						else
						{
							input._value = 0;
						}
					}
					else if(input._controllerKey == controllerKey.B)
					{
						if(Input.GetKey(KeyCode.JoystickButton1))
						{
							input._value = 1;
						}
						else
						{
							input._value = 0;
						}
					}
					else if(input._controllerKey == controllerKey.X)
					{
						if(Input.GetKey(KeyCode.JoystickButton2))
						{
							input._value = 1;
						}
						else
						{
							input._value = 0;
						}
					}
					else if(input._controllerKey == controllerKey.Y)
					{
						if(Input.GetKey(KeyCode.JoystickButton3))
						{
							input._value = 1;
						}
						else
						{
							input._value = 0;
						}
					}
					else if(input._controllerKey == controllerKey.LB)
					{
						if(Input.GetKey(KeyCode.JoystickButton4))
						{
							input._value = 1;
						}
						else
						{
							input._value = 0;
						}
					}
					else if(input._controllerKey == controllerKey.RB)
					{
						if(Input.GetKey(KeyCode.JoystickButton5))
						{
							input._value = 1;
						}
						else
						{
							input._value = 0;
						}
					}
					else if(input._controllerKey == controllerKey.LS)
					{
						if(Input.GetKey(KeyCode.JoystickButton8))
						{
							input._value = 1;
						}
						else
						{
							input._value = 0;
						}
					}
					else if(input._controllerKey == controllerKey.RS)
					{
						if(Input.GetKey(KeyCode.JoystickButton9))
						{
							input._value = 1;
						}
						else
						{
							input._value = 0;
						}
					}
					else if(input._controllerKey == controllerKey.Select)
					{
						if(Input.GetKey(KeyCode.JoystickButton6))
						{
							input._value = 1;
						}
						else
						{
							input._value = 0;
						}
					}
					else if(input._controllerKey == controllerKey.Start)
					{
						if(Input.GetKey(KeyCode.JoystickButton7))
						{
							input._value = 1;
						}
						else
						{
							input._value = 0;
						}
					}
					else
					{
						input._value = 0;
					}
				}
			}
			else if(input._inputType == inputType._Button  && input._buttonType == buttonType._Mouse)
			{	
				if(input._buttonFrequency == buttonFrequency._OnDown)
				{ //LMB key down
					if(input._mouseButton == mouseButtons.LMB)
					{
						// Unity numbers mouse buttons 0 for left, 1 for right and 2 for middle,
						// which is why MMB uses 2 and RMB uses 1.
						if(Input.GetMouseButtonDown(0))
						{
							input._value = 1;
						}
						else
						{
							input._value = 0;
						}
					}
					else if(input._mouseButton == mouseButtons.MMB)
					{
						if(Input.GetMouseButtonDown(2))
						{
							input._value = 1;
						}
						else
						{
							input._value = 0;
						}
					}
					else if(input._mouseButton == mouseButtons.RMB)
					{
						if(Input.GetMouseButtonDown(1))
						{
							input._value = 1;
						}
						else
						{
							input._value = 0;
						}
					}
				}
				else if(input._buttonFrequency == buttonFrequency._OnUp)
				{
					if(input._mouseButton == mouseButtons.LMB)
					{
						if(Input.GetMouseButtonUp(0))
						{
							input._value = 1;
						}
						else
						{
							input._value = 0;
						}	
					}
					else if(input._mouseButton == mouseButtons.MMB)
					{
						if(Input.GetMouseButtonUp(2))
						{
							input._value = 1;
						}
						else
						{
							input._value = 0;
						}
					}
					else if(input._mouseButton == mouseButtons.RMB)
					{
						if(Input.GetMouseButtonUp(1))
						{
							input._value = 1;
						}
						else
						{
							input._value = 0;
						}
					}
				}
				else
				{
					if(input._mouseButton == mouseButtons.LMB)
					{
						if(Input.GetMouseButton(0))
						{
							input._value = 1;
						}
						else
						{
							input._value = 0;
						}
					}
					else if(input._mouseButton == mouseButtons.MMB)
					{
						if(Input.GetMouseButton(2))
						{
							input._value = 1;
						}
						else
						{
							input._value = 0;
						}
					}
					else if(input._mouseButton == mouseButtons.RMB)
					{
						if(Input.GetMouseButton(1))
						{
							input._value = 1;
						}
						else
						{
							input._value = 0;
						}
					}
				}
			}
			else if(input._inputType == inputType._Button  && input._buttonType == buttonType._Touch)
			{
				
				// Every touch is tested in turn. For _OnDown and _OnUp the first touch that hits the
				// rect sets 1 and ends the test, so a later touch elsewhere does not clear it.
				if(Input.touchCount>0)
				{	
					foreach(Touch touch in Input.touches)
					{
						//if the button is Down onlyOnce
						if(input._buttonFrequency != buttonFrequency._Frame)
						{
							if(input._buttonFrequency == buttonFrequency._OnDown)
							{	
								Vector2 touchcalc = touch.position;
								// Touch positions have a bottom-left origin. Flipping y here puts
								// them in the same top-left space as touchRect.
								touchcalc.y = Screen.height-touchcalc.y;
								
								// _OnDown is 1 only in the frame a finger begins inside the rect.
								if(input.touchRect.Contains(touchcalc)  && touch.phase == TouchPhase.Began)
								{
									input._value = 1;
									break;
								}
								else
								{
									input._value = 0;
								}
							}
							//if the button is Down only in the touchReleased
							else if(input._buttonFrequency == buttonFrequency._OnUp)
							{
								Vector2 touchcalc = touch.position;
								touchcalc.y = Screen.height-touchcalc.y;
								
								// _OnUp is 1 only in the frame a finger lifts inside the rect.
								if(input.touchRect.Contains(touchcalc)  && touch.phase == TouchPhase.Ended)
								{
									input._value = 1;
									break;
								}
								else
								{
									input._value = 0;
								}
							}
						}
						//if the button is tested for multiple pressing
						else
						{
							Vector2 touchcalc = touch.position;
							touchcalc.y = Screen.height-touchcalc.y;

							// With _Frame frequency the finger that starts the press is remembered
							// in touchID, and only a press that begins while _value is 0 is
							// recorded.
							if(input.touchRect.Contains(touchcalc) && touch.phase == TouchPhase.Began && input._value == 0)
							{
								input.touchID = touch.fingerId;
								input._value = 1;
							}
							else //keep the axis pressed continuously if the touch already began on the touch area
							if(input.touchRect.Contains(touchcalc) && input._value != 0)
							{
								input._value = 1;
							}
							//the finger is outside the touch area
							else if(!input.touchRect.Contains(touchcalc))
							{	
								// A press that drifts off the rect stays at 1 while the finger
								// that started it, matched by fingerId, is still among the
								// touches.
								bool   isTouch = false;
								//the input is still pressed even if the finger slides out, as long as the finger that pressed it is down
								foreach( Touch touching in Input.touches)
								{
									if(touching.fingerId == input.touchID)
									{
										isTouch = true;
									}
								}
								
								if(isTouch)
								{
									input._value = 1;
								}
								else
								{	input.touchID = -1;
									input._value = 0;
								}
							}
							//stop the axis if the finger is release from the element
							else
							{
								input.touchID = -1;
								input._value = 0;
							}

							Debug.Log(touch.fingerId);
						}
					}
				}
				else 
				{
					// With no touches at all the press ends and touchID goes back to -1.
					input.touchID = -1;
					input._value = 0;
				}	
			}
			else if(input._inputType == inputType._Axis)
			{
				//Ccontroller left joystick x
				if(input._axisType == axisType._ControllerLeftJoystickX)
				{
					// These names must exist as axes in the project's Input Manager settings.
					// GetAxis throws for a name it does not know.
					input._value = Input.GetAxis("ControllerLS_X");
				}//Ccontroller left joystick y
				else if(input._axisType == axisType._ControllerLeftJoystickY)
				{
					input._value = Input.GetAxis("ControllerLS_Y");
				}//Ccontroller right joystick x
				else if(input._axisType == axisType._ControllerRightJoystickX)
				{
					input._value = Input.GetAxis("ControllerRS_X");
				}//Ccontroller right joystick y
				else if(input._axisType == axisType._ControllerRightJoystickY)
				{
					input._value = Input.GetAxis("ControllerRS_Y");
				}//Ccontroller dpad x
				else if(input._axisType == axisType._ControllerDPadX)
				{
					input._value = Input.GetAxis("ControllerDPad_X");
				}//Ccontroller dpad y
				else if(input._axisType == axisType._ControllerDPadY)
				{
					input._value = Input.GetAxis("ControllerDPad_Y");
				}//Ccontroller triggers(left and right)
				else if(input._axisType == axisType._ControllerTriggers)
				{
					input._value = Input.GetAxis("ControllerTriggers");
				}//Ccontroller left trigger
				else if(input._axisType == axisType._ControllerTrigger_Left)
				{
					// Both triggers share one axis, and the left trigger gives its negative half.
					// Example: -0.6 becomes 0.6, and any value of 0 or more becomes 0.
					input._value = Input.GetAxis("ControllerTriggers");
					if(input._value >= 0)
					{
						input._value = 0;
					}
					else
					{
						input._value*=-1;
					}
				}//Ccontroller right trigger
				else if(input._axisType == axisType._ControllerTrigger_Right)
				{
					// The right trigger keeps only the positive half of the shared axis.
					input._value = Input.GetAxis("ControllerTriggers");
					if(input._value <= 0)
					{
						input._value = 0;
					}
				}
				else if(input._axisType == axisType._MouseX)
				{
					input._value = Input.GetAxis("Mouse_X");
				}
				else if(input._axisType == axisType._MouseY)
				{
					input._value = Input.GetAxis("Mouse_Y");
				}
				else if(input._axisType == axisType._VirtualJoystickX)
				{
					// These read a position the virtual joystick script keeps up to date, so
					// virtualJoystickScript must be set for these axis types.
					input._value = input.virtualJoystickScript.position.x;
				}
				else if(input._axisType == axisType._VirtualJoystickY)
				{
					input._value = input.virtualJoystickScript.position.y;
				}
				else if(input._axisType == axisType._GyroscopeX)
				{	
					// Despite the Gyroscope names, these read the accelerometer through
					// Input.acceleration.
					input._value = Input.acceleration.x;
				}
				else if(input._axisType == axisType._GyroscopeY)
				{	
					input._value = Input.acceleration.y;
				}
				else if(input._axisType == axisType._GyroscopeZ)
				{	
					input._value = Input.acceleration.z;
				}
				else if(input._axisType == axisType._Key)
				{	//keep key pressed, the value is incremented as long as the button is pressed
					// This ramps by fixedDeltaTime once per rendered frame, not per second. With
					// 0.02 it takes 50 frames to go from 0 to 1. The primary key pushes toward +1,
					// and if both keys are held the primary key wins. The ramp is kept in _keyValue,
					// so the dead zone and sensitivity below do not feed back into it.
					if(Input.GetKey(input.primaryKeyCode))
					{
						input._keyValue+=Time.fixedDeltaTime;
						if(input._keyValue>1)
						{
							input._keyValue = 1;
						}
					}
					else if(Input.GetKey(input.secondaryKeyCode))
					{
						input._keyValue-=Time.fixedDeltaTime;
						if(input._keyValue<-1)
						{
							input._keyValue = -1;
						}
					}
					else
					{
						// On release the value moves 0.6 of the way to 0 each frame when
						// fixedDeltaTime is 0.02. Example: 1, then 0.4, then 0.16.
						input._keyValue = Mathf.Lerp(input._keyValue, 0, Time.fixedDeltaTime*30);
					}
					input._value = input._keyValue;
				}
				else if(input._axisType == axisType._mouseScroll)
				{	
					input._value = Input.GetAxis("MouseScroll");
				}

				
				// Any value with a magnitude below deadZone is set to 0, and values outside it are
				// not rescaled. Example with deadZone 0.2: 0.15 becomes 0 and 0.25 stays 0.25.
				if(input._value<0)
				{
					if(input._value>-input.deadZone)
					{
						input._value = 0;
					}
				}
				else if(input._value>0)
				{
					if(input._value<input.deadZone)
					{
						input._value = 0;
					}
				}

				// Sensitivity is applied after the dead zone, and the stored _value keeps the
				// scaled result.
				input._value*=input.sensitivity;
			}
		}//foreach
	}//update

	/// <summary>
	/// Returns the live definition object, so changes made through it affect the next Update. An
	/// unknown name returns null.
	/// </summary>
	public inputDefinition GetInputObject(string key)
	{
		inputDefinition _defineInput;
		
		if(_inputsDict.TryGetValue(key, out _defineInput))
		{	//used to retrieve the full input object containing all input parameters
			return _defineInput;
		}
		
		return null;
	}

	/// <summary>
	/// An unknown name reads 0. flippedAxis only negates the value returned here and leaves the
	/// stored _value as it is.
	/// </summary>
	public float GetInputValue(string key)
	{
		inputDefinition _defineInput;
		
		if(_inputsDict.TryGetValue(key, out _defineInput))
		{	//only the input value is returned
			if(!_defineInput.flippedAxis)
			{
				return _defineInput._value;
			}
			else
			{
				return -_defineInput._value;
			}
		}
		return 0;
	}

	/// <summary>
	/// This is true only when the stored value is exactly 1. Buttons produce exactly 1, but an axis
	/// or a sensitivity other than 1 usually makes this false.
	/// </summary>
	public bool GetInput(string key)
	{
		inputDefinition _defineInput;
		
		if(_inputsDict.TryGetValue(key, out _defineInput))
		{
			if(_defineInput._value == 1)
			{
				return true;
			}	
			else
			{
				return false;
			}
		}
		
		return false;
	}

	/// <summary>
	/// The entry is replaced both in the dictionary and in _inputs, which Update and RestartInputs
	/// iterate.
	/// </summary>
	public void UpdateRuntimeInput(string key, inputDefinition input)
	{
		inputDefinition _defineInput;
		
		if(_inputsDict.TryGetValue(key, out _defineInput))
		{
			_inputsDict.Remove(key);
			_inputsDict.Add(key, input);
			_inputs[_inputs.IndexOf(_defineInput)] = input;
		}
		else
		{
			Debug.LogWarning("Can't overwrite inputDefinition: " + key 
			                 + "; Reason: Can't find key in dictionary;");
		}
		
		RestartInputs();
	}

	public void SaveRuntimePreset(string name)
	{
		// The whole dictionary is serialized, and the result is stored in PlayerPrefs under the
		// preset name, replacing any earlier record with that name.
		PlayerPrefs.SetString(name, Serialization.UnitySerializer.JSONSerialize(_inputsDict));
	}

	public void LoadRuntimePreset(string name)
	{	if(!PlayerPrefs.HasKey(name))
		{
			Debug.Log("Can't load runtime preset: " + name
			          + "; Reason: Can't find PP record with given name;");
			return;
		}
		
		string deserializedString = PlayerPrefs.GetString(name);
		Dictionary<string, inputDefinition> loadedInputs 
			= Serialization.UnitySerializer.JSONDeserialize<Dictionary<string, inputDefinition>>(deserializedString);
		
		// The current bindings are cleared only after the record is found and deserialized, so a
		// missing record leaves them in place.
		_inputsDict.Clear();
		_inputs.Clear();
		
		foreach(string key in loadedInputs.Keys)
		{
			// Entries are keyed again by _inputName rather than by the stored key, so two entries
			// with the same _inputName throw here.
			_inputsDict.Add(loadedInputs[key]._inputName, loadedInputs[key]);
			_inputs.Add(loadedInputs[key]);
		}
		
		RestartInputs();
	}

	public void LoadDefaultPreset(string name)
	{
		bool inspExists = false;

		foreach(inputPreset input in _presets)
		{
			if(input.presetName == name)
			{
				inspExists = true;
				
				// Both collections are cleared only once a preset matches. If no preset matches,
				// the current bindings stay as they are.
				_inputs.Clear();
				_inputsDict.Clear();
				
				foreach(inputDefinition input1 in input._savedInputs)
				{
					// The preset's own objects are added, not copies, so values written in Update
					// also change the objects stored in the preset.
					_inputs.Add(input1);
				}
				
				break;
			}	
		}
		
		if(!inspExists)
		{
			Debug.Log("Can't load default preset: " + name
			          + "; Reason: Reason: Can't find key in dictionary;");
			
			return; 
		}
		//get the values to the new definitions too
		foreach(inputDefinition input2 in _inputs)
		{
			// Two inputs in the preset with the same _inputName make Add throw here.
			_inputsDict.Add(input2._inputName, input2);
		}
		
		RestartInputs();
	}

	/// <summary>
	/// This rebuilds the touch visuals and icons from _inputs. It must run after any change to
	/// bindings or screen size for them to show up.
	/// </summary>
	public void RestartInputs()
	{
		// GetComponentsInChildren also returns this object's own transform, which the name check
		// then skips. A child with the same name as this object is also kept.
		Transform[] objectForDestruction = gameObject.GetComponentsInChildren<Transform>();
		
		foreach(Transform destroy in objectForDestruction)
		{	//destroy all button textures
			if(destroy.name != gameObject.name)
			{
			// Destroy is deferred to the end of the frame, so old and new child objects exist side
			// by side until then.
			Destroy(destroy.gameObject);
			}
		}

		foreach(inputDefinition input in _inputs)
		{	//KeyboardButton icon code
			// The icon follows primaryKeyCode only, whatever the input type, and a key not listed
			// here leaves the previous icon in place. These are separate ifs, so a later match
			// overrides an earlier one.
			if(input.primaryKeyCode == KeyCode.A)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_a) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.B)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_b) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.C)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_c) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.D)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_d) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.E)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_e) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.F)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_f) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.G)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_g) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.H)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_h) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.I)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_i) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.J)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_j) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.K)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_k) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.L)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_l) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.M)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_m) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.N)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_n) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.O)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_o) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.P)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_p) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.R)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_r) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.S)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_s) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.T)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_t) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.U)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_u) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.W)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_w) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.Q)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_q) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.X)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_x) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.Y)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_y) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.Z)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_z) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.Alpha0)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_0) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.Alpha1)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_1) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.Alpha2)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_2) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.Alpha3)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_3) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.Alpha4)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_4) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.Alpha5)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_5) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.Alpha6)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_6) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.Alpha7)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_7) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.Alpha8)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_8) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.Alpha9)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_9) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.F1)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_F1) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.F2)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_F2) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.F3)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_F3) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.F4)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_F4) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.F5)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_F5) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.F6)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_F6) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.F7)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_F7) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.F8)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_F8) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.F9)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_F9) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.F10)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_F10) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.F11)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_F11) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.F12)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_F12) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.Escape)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_ESC) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.Space)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_space) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.LeftAlt)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_leftAlt) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.RightAlt)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_rightAlt) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.LeftControl)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_leftCtrol) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.RightControl)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_rightCtrl) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.LeftShift)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_leftShift) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.RightShift)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_rightShift) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.Tab)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_tab) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.CapsLock)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_caps) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.Backspace)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_backSpace) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.Return)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_enter) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.Keypad0)
			{	//assign the right input texture
				// Keypad0 is given the iconKey_ins path.
				input._inputGUITexture = Resources.Load(iconKey_ins) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.BackQuote)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_apostrophe) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.Minus)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_minus) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.Equals)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_plus) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.Backslash)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_backSlash) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.LeftBracket)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_leftBracket) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.RightBracket)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_rightBracket) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.Comma)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_comma) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.Period)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_dot) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.Semicolon)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_semicolon) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.Quote)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_quote) as Texture2D;
			}
			if(input.primaryKeyCode == KeyCode.Question)
			{	//assign the right input texture
				input._inputGUITexture = Resources.Load(iconKey_question) as Texture2D;
			}

			//controller code
			if(input._inputType == inputType._Button && input._buttonType == buttonType._Controller && input._controllerKey == controllerKey.A)
			{	//copy the texture to the inputTexture
				input._inputGUITexture = Resources.Load(iconJoy_a) as Texture2D;
			}
			if(input._inputType == inputType._Button && input._buttonType == buttonType._Controller && input._controllerKey == controllerKey.X)
			{	//copy the texture to the inputTexture
				input._inputGUITexture = Resources.Load(iconJoy_x) as Texture2D;
			}
			if(input._inputType == inputType._Button && input._buttonType == buttonType._Controller && input._controllerKey == controllerKey.Y)
			{	//copy the texture to the inputTexture
				input._inputGUITexture = Resources.Load(iconJoy_y) as Texture2D;
			}
			if(input._inputType == inputType._Button && input._buttonType == buttonType._Controller && input._controllerKey == controllerKey.B)
			{	//copy the texture to the inputTexture
				input._inputGUITexture = Resources.Load(iconJoy_b) as Texture2D;
			}
			if(input._inputType == inputType._Button && input._buttonType == buttonType._Controller && input._controllerKey == controllerKey.Start)
			{	//copy the texture to the inputTexture
				input._inputGUITexture = Resources.Load(iconJoy_start) as Texture2D;
			}
			if(input._inputType == inputType._Button && input._buttonType == buttonType._Controller && input._controllerKey == controllerKey.Select)
			{	//copy the texture to the inputTexture
				input._inputGUITexture = Resources.Load(iconJoy_select) as Texture2D;
			}
			if(input._inputType == inputType._Button && input._buttonType == buttonType._Controller && input._controllerKey == controllerKey.LB)
			{	//copy the texture to the inputTexture
				input._inputGUITexture = Resources.Load(iconJoy_leftBumper) as Texture2D;
			}
			if(input._inputType == inputType._Button && input._buttonType == buttonType._Controller && input._controllerKey == controllerKey.RB)
			{	//copy the texture to the inputTexture
				input._inputGUITexture = Resources.Load(iconJoy_rightBumper) as Texture2D;
			}
			if(input._inputType == inputType._Button && input._buttonType == buttonType._Controller && input._controllerKey == controllerKey.LS)
			{	//copy the texture to the inputTexture
				input._inputGUITexture = Resources.Load(iconJoy_leftAnalog) as Texture2D;
			}
			if(input._inputType == inputType._Button && input._buttonType == buttonType._Controller && input._controllerKey == controllerKey.RS)
			{	//copy the texture to the inputTexture
				input._inputGUITexture = Resources.Load(iconJoy_rightAnalog) as Texture2D;
			}
			if(input._inputType == inputType._Axis && input._axisType == axisType._ControllerDPadX || input._inputType == inputType._Axis && input._axisType == axisType._ControllerDPadY)
			{	//copy the texture to the inputTexture
				input._inputGUITexture = Resources.Load(iconJoy_arrows) as Texture2D;
			}
			if(input._inputType == inputType._Axis && input._axisType == axisType._ControllerLeftJoystickX || input._inputType == inputType._Axis && input._axisType == axisType._ControllerLeftJoystickY)
			{	//copy the texture to the inputTexture
				input._inputGUITexture = Resources.Load(iconJoy_analogStickLeft) as Texture2D;
			}
			if(input._inputType == inputType._Axis && input._axisType == axisType._ControllerRightJoystickX || input._inputType == inputType._Axis && input._axisType == axisType._ControllerRightJoystickY)
			{	//copy the texture to the inputTexture
				input._inputGUITexture = Resources.Load(iconJoy_analogStickRight) as Texture2D;
			}
			if(input._inputType == inputType._Axis && input._axisType == axisType._ControllerTriggers)
			{	//copy the texture to the inputTexture
				input._inputGUITexture = Resources.Load(iconJoy_triggers) as Texture2D;
			}
			if(input._inputType == inputType._Axis && input._axisType == axisType._ControllerTrigger_Left)
			{	//copy the texture to the inputTexture
				input._inputGUITexture = Resources.Load(iconJoy_leftTrigger) as Texture2D;
			}
			if(input._inputType == inputType._Axis && input._axisType == axisType._ControllerTrigger_Right)
			{	//copy the texture to the inputTexture
				input._inputGUITexture = Resources.Load(iconJoy_rightTrigger) as Texture2D;
			}

			//mouse icons
			if(input._inputType == inputType._Button && input._buttonType == buttonType._Mouse && input._mouseButton == mouseButtons.LMB)
			{	//copy the texture to the inputTexture
				input._inputGUITexture = Resources.Load(iconMouse_LMB) as Texture2D;
			}
			if(input._inputType == inputType._Button && input._buttonType == buttonType._Mouse && input._mouseButton == mouseButtons.MMB)
			{	//copy the texture to the inputTexture
				input._inputGUITexture = Resources.Load(iconMouse_MMB) as Texture2D;
			}
			if(input._inputType == inputType._Button && input._buttonType == buttonType._Mouse && input._mouseButton == mouseButtons.RMB)
			{	//copy the texture to the inputTexture
				input._inputGUITexture = Resources.Load(iconMouse_RMB) as Texture2D;
			}
			if(input._inputType == inputType._Axis && input._axisType == axisType._MouseX || input._inputType == inputType._Axis && input._axisType == axisType._MouseY)
			{	//copy the texture to the inputTexture
				input._inputGUITexture = Resources.Load(iconMouse_move) as Texture2D;
			}

			//initializing the touch buttons
			if(input._inputType == inputType._Button && input._buttonType == buttonType._Touch)
			{	//create a game object that holds the GUITexture and the TouchButton scripts
				GameObject guiObject = new GameObject(input._inputName + "_guiObject");
				guiObject.transform.parent = transform;
				guiObject.transform.localPosition = Vector3.zero;
				guiObject.transform.localScale = Vector3.zero;
				
				GUITexture buttonGUI = guiObject.AddComponent<GUITexture>();
				
				//touch region calculation, calculates a Rect from 0-screenWidth/0-ScreenHeight 
				Rect calcTouchRect = new Rect(0,0,0, 0);
				if(input._touchType == touchType._Region)
				{	//normal calculation, translates the 0-1 values in a rect object
					calcTouchRect = new Rect(Screen.width*input.touchRegion.x - Screen.width*input.touchRegion.width*0.5f, Screen.height*input.touchRegion.y - Screen.height*input.touchRegion.height*0.5f, input.touchRegion.width, input.touchRegion.height);
					calcTouchRect.width = Screen.width*input.touchRegion.width;
					calcTouchRect.height = Screen.height*input.touchRegion.height;

					if(input.contraintProportions)
					{
						calcTouchRect.height = calcTouchRect.width;
					}

					input.touchRect = calcTouchRect;
				}
				
				calcTouchRect = input.touchRect;
				calcTouchRect.y = Screen.height - calcTouchRect.y - calcTouchRect.height*1;
				buttonGUI.texture = input.touchTexture;
				buttonGUI.pixelInset = calcTouchRect;
				
				if(input.touchTexture != null)
				{
					fI_TouchButton fInput_TouchButton = guiObject.AddComponent<fI_TouchButton>();
					fInput_TouchButton.normalTexture = input.touchTexture;
					fInput_TouchButton.hoverTexture = input.touchTextureActive;
					fInput_TouchButton.key = input._inputName;
				}
			}
			else if(input._inputType == inputType._Axis && input._axisType == axisType._VirtualJoystickX || input._inputType == inputType._Axis && input._axisType == axisType._VirtualJoystickY)
			{
				//the virtualJoystick and VirtualTouchPad calculations
				if(input._virtualJoystickType != virtualJoystickType._None)
				{	//normal calculation, translates the 0-1 values in a rect object
					Rect calcTouchRect = new Rect(0,0,0, 0);
					if(input._touchType == touchType._Region)
					{
						if(input._virtualJoystickType == virtualJoystickType._Joystick)
						{
							calcTouchRect = new Rect(Screen.width*input.touchRegion.x - Screen.width*input.touchRegion.width*0.5f, Screen.height - (Screen.height*input.touchRegion.y + Screen.height*input.touchRegion.height*0.5f), input.touchRegion.width, input.touchRegion.height);
						}
						else if(input._virtualJoystickType == virtualJoystickType._TouchPad)
						{
							calcTouchRect = new Rect(Screen.width*input.touchRegion.x - Screen.width*input.touchRegion.width*0.5f, Screen.height*input.touchRegion.y - Screen.height*input.touchRegion.height*0.5f, input.touchRegion.width, input.touchRegion.height);
						}
						
						calcTouchRect.width = Screen.width*input.touchRegion.width;
						calcTouchRect.height = Screen.height*input.touchRegion.height;
						
						if(input.contraintProportions)
						{
							calcTouchRect.height = calcTouchRect.width;
						}
						
						input.touchRect = calcTouchRect;
					}
					
					bool touchPad = false;
					if(input._virtualJoystickType == virtualJoystickType._TouchPad)
					{	
						touchPad = true;
						if(input.joystickBGTexture != null)
						{
							input.virtualJoystickScript.touchPadBG = input.joystickBGTexture;
						}
					}
					else
					{	if(input.joystickBGTexture != null)
						{
							input.virtualJoystickScript.joyBG = input.joystickBGTexture;
						}
						
						if(input.joystickKnobTexture_normal != null)
						{
							input.virtualJoystickScript.joyStick_normal = input.joystickKnobTexture_normal;
						}
						
						if(input.joystickKnobTexture_active != null)
						{
							input.virtualJoystickScript.joyStick_active = input.joystickKnobTexture_active;
						}
					}
					
					input.virtualJoystickScript.initialize(input.touchRect, touchPad);
				}
			}
		}
	}

	/// <summary>
	/// An unknown name returns null, and so does an input whose icon failed to load.
	/// </summary>
	public Texture2D inputIcon(string key)
	{
		inputDefinition _defineInput;
		if(_inputsDict.TryGetValue(key, out _defineInput))
		{	//the icon texture of the input is returned
			return _defineInput._inputGUITexture;
		}
		
		return null;
	}
}

/// <summary>
/// A named set of definitions that LoadDefaultPreset copies by reference into the live lists.
/// </summary>
[System.Serializable]
public class inputPreset
{
	public  string          presetName;
	public  List<inputDefinition>   _savedInputs = new List<inputDefinition>();
}
