/*
 * Scales the attached Light by a player-set power level and by a battery that loses one unit every
 * batteryConsumeDelay seconds during active play. Reload removes one adventure item named
 * "Battery" and starts HM_pawnInterpolate.changeBattery; executeReload refills the battery to
 * batteryCapacity and clears the reloading flag. Start sets the drain interval from the
 * difficulty, and OnDisable copies the charge to HM_saveGameManager.
 */
using UnityEngine;
using System.Collections;

public class HM_flashlight : MonoBehaviour {

	public static HM_flashlight instance;


	private Light myLight;
	float basicIntensity;
	private bool reloading = false;
	private float powerMultiplier = 1.0f;

	private int batteryCapacity = 100;
	public int currentBatteryCapacity = 100;
	private float batteryConsumeDelay = 5f;


	// Use this for initialization
	void Start () {
		instance = this;
		myLight = gameObject.GetComponent <Light>();
		if (myLight == null) {
			// Without a Light this component removes itself, though instance is already set.
			Destroy(this);
			return;
		}
		basicIntensity = myLight.intensity;

		// Drain intervals are 5, 4, 3 and 1 seconds, so a full battery of 100 lasts about 400
		// seconds on Normal.
		if (HM_settings.instance._difficulty == difficulty.Easy) {
			batteryConsumeDelay = 5;
		} if (HM_settings.instance._difficulty == difficulty.Normal) {
			batteryConsumeDelay = 4;
		} if (HM_settings.instance._difficulty == difficulty.Hard) {
			batteryConsumeDelay = 3;
		} if (HM_settings.instance._difficulty == difficulty.Paranormal) {
			batteryConsumeDelay = 1;
		}

	}

	void OnEnable () {
		StartCoroutine (flashlightCounter ());
	}

	void OnDisable () {
		HM_saveGameManager.instance.localBatteryCurrentCapacity = currentBatteryCapacity;
	}
	
	// Update is called once per frame
	void Update () {

		if (HM_playerManager.instance.cinematicMode || HM_playerManager.instance.isPaused  || HM_fileBook.instance.opened) {
			return;
		}

		// Each frame adds the flashlightPower input times 0.1, and the result is clamped to the
		// range 0 to 1.
		powerMultiplier += (InputManager.instance.GetInputValue ("flashlightPower") * 0.1f);

		if (powerMultiplier < 0 ) {
			powerMultiplier = 0;
		}

		if (powerMultiplier > 1 ) {
			powerMultiplier = 1;
		}

		// With basicIntensity 2, power 0.5 and 40 charge, intensity is 2 × 0.5 × 0.4 = 0.4.
		myLight.intensity = basicIntensity * powerMultiplier * (currentBatteryCapacity * 0.01f);

		if (InputManager.instance.GetInputValue ("Reload") != 0) {
			reloadBattery();
		}


	}

	private void reloadBattery () {
		// While reloading is true, no further battery is removed until executeReload runs.
		if (!reloading) {
			bool result = false;
			foreach (adventureItem _item in HM_playerManager.instance.availableAdventureItems.Values) {
				if (_item.name == "Battery") {
					HM_playerManager.instance.removeAdventureItem(_item);
					result = true;
					break;
				}
			}
			if (result) {
				reloading = true;
				StartCoroutine (HM_pawnInterpolate.instance.changeBattery(this));
			} else {
				Debug.Log ("Can't reload! No batteries!");
				HM_3DHUD.instance.displayDialog ("I don't have batteries.", 3f);
			}
		}
	}

	public void executeReload () {
		currentBatteryCapacity = batteryCapacity;
		reloading = false;
	}

	private IEnumerator flashlightCounter () {

		// Draining starts one second after enable and waits for any save loading to finish.
		yield return new WaitForSeconds (1f);

		while (HM_saveGameManager.instance.isLoading) {
			yield return null;
		}
		while (true) {
			while (HM_playerManager.instance.cinematicMode || HM_playerManager.instance.isPaused || HM_fileBook.instance.opened) {
				yield return null;
			}
			currentBatteryCapacity --;
			
			// Repeats the reload hint on each drain tick while currentItem is 3, charge is below
			// 15 and adventure item key 8 is held.
			if (HM_playerManager.instance.currentItem == 3 && currentBatteryCapacity < 15) {
				adventureItem tmpI = new adventureItem ();
				HM_playerManager.instance.availableAdventureItems.TryGetValue(8, out tmpI);
				if (tmpI != null) {
					HM_3DHUD.instance.displayHint ("to change batteries", "Reload", 3f);
				}
			}
			
			// Charge is clamped at zero, so the light goes dark but never gets a negative
			// intensity.
			if (currentBatteryCapacity < 0) {
				currentBatteryCapacity = 0;
			}
			yield return new WaitForSeconds (batteryConsumeDelay);
		}
	}
}
