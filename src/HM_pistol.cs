using UnityEngine;

/// <summary>
/// On the gun's weapon pawn, so it only acts while the gun is in hand.
/// </summary>
public class HM_pistol : MonoBehaviour {

	public int clipSize = 8;
	public int clip = 8;
	/// <summary>
	/// Rounds left outside the clip.
	/// </summary>
	public int ammunition = 16;
	public int damage = 25;
	public float range = 100f;

	void Update () {
		if (HM_playerManager.instance.isPaused || HM_playerManager.instance.cinematicMode || HM_fileBook.instance.opened) {
			return;
		}

		HM_pawnInterpolate hands = HM_pawnInterpolate.instance;
		// The hands must be free.
		if (hands.isUsing || hands.isFiring || hands.isReloading || hands.changingItem) {
			return;
		}

		if (InputManager.instance.GetInputValue("Fire") == 1 && clip > 0) {
			fire(hands);
		}
		else if (InputManager.instance.GetInputValue("Reload") == 1 && clip < clipSize && ammunition > 0) {
			hands.StartCoroutine(hands.reload(this));
		}
	}

	void fire (HM_pawnInterpolate hands) {
		clip --;

		Transform cam = Camera.main.transform;
		RaycastHit hit;
		if (Physics.Raycast(cam.position, cam.forward, out hit, range, HM_physicWalk.rayMask)) {
			HM_healtObject target = hit.collider.GetComponent<HM_healtObject>();
			if (target != null) {
				target.takeDamage(damage);
			}
			HM_decalManager.instance.spawnDecal(hit.point, hit.normal, hit.collider.GetComponent<HM_material>(), hit.collider.transform);
		}

		hands.StartCoroutine(hands.fire());
	}

	/// <summary>
	/// Fills the clip from the ammunition left; called by HM_pawnInterpolate.reload at the clip's end.
	/// </summary>
	public void executeReload () {
		int take = Mathf.Min(clipSize - clip, ammunition);
		clip += take;
		ammunition -= take;
	}
}
