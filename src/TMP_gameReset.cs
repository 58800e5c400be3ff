using UnityEngine;

/// <summary>
/// Destroy takes effect at frame end, so these instance references stay usable until 00_gameInit
/// loads.
/// </summary>
public class TMP_gameReset : MonoBehaviour {

	// Use this for initialization
	void Start () {

		//Pause player
		HM_playerManager.instance.isPaused = true;

		//Destroy stuff
		Object.Destroy(HM_playerManager.instance.gameObject);

		//Destroy data
		Object.Destroy(HM_DATA.instance.gameObject);

		//Destroy fader
		Object.Destroy(HM_screenFader.instance.gameObject);

		//Destroy sound player
		Object.Destroy(soundPlayer.instance.gameObject);

		//Destroy input manager
		Object.Destroy(InputManager.instance.gameObject);

		//Destroy UI root
		Object.Destroy(GameObject.Find("UI Root (2D)"));

		//Destroy 3Dhud
		Object.Destroy(HM_3DHUD.instance.gameObject);

		//Destroy the crosshair
		Object.Destroy(GameObject.Find("crosshair"));

		//Load init
		Application.LoadLevel("00_gameInit");


		//That's all folks
	}
	

}
