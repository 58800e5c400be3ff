/*
 * Deactivates its GameObject unless the current difficulty in HM_settings appears in
 * _difficulties. The check runs in Start, or, while a save is loading, when HM_saveGameManager
 * raises OnGameLoaded.
 */
using UnityEngine;

public class HM_difficultyDependedObject : MonoBehaviour {

	public difficulty[] _difficulties;

	void OnEnable () {

		HM_saveGameManager.instance.OnGameLoaded += OnGameLoaded;

	}

	void OnDisable () {
		
		HM_saveGameManager.instance.OnGameLoaded -= OnGameLoaded;
		
	}

	void Start () {

		if (HM_saveGameManager.instance.isLoading) {
			return;
		}

		test ();

	}

	private void OnGameLoaded () {

		test ();

	}

	/// <summary>
	/// With an empty _difficulties array nothing matches and the object is always deactivated.
	/// </summary>
	private void test () {

		bool _result = false;

		foreach (difficulty _check in _difficulties) {
			if (_check == HM_settings.instance._difficulty) {
				_result = true;
			}
		}

		if (!_result) {
			gameObject.SetActive (false);
		}

	}


}
