/*
 * Runs a 3D inventory and document viewer that the inventory input toggles once isFileAvailable is
 * set. Each time it opens, setup rebuilds a grid of maxItems clones of buttonObject and fills them
 * first with weapons, then with adventure items, from HM_playerManager. While the book is open,
 * Update grows the selected button, moves the selection at most once per 0.3 seconds, pages
 * collected files onto sharedFileMaterial and equips a selected weapon on Action. updateTexts
 * shows the selected entry's name and description and is the only place that sets canEquip.
 */
using UnityEngine;
using System.Collections.Generic;

[SerializeAll]
public class HM_fileBook : MonoBehaviour {
	
	public static HM_fileBook instance;
	
	/// <summary>
	/// The grid has rowCount columns, so 12 items with 6 per row make two rows.
	/// </summary>
	public int maxItems = 12;
	public int rowCount = 6;
	public float horizontalOffset = 0.1f;
	public float verticalOffset = 0.1f;
	
	public bool opened = false;
	
	public GameObject buttonObject;
	
	[DoNotSerialize]
	private List<GameObject> buttons = new List<GameObject>();
	public int selectedItem = 0;
	
	private Vector3 baseButtonScale;
	private Vector3 enlargedButtonScale;
	
	public float selectedItemScale = 1.5f;
	
	public TextMesh itemName;
	public TextMesh itemDescription;
	
	public Material sharedFileMaterial;

	public Light inventory3DLight;

	/// <summary>
	/// Seconds left before another selection move is accepted.
	/// </summary>
	private float changeItemCooldown;
	
	/// <summary>
	/// Keeps the close sound silent for the first close, which Start makes.
	/// </summary>
	private bool initClose = true;

	void Start () {
		instance = this;
		
		setup ();
		close ();
		
		// Read after setup, which deactivates buttonObject but leaves its scale unchanged.
		baseButtonScale = buttonObject.transform.localScale;
		enlargedButtonScale = baseButtonScale * selectedItemScale;
		
		// Runs after setup's printSelectedFile, so the page stays blank until the book is opened
		// or a file is paged.
		sharedFileMaterial.mainTexture = Resources.Load ("Pages/page_clear") as Texture2D;
		
		
	}
	
	void Update () {

		if (!isFileAvailable) {
			return;
		}

		if (InputManager.instance.GetInputValue ("inventory") ==1) {
			if (HM_pawnInterpolate.instance.isUsing || HM_pawnInterpolate.instance.isReloading || HM_pawnInterpolate.instance.isFiring || HM_playerManager.instance.cinematicMode || HM_playerManager.instance.isPaused) {
				return;
			}
			if (!opened) {
				setup ();
				// Rebuilding on every open keeps the icons and item counts current.
				open ();
			} else {
				close ();
			}
		}
		
		if (!opened) {
			return;
		}
		
		foreach (GameObject _button in buttons) {
			if (buttons.IndexOf (_button) == selectedItem) {
				_button.transform.localScale = Vector3.Lerp (_button.transform.localScale, enlargedButtonScale, Time.deltaTime * 5f);
			} else {
				_button.transform.localScale = Vector3.Lerp (_button.transform.localScale, baseButtonScale, Time.deltaTime * 5f);
			}
		}
		
		if (changeItemCooldown <= 0f) {
			// Next with value 1 or previous with value -1 both move forward, so either sign of the
			// axis works.
			if (InputManager.instance.GetInputValue("next") ==1 || InputManager.instance.GetInputValue("previous") == -1) {
				selectedItem ++;
				if (selectedItem >= buttons.Count) {
					selectedItem = 0;
				}
				updateTexts ();
				changeItemCooldown = 0.3f;
			}
			
			if (InputManager.instance.GetInputValue("previous") ==1 || InputManager.instance.GetInputValue("next") == -1) {
				selectedItem --;
				if (selectedItem < 0) {
					selectedItem = buttons.Count - 1;
				}
				updateTexts ();
				changeItemCooldown = 0.3f;
			}
			
			if (InputManager.instance.GetInputValue("up") ==1 || InputManager.instance.GetInputValue("down") == -1) {
				selectedItem -= rowCount;
				if (selectedItem < 0) {
					// With 12 items and 6 per row, moving up from 2 gives -4, then -4 + 12 = 8,
					// the same column in the bottom row.
					selectedItem += (rowCount * (maxItems/rowCount));
				}
				updateTexts ();
				changeItemCooldown = 0.3f;
			}
			
			if (InputManager.instance.GetInputValue("down") ==1 || InputManager.instance.GetInputValue("up") == -1) {
				selectedItem += rowCount;
				if (selectedItem >= buttons.Count) {
					// Moving down from 8 gives 14, then 14 - 12 = 2, the same column in the top
					// row.
					selectedItem -= (rowCount * (maxItems/rowCount));
				}
				updateTexts ();
				changeItemCooldown = 0.3f;
			}
		}
		
		changeItemCooldown -= 1f * Time.deltaTime;
		
		if (InputManager.instance.GetInputValue("filePrevious") ==1 ) {
			selectedFile --;
			if (selectedFile < 0) {
				selectedFile = 0;
			}
			printSelectedFile ();
		}
		
		if (InputManager.instance.GetInputValue("fileNext") ==1 ) {
			selectedFile ++;
			// Paging stops at the ends without wrapping; with no files, moving from -1 goes to 0
			// and back to -1, which printSelectedFile ignores.
			if (selectedFile >= HM_playerManager.instance.availableFileItems.Count) {
				selectedFile--;
			}
			printSelectedFile ();
		}
		
		// Only weapon buttons (type 0) equip: the book closes and the button's id becomes the
		// current item.
		if (InputManager.instance.GetInputValue("Action") == 1 && canEquip) {
			HM_inventoryButton button = buttons[selectedItem].GetComponent <HM_inventoryButton>();
			if (button.type == 0) {
				close();
				HM_playerManager.instance.currentItem = button.id;
				HM_playerManager.instance.setItem();
			}
		}
		
		
	}

	public void open () {

		if (!isFileAvailable) {
			return;
		}

		opened = true;

		// Opening plays the single clip backwards from its end and closing plays it forwards from
		// its start, so the clip's forward motion is the closing.
		animation[animation.clip.name].normalizedTime = 1f;
		animation[animation.clip.name].speed = -1f;
		animation.Play ();

		inventory3DLight.enabled = true;

		if (openSFX != null) {
			soundPlayer.instance.playSound (openSFX, soundPlayer.instance.defaultSettings, transform.position);
		}

	}

	public void close () {

		opened = false;

		animation[animation.clip.name].normalizedTime = 0f;
		animation[animation.clip.name].speed = 1f;
		animation.Play ();

		inventory3DLight.enabled = false;

		if (closeSFX != null && !initClose) {
			soundPlayer.instance.playSound (closeSFX, soundPlayer.instance.defaultSettings, transform.position);
		} else {
			initClose = false;
		}

	}

	public int selectedFile = 0;

	private void setup () {
		selectedItem = 0;
		// Selects the newest file, which is last in the list; with no files it is -1.
		selectedFile = HM_playerManager.instance.availableFileItems.Count - 1;
		printSelectedFile();
		
		foreach (GameObject _button in buttons) {
			Destroy (_button);
		}
		
		buttons.Clear ();
		
		// The template is switched on so its clones start active and is switched off again after
		// the loop.
		buttonObject.SetActiveRecursively (true);
		
		Vector3 localScale = buttonObject.transform.localScale;
		int x = 0;
		int y = 0;
		
		for (int i = 1; i <= maxItems; i++) {
			
			GameObject newButton = Instantiate (buttonObject, Vector3.zero, buttonObject.transform.rotation) as GameObject;
			
			newButton.transform.parent = transform;
			newButton.transform.localPosition = buttonObject.transform.localPosition;
			newButton.transform.localScale = localScale;
			// Column x and row y offset each clone along its own local axes; with rowCount 6, the
			// seventh clone gets x 0 and y 1.
			newButton.transform.Translate (new Vector3(horizontalOffset * x, verticalOffset * y, 0f)); 
			newButton.renderer.material.mainTexture = Resources.Load ("Icons/ico_empty") as Texture2D;
			
			newButton.AddComponent<HM_inventoryButton>();
			
			buttons.Add (newButton);
			
			x ++;
			if (x >= rowCount) {
				x = 0;
				y++;
			}
			
		}
		
		buttonObject.SetActiveRecursively (false);
		
		int z = 0;
		
		// Weapons fill the first slots, then adventure items; items beyond maxItems get no slot.
		foreach (weaponItem _item in HM_playerManager.instance.availableWeaponItems.Values) {
			if (z >= buttons.Count) break;
			// Weapons named "NONE" are skipped and take no slot.
			if (_item.name != "NONE") {
				buttons[z].renderer.material.mainTexture = Resources.Load (_item.iconResource) as Texture2D;
				
				HM_inventoryButton button = buttons[z].GetComponent <HM_inventoryButton>();
				
				button.type = 0;
				button.id = _item.ID;
				
				z++;
			}
		}
		
		foreach (adventureItem _item in HM_playerManager.instance.availableAdventureItems.Values) {
			if (z >= buttons.Count) break;
			
			GameObject _button = buttons[z];
			
			_button.renderer.material.mainTexture = Resources.Load (_item.iconResource) as Texture2D;
			
			HM_inventoryButton button = buttons[z].GetComponent <HM_inventoryButton>();
			
			button.type = 1;
			button.id = _item.ID;
			
			// The count label is the first TextMesh found under the button.
			_button.GetComponentInChildren <TextMesh> ().text = "" + HM_playerManager.instance.availableAdventureItems[button.id].count;
			
			z++;
		}

		updateTexts ();
		
	}
	
	private void printSelectedFile () {
		if (selectedFile >= 0) {
			sharedFileMaterial.mainTexture = Resources.Load (HM_playerManager.instance.availableFileItems[selectedFile].textureResource) as Texture2D;
		}
	}
	
	/// <summary>
	/// Gates both Update and open; nothing in this component sets it.
	/// </summary>
	public bool isFileAvailable = false;
	
	private bool canEquip = false;
	public GameObject[] equipHint;
	
	private void updateTexts () {
		
		HM_inventoryButton button = buttons[selectedItem].GetComponent <HM_inventoryButton>();
		
		if (button.id == -1) {
			itemName.text = string.Empty;
			itemDescription.text = string.Empty;
			canEquip = false;
			foreach (GameObject _hint in equipHint) {
				_hint.SetActiveRecursively (false);
			}
			return;
		}
		
		
		if (button.type == 1) {
			itemName.text = HM_DATA.instance.adventureItems[button.id].name;
			// A "$" in the description is replaced by HM_codeTerminalMaster's current password.
			if (HM_DATA.instance.adventureItems[button.id].description.Contains ("$")) {
				string _description = HM_DATA.instance.adventureItems[button.id].description.Replace ("$", "" + HM_codeTerminalMaster.instance.password);
				itemDescription.text = _description;
			} else {
				itemDescription.text = HM_DATA.instance.adventureItems[button.id].description;
			}
			canEquip = false;
			foreach (GameObject _hint in equipHint) {
				_hint.SetActiveRecursively (false);
			}
		} else if (button.type == 0) {
			itemName.text = HM_DATA.instance.weaponItems[button.id].name;
			itemDescription.text = HM_DATA.instance.weaponItems[button.id].description;
			canEquip = true;
			foreach (GameObject _hint in equipHint) {
				_hint.SetActiveRecursively (true);
			}
		}
		
	}
	
	public AudioClip openSFX = null;
	public AudioClip closeSFX = null;
}
