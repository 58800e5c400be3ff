/*
 * Drives the pause menu. currMenu holds the ID of the screen to show: -1 for closed, 0 for the
 * main pause screen, 1 for quit confirmation, 2 for overwrite confirmation, 3 for the save list
 * and 4 for episode finished. Update watches the player's pause state and opens or closes the menu
 * once per change. Each button handler sets currMenu and then calls blendMenus, which restarts a
 * fade. During the fade, panels whose socket relatedID matches currMenu rise to full alpha and all
 * other panels fade out. generateSaveStateButtons rebuilds the list of save-state buttons from the
 * save manager, cloning firstButton as a template.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HM_ingameMenuNGUI : MonoBehaviour {
	
	public static HM_ingameMenuNGUI instance;
	
	private bool blending = false;
	
	private float blender = 0f;
	
	public GameObject menuRoot;
	
	public ScreenOverlay soFX;

	/// <summary>
	/// Compared against each panelSocket.relatedID, so no panel matches while the value is -1.
	/// </summary>
	public int currMenu = -1;
	
	public List <panelSocket> panelSockets = new List <panelSocket> ();
	
	/// <summary>
	/// Edge flag, so the open and close branches in Update each run once per pause change and not
	/// every frame.
	/// </summary>
	private bool menuOpened;
	
	/// <summary>
	/// Empty means no overwrite is pending; overwriteYes does nothing in that case.
	/// </summary>
	private string saveStateNameToSave = string.Empty;
	
	#region savestate display
	
	public UILabel saveGameLabel;
	public UIGrid loadButtonsGrid;
	public GameObject firstButton;
	public List <GameObject> currentButtons = new List <GameObject>();
	
	public UIButtonKeys selectIfGameStates;
	
	public UIButtonKeys resumeSaveGameMenu;
	
	public UIButtonKeys selectOnStart;
	
	public UIButtonKeys selectOnEpisodeFinished;
	#endregion
	
	void Start () {
		
		instance = this;
		
		currMenu = -1;
		
		foreach(panelSocket ps in panelSockets){
			
			foreach (UIPanel p in ps.panels) {
				
				// Every panel starts hidden before any fade.
				p.alpha = 0f;
				
			}
			
		}
		
		generateSaveStateButtons ();
		
		Screen.showCursor = false;
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if (HM_playerManager.instance.isPaused == true && menuOpened == false) {
			
			Screen.showCursor = true;
			
			// Keeps the save list (3) or the episode-finished screen (4) when they were set before
			// the pause, as revealSaveGameMenu does; otherwise the menu opens on screen 0.
			if (currMenu != 3 && currMenu != 4) {
				
				currMenu = 0;
				
				UICamera.selectedObject = selectOnStart.gameObject;
			
			}
			
			if (currMenu == 4) {
				
				UICamera.selectedObject = selectOnEpisodeFinished.gameObject;
				
			}
			
			blendMenus ();
			
			soFX.enabled = true;
			
			menuOpened = true;
			
			UICamera.allowInput = true;
			
		}
		
		else if (HM_playerManager.instance.isPaused == false && menuOpened == true) {
			
			Screen.showCursor = false;
			
			currMenu = -1;
			
			blendMenus ();
			
			soFX.enabled = false;
			
			menuOpened = false;
			
			UICamera.allowInput = false;
			
		}
		
		if (blending == true) { //alpha blending
			
			foreach (panelSocket ps in panelSockets) {
					
				foreach (UIPanel p in ps.panels) {
				
					if (ps.relatedID == currMenu) {
						
						// blender grows by 2 per second, so a fade takes about half a second.
						p.alpha = Mathf.Lerp (p.alpha, 1f, blender);
							
					}
					
					else {
						
						// As blender approaches 1, the factor 1 - blender approaches 0, which
						// pulls alpha down to 0.
						p.alpha = Mathf.Lerp (0f, p.alpha, 1f - blender);
						
					}
					
				}
				
			}	
			
			// This check runs after the lerps, so the last pass uses blender >= 1 and the alphas
			// end at exactly 1 or 0.
			if (blender >= 1f) {
					
				blending = false;
					
			}
				
			blender += 2f * Time.deltaTime;
		
		}
		
	}
	
	/// <summary>
	/// Callers set currMenu first; the fade then targets the new screen.
	/// </summary>
	public void blendMenus () {
		
		blending = true;
		
		blender = 0f;
		
	}
	
	//QUIT FUNCTIONS
	public void askForQuit () {
		
		currMenu = 1;
			
		blendMenus ();
		
	}
	
	public void quitNo () {
		
		currMenu = 0;
		
		blendMenus ();
		
	}
	
	public void quitYes () {
		
		Debug.Log ("Quit to Main Menu");
		
		// Leaves the game by loading the scene named 00_reset.
		Application.LoadLevel("00_reset");
		
	}
	
	////////////////////////////////////////
	
	//RESUME FUNCTIONS
	
	public void resumeGame () {
	
		HM_playerManager.instance.togglePause ();
		
	}

	//////////////////////////////////////
	
	//SAVE SYSTEM	
	
	public void createNewSave () {
		
		// The new save takes its name from the label's current text; the list is then rebuilt so
		// it appears.
		HM_saveGameManager.instance.QuickSaveGame(saveGameLabel.text);
		
		generateSaveStateButtons();
		
	}
	
	public void askForOverwrite (string saveName) {
		
		currMenu = 2;
		
		blendMenus ();
		
		Debug.Log (saveName);
		
		saveStateNameToSave =  saveName;
		
	}
	
	public void overwriteYes () {
		
		if (saveStateNameToSave == string.Empty) {
			
			return;
			
		}
		
		HM_saveGameManager.instance.QuickSaveGame(saveStateNameToSave);
		
		currMenu = 3;
		
		blendMenus ();
		
	}
	
	public void overwriteNo () {
		
		saveStateNameToSave = string.Empty;
		
		currMenu = 3;
		
		blendMenus ();
		
	}
	
	public void revealSaveGameMenu () {
		
		// The pause is toggled before currMenu becomes 3, and Update's open branch keeps the 3.
		HM_playerManager.instance.togglePause();
		
		currMenu = 3;
		
		blendMenus ();
		
		generateSaveStateButtons();

		
	}
	
	//Dinamically generate save and loading buttons depending on the gameStates in the cur savegame
	public void generateSaveStateButtons(){
		
		HM_saveGameManager.instance.refreshSavedStatesList();
		
		// When there are no states, the template is hidden and the method returns before any
		// buttons are cleared or relinked.
		if (HM_saveGameManager.instance.saveStates.Count == 0) {
			
			firstButton.SetActive(false);
			
			return;
			
		}
		
		else {
			
			firstButton.SetActive(true);
			
		}
		
		
		bool first = true;
		// firstButton serves as the template and shows the first record, so only clones are
		// destroyed.
		foreach(GameObject go in currentButtons){
			
			if (go != firstButton) {
				
				Destroy(go);
				
			}
			
		}
		
		currentButtons.Clear();
		
		// Clones are named from 2 upward, for example state2 and state3, because the template
		// holds record 1.
		int iterator = 1;
		foreach(saveStateRecord state in HM_saveGameManager.instance.saveStates){
			
			if (first) {
				
				UILabel l = firstButton.transform.Find("bL").GetComponent<UILabel>();
				
				l.text = state.name;
				
				l = firstButton.transform.Find("date").GetComponent<UILabel>();
				
				l.text = state.date;
				
				first = false;
				
				currentButtons.Add(firstButton);
				
			}
			
			else {
				
				iterator ++;
				
				GameObject gO = Instantiate(firstButton, firstButton.transform.position, firstButton.transform.rotation) as GameObject;
				
				gO.name = "state"+iterator;
				
				gO.transform.parent = loadButtonsGrid.gameObject.transform;
				
				// Changing the parent keeps the world scale, so the local scale is reset to 1
				// under the grid.
				gO.transform.localScale = new Vector3 (1f,1f,1f);
				
				UILabel l = gO.transform.Find("bL").GetComponent<UILabel>();
				
				l.text = state.name;
				
				l = gO.transform.Find("date").GetComponent<UILabel>();
				
				l.text = state.date;
				
				currentButtons.Add(gO);
				
			}
			
		}
		
		//key navigation between the buttons
		foreach (GameObject go in currentButtons) {
			
			UIButtonKeys key = go.GetComponentInChildren<UIButtonKeys>();
			
			int index = currentButtons.IndexOf(go);
			
			int next = index + 1;
			int last = index - 1;
			
			// Builds the up/down chain between buttons; the first button's up link is left as it
			// was.
			if (index>0) {
			
				key.selectOnUp = currentButtons[last].GetComponentInChildren<UIButtonKeys>();
			
			}
			
			if (index < currentButtons.Count - 1) {
			
				key.selectOnDown = currentButtons[next].GetComponentInChildren<UIButtonKeys>();
			
			}
			
			else {
				
				// Moving down from the last button goes to the resume button.
				key.selectOnDown = resumeSaveGameMenu;
				
			}
			
		}
		
		// Destroy only takes effect at the end of the frame, so the grid is repositioned one frame
		// later, when the old clones are gone.
		StartCoroutine (repos());
		
		UICamera.selectedObject = selectIfGameStates.gameObject;
		
	}
	
	IEnumerator repos () {
		
		// Waits one frame.
		yield return 0;
		
		loadButtonsGrid.Reposition ();
		
		loadButtonsGrid.GetComponentInChildren<UICenterOnChild> ().updateTable ();
		
	}
	
	//////////////////////////////////////
	
}
