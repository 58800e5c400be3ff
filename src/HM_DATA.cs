/*
 * Holds the weapon, adventure and file item catalogues and indexes each one by ID in a dictionary
 * at Start. The component persists across scenes. After each scene load or saved-game load, it
 * looks up weapon pawns in the scene by name and deactivates the ones it finds newly. It
 * subscribes once to the save manager's game-loaded event, from whichever of enable or level load
 * first finds that manager.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class weaponItem
{
	//	Info
	public int ID;
	public bool available;
	public string name;
	public string description;
	
	public string buttonKey;
	public string animationKey;
	
	//	Weapon Pawn
	public string weaponPawnNameToFind = String.Empty;
	public GameObject weaponPawn;
	
	//	Inventory Icon
	public string iconResource = String.Empty;
	
	public int whenCollected_switchID = -1;
	public int whenCollected_switchValue;
	
	public int whenUsed_switchID = -1;
	public int whenUsed_switchValue;
}

[Serializable]
public class adventureItem
{
	//	Info
	public int ID;
	public bool available;
	
	public string name;
	public string description;
	
	public int count = 1;
	
	//	Adventure Pawn
	public GameObject itemPawn;
	
	//	Inventory Icon
	public string iconResource = String.Empty;
	
	public int whenCollected_switchID = -1;
	public int whenCollected_switchValue;
	
	public int whenUsed_switchID = -1;
	public int whenUsed_switchValue;
}
	
[Serializable]
public class fileItem 
{
	//	Info
	public int ID;
	public string name;
	public string text;
	
	//	File Icon
	public string textureResource = String.Empty;
	public bool available;
	
	public int whenCollected_switchID = -1;
	public int whenCollected_switchValue;
	
	public int whenUsed_switchID = -1;
	public int whenUsed_switchValue;
}
	
[Serializable]
public class HM_DATA : MonoBehaviour 
{
	
	
	public static HM_DATA instance;
	
	public weaponItem[] weaponItems;
	
	/// <summary>
	/// Empty until Start fills it from weaponItems; it holds the same objects as the array, since
	/// weaponItem is a class.
	/// </summary>
	public Dictionary<int, weaponItem> runtimeWeaponItems = new Dictionary<int, weaponItem>();
	
	public adventureItem[] adventureItems;
	
	public Dictionary<int, adventureItem> runtimeAdventureItems = new Dictionary<int, adventureItem>();
	
	public fileItem[] fileItems;
	
	public Dictionary<int, fileItem> runtimeFileItems = new Dictionary<int, fileItem>();
	
	
	private void OnEnable()
	{
		if(HM_saveGameManager.instance != null)
		{
			isListening = true;
			HM_saveGameManager.instance.OnGameLoaded += OnGameLoaded;
		}
	}
	
	private void OnDisable()
	{
		isListening = false;
		if(HM_saveGameManager.instance != null)
			HM_saveGameManager.instance.OnGameLoaded -= OnGameLoaded;
	}
	
	private void Start()
	{
		instance = this;
		
		DontDestroyOnLoad(this);
		
		// Dictionary.Add throws on a repeated ID, which ends Start at that item and leaves the
		// later items unindexed.
		foreach(adventureItem item in adventureItems)
			runtimeAdventureItems.Add(item.ID, item);
			
		foreach(weaponItem item in weaponItems)
			runtimeWeaponItems.Add(item.ID, item);
		
		foreach(fileItem item in fileItems)
			runtimeFileItems.Add(item.ID, item);
	}
	
	/// <summary>
	/// Guards against subscribing twice; OnEnable may run before the save manager exists, so a
	/// later level load subscribes instead.
	/// </summary>
	public bool isListening;
	
	private void OnLevelWasLoaded()
	{	
		if(HM_saveGameManager.instance != null)
		{
			if(!isListening)
			{
				isListening = true;
				HM_saveGameManager.instance.OnGameLoaded += OnGameLoaded;
			}
		}
		
		// While a save is being loaded, the pawn search is left to OnGameLoaded.
		if(HM_saveGameManager.instance != null && HM_saveGameManager.instance.isLoading)
			return;
		
		foreach(weaponItem item in this.runtimeWeaponItems.Values)
		{
			if(item.weaponPawnNameToFind != String.Empty)
			{
				// A pawn is searched for only when it has a name and no live reference, for
				// example after the previous scene's object was destroyed.
				if(item.weaponPawn == null)
				{
					item.weaponPawn = GameObject.Find(item.weaponPawnNameToFind);
					if(item.weaponPawn != null)
						item.weaponPawn.SetActiveRecursively(false);
				}
			}
		}
	}
	
	void OnGameLoaded()
	{
		// Pawns for weapons the player owns are re-linked and left active; the catalogue pass
		// below then links and hides any other pawn that is still missing.
		foreach(weaponItem item in HM_playerManager.instance.availableWeaponItems.Values)
		{
			if(item.weaponPawnNameToFind != String.Empty)
				item.weaponPawn = GameObject.Find(item.weaponPawnNameToFind);
		}
		
		foreach(weaponItem item in this.runtimeWeaponItems.Values)
		{
			if(item.weaponPawnNameToFind != String.Empty)
			{
				if(item.weaponPawn == null)
				{
					item.weaponPawn = GameObject.Find(item.weaponPawnNameToFind);
					if(item.weaponPawn != null)
						item.weaponPawn.SetActiveRecursively(false);
				}
			}
		}
	}
}
