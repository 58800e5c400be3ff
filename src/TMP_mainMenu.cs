using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Panels faded together, shown while currMenu equals relatedID. The default -9 is never assigned
/// to currMenu here, so an unset socket always fades out.
/// </summary>
[System.Serializable]
public class panelSocket{

	//The id of the panel grouo to which this belongs
	public int relatedID = -9;
	public List<UIPanel> panels = new List<UIPanel>();
}

/// <summary>
/// Main menu: cross-fades panel groups and handles quit, resolution confirm or revert, the
/// save-state list and loading.
/// </summary>
public class TMP_mainMenu : MonoBehaviour {

	public static TMP_mainMenu instance;

	public AudioClip mainMenuBG;
	//--------------------------


	//Sub-menu system

	//Is a panel switch animation running, and its progress
	private bool blending;
	/// <summary>
	/// Fade factor. It grows 0.6 per second from 0, so a switch takes about 1.7 seconds.
	/// </summary>
	private float blender;

	/// <summary>
	/// -1 shows no panel group. The other values set here are 1, 6, 7, 8 and 9.
	/// </summary>
	public int currMenu = -1;

	public List<panelSocket> panelSockets = new List<panelSocket>();

	//Other settings here:
	public string LevelToLoad = string.Empty;

	void Start () {
		instance = this;

		//Play dynamic soundtrack
		if (soundPlayer.instance != null){

			soundPlayer.instance.playSound(mainMenuBG, soundPlayer.instance.defaultSettings, Vector3.zero, true, true);
		}


		//Reset menu
		currMenu = -1;

		//Disable panel socktes
		foreach (panelSocket socket in panelSockets){

			foreach (UIPanel panel in socket.panels){
				panel.alpha = 0;
			}
		}

		//Let mouse be mouse
		Screen.showCursor = true;

		//Allow NGUI to react on events
		UICamera.allowInput = true;

	}

	

	void Update () {

		//First, handle panel switching
		if (blending){

			//Handle alphas
			foreach (panelSocket socket in panelSockets){

				// Each frame lerps from the current alpha with a growing factor, so every panel
				// lands exactly on 1 or 0 once blender reaches 1.
				foreach (UIPanel panel in socket.panels){
					//Blend in only the panels belonging to the current menu
					if (socket.relatedID == currMenu){

						//Blend in - however grayish it may seem from the outside
						panel.alpha = Mathf.Lerp(panel.alpha, 1f, blender);
					}

					//Other panels must be blended out to transparent
					else{
						// Equals alpha times (1 - blender), so alpha 0.8 at blender 0.25 becomes
						// 0.6.
						panel.alpha = Mathf.Lerp(  0f , panel.alpha, 1-(blender)  );
					}
				}
			}

			//Terminate animation
			if (blender >=1){
				// Checked before the increment, so the last pass runs with blender at 1 or more
				// and sets exact target alphas.
				blending = false;
			}

			//Continue animation
			blender += 0.6f * Time.deltaTime;;
		}


						//Handle escape events
		//Handle pausing
				if (InputManager.instance.GetInputValue("Pause") != 0 || InputManager.instance.GetInputValue("menuBack") !=0) {
			//Change menu
			currMenu= -1;
			// Pause or menuBack hides every panel and selects selectIfCancel, repeating each frame
			// the input stays non-zero.
			blendMenus();

			
			//Set currently selected object as selectIfCancel
			UICamera.selectedObject = selectIfCancel.gameObject;
			
		}	
		
	}

	//==methods===- to call from outside
	//New game
	public IEnumerator newGame(){

		//Disable Interface - so when user tries to skip the dialog, it doesn't skip it
		UICamera.allowInput = false;

		//Fade out
		HM_screenFader.instance.setDamageMask(new Color(0,0,0,1), 1);

		//Wait for it
		while (HM_screenFader.instance.fading){
			// 00_playerInit loads only after the fader stops fading. UI input stays off meanwhile,
			// so clicks cannot interrupt it.
			yield return null;
		}



		//Now, Prepare player for challenges ahead
		Application.LoadLevel("00_playerInit");

	}

	//Switch two menu panels
	//Menus blend
	public void blendMenus(){
		//Start blending
		blending = true;

		//Reset blender
		blender = 0f;
	}

	//===sub-menu methods=======
	//Play panel
	//--Quit panel
	//Resolution accept
	public HM_resolutionAcceptMenu resAcceptMenu;
	/// <summary>
	/// Application.Quit does nothing in the editor, hence the log.
	/// </summary>
	public void quitYes(){
		//Quit
		Application.Quit();
		Debug.Log("App terminated. Doesn't work in editor");
	}
	public void quitNo(){
		//Do nothing
		Debug.Log("Quit canceled.");

		//Set current menu
		currMenu = -1;

		//Start animation
		blendMenus();
	}

	//Options panel
	public UIPopupList resPopupList;
	/// <summary>
	/// Applies the chosen resolution fullscreen and shows panel 6. The coroutine is started by name
	/// so acceptRes and restoreResolution can stop it with the same string.
	/// </summary>
	public void setResolution(){
		//get refference to new resolution
		resolutionSetting newRes = HM_settings.instance.getResolution(HM_settings.instance._gameSettings.currentResolutonID);

		//Apply it
		Screen.SetResolution(newRes.screenWidth,newRes.screenHeight, true);

		//Start corutine that counts to 10 and sets last resolution back, if we don't hear from player
		resAcceptMenu.StartCoroutine("countToAccept");

		//Give permision to do a resolution restore if reuqired
		resAcceptMenu.shouldRestore=true;

		//New menu
		currMenu=6;

		//Blend menus
		blendMenus();


	}
	//-Resolution accept events
	public void acceptRes(){
		//Stop counting
		resAcceptMenu.StopCoroutine("countToAccept");

		//Do not restore resolution on options panel desctruction
		resAcceptMenu.shouldRestore=false;

		//Reset checking anyway
		resAcceptMenu.isCounting=false;

		//New menu - go back to main 
		currMenu=1;

		//Blend menus
		blendMenus();
	}
	/// <summary>
	/// The id is reverted before it is read, so the popup, the screen and the saved file all get
	/// latestResolutionID.
	/// </summary>
	public void restoreResolution(){
		//Stop counting
		resAcceptMenu.StopCoroutine("countToAccept");

		//Reset counter
		resAcceptMenu.isCounting=false;

		//Re-set current resolution
		HM_settings.instance._gameSettings.currentResolutonID = HM_settings.instance._gameSettings.latestResolutionID;

		//Set settings to dirty
		HM_settings.instance.dirtyValues = true;

		//Get reference to last resolution option
		resolutionSetting newRes = HM_settings.instance.getResolution(HM_settings.instance._gameSettings.currentResolutonID);

		//Change displayed setting
		resPopupList.setSelection(HM_settings.instance._gameSettings.currentResolutonID);

		//Apply it
		Screen.SetResolution(newRes.screenWidth,newRes.screenHeight, true);

		//Re-write settings file
		HM_settings.instance.save();



		//Go baqck in menus
		//New menu
		currMenu=1;
		
		//Blend menus
		blendMenus();
	}
	//Load panel
	public UIGrid loadButtonsGrid;
	/// <summary>
	/// Template button. It shows the first save state, is cloned for the rest and is never
	/// destroyed.
	/// </summary>
	public GameObject firstButton;

	//Controls to select depending on the situation
	public UIButtonKeys selectIfNoGameStates;
	public UIButtonKeys selectIfGameStates;
	public UIButtonKeys selectIfCancel;

	//Temporary button lits
	public List<GameObject> currentButtons = new List<GameObject>();
	/// <summary>
	/// With no save states this switches to panel 8 and returns before old buttons are removed.
	/// </summary>
	public void generateSaveStateButtons(){
		//First, refresh save states from DATA
		HM_saveGameManager.instance.refreshSavedStatesList();

		//If there are no saved states, jump to alert menu
		if (HM_saveGameManager.instance.saveStates.Count == 0){
			//Set current menu
			currMenu = 8;
			
			//Start animation
			blendMenus();

			//Set default control
			UICamera.selectedObject = selectIfNoGameStates.gameObject;
			return;
		}

		//If there are, generate buttons. Make a bool that ensures that the only present button is a clone and not THE generated one
		bool firstGenerated = true;

		//Remove any previously generated buttons
		foreach (GameObject button in currentButtons){

			//If it's not the original
			if (button != firstButton){
				//Destroy it
				Destroy (button);

			}
		}

		//CleanThe button list
		currentButtons.Clear();

		//Then, start generating
		int index = 1;
		// The first record reuses firstButton and later ones are clones numbered from 2, so three
		// records give firstButton, state2 and state3.
		foreach (saveStateRecord record in HM_saveGameManager.instance.saveStates){

			//We must set the first button to first save state
			if (firstGenerated){

				//Get labels
				UILabel label;

				//Name
				label = firstButton.transform.Find("bL").GetComponent<UILabel>();

				//Display proper name
				label.text = record.name;

				//Date
				label = firstButton.transform.Find("date").GetComponent<UILabel>();

				//Display proper date
				label.text = record.date;

				//Say that we won't generate a clone anymore
				firstGenerated = false;

				//Transfer reference through the button list
				currentButtons.Add(firstButton);
			}

			//Else, generate normally
			else{

				//But before all the OTHER, update the number
				index++;

				//Generate
				GameObject copy = Instantiate(firstButton,firstButton.transform.position, firstButton.transform.rotation) as GameObject;

				//Rename
				copy.name = "state"+index;

				//Add as child to the grid
				copy.transform.parent = loadButtonsGrid.gameObject.transform;

				//Rescale
				copy.transform.localScale = new Vector3(1,1,1);

				//Get labels
				UILabel label;

				//Name
				label = copy.transform.Find("bL").GetComponent<UILabel>();

				//Display proper name
				label.text = record.name;

				//Date
				label = copy.transform.Find("date").GetComponent<UILabel>();

				//Display proper date
				label.text = record.date;

				//Add new generated button to  button list as well
				currentButtons.Add (copy);

			}
		}

		//Set up load buttons up and down buttons according to buttons to arrange them in list having possibility to scroll through
		foreach (GameObject button in currentButtons){

			//Get reference to buttonKeys
			UIButtonKeys reference = button.GetComponentInChildren<UIButtonKeys>();

			//Get index
			int i = currentButtons.IndexOf(button);

			//Prepare quick indexes
			int plusID = i+1;
			// The first button gets no up target and the last none down, so navigation stops at
			// both ends.
			int minusID = i-1;

			//Do not calculate this for the first button
			if (i>0){

				//Set correct up pointer
				reference.selectOnUp = currentButtons[minusID].GetComponentInChildren<UIButtonKeys>();
			}

			//Do the opposite for the last one
			if (i  < (currentButtons.Count - 1)){
				//Set correct down pointer
				reference.selectOnDown = currentButtons[plusID].GetComponentInChildren<UIButtonKeys>();
			}
		}

		//Generating done. Now, delay the repositioning of the grid for one frame so buttons get enough time to Instantiate
		StartCoroutine(repos());

		//Revert control to first button
		UICamera.selectedObject = selectIfGameStates.gameObject;
	}
	//--Delayed table updating---
	IEnumerator repos(){

		//Delay
		yield return null;


		//Re-position table
		loadButtonsGrid.Reposition();

		//Update center on child, again if neceaasasy:
		loadButtonsGrid.GetComponentInChildren<UICenterOnChild>().updateTable();

	}
	//--Load panel events
	public void askForLoad(string name){
		//Go into ask panel
		currMenu = 9;

		//Blend in
		blendMenus();

		//Set state to load
		HM_saveGameManager.instance.stateToLoad = name;

		Debug.Log ("Asking for "+name+ " save state.");
	}
	/// <summary>
	/// Input is disabled and all panels fade out before QuickLoadGame loads the name stored by
	/// askForLoad.
	/// </summary>
	public void loadYes(){

		//Disable continuing
		UICamera.allowInput = false;



		//Go to no panel
		currMenu = -1;

		//Blend in
		blendMenus();

		//If we said yes, go to load game
		HM_saveGameManager.instance.QuickLoadGame(HM_saveGameManager.instance.stateToLoad);

	}
	public void loadNo(){

		//Set state to load
		HM_saveGameManager.instance.stateToLoad = string.Empty;

		//Go back to main panel
		currMenu = 7;
		
		//Blend in
		blendMenus();
	}
}
