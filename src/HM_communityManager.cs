using UnityEngine;

/// <summary>
/// Stands in for the platform's achievement service, which is not rebuilt here: an achievement is
/// recorded once in PlayerPrefs and logged.
/// </summary>
public class HM_communityManager : MonoBehaviour {

	public static HM_communityManager instance;

	// Awake, not Start, as the other managers.
	void Awake () {
		instance = this;

		DontDestroyOnLoad(this);
	}

	public void submitAchivement (int id) {
		string key = "achievement_" + id;
		if (PlayerPrefs.GetInt(key, 0) == 1)
			return;

		PlayerPrefs.SetInt(key, 1);
		PlayerPrefs.Save();
		Debug.Log("Achievement unlocked: " + id);
	}
}
