using UnityEngine;
using System.Collections;

public class TMP_playerInit : MonoBehaviour {

	private bool levelReady;
	private bool loadNow;

	public AudioClip menuBGToStop;

	//dev level to load
	public string levelToLoadName = "01_haunt";
	/// <summary>
	/// Skipped entirely while a save is loading.
	/// </summary>
	IEnumerator Start () {

		//Test if we aren't loading and skip this
		if (HM_saveGameManager.instance.isLoading)
			yield break;

		yield return new WaitForSeconds(1);

		// ep_01 to ep_06 map to scene names. Any other value is loaded as a scene name unchanged.
		string tmpS = HM_settings.instance.levelToLoad;

		//temporary level things
		if (tmpS == "ep_01") 
				tmpS = "01_haunt";
		if (tmpS == "ep_02") 
				tmpS = "02_";
		if (tmpS == "ep_03") 
				tmpS = "03_";
		if (tmpS == "ep_04") 
				tmpS = "04_";
		if (tmpS == "ep_05") 
				tmpS = "05_";
		if (tmpS == "ep_06") 
				tmpS = "06_";

		AsyncOperation loading = Application.LoadLevelAsync(tmpS);
		
		while (!loading.isDone){

			//Stop the song
			soundPlayer.instance.stopSoundSmoothly(menuBGToStop);

			yield return null;
		}
		
	}
	
}
