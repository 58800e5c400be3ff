using UnityEngine;

/// <summary>
/// On the main camera: turns with the look axes (the player's body takes the yaw), follows _camPos
/// and turns toward alternateCamPos while one is set and the hands can use or are using.
/// </summary>
public class HM_MouseLook : MonoBehaviour {

	public static HM_MouseLook instance;

	/// <summary>
	/// Where the camera rests; not a child of the camera. Moved by the hands' recoil, it eases back
	/// to its own resting place.
	/// </summary>
	public Transform _camPos;
	public Transform alternateCamPos;

	public float sensitivity = 5f;
	public float minPitch = -80f;
	public float maxPitch = 80f;
	public float followSpeed = 10f;

	private Vector3 camPosRest;
	private Vector3 kick;
	private float kickSpeed;

	void Awake () {
		instance = this;
	}

	void Start () {
		camPosRest = _camPos.localPosition;
	}

	/// <summary>
	/// A rotation kick in degrees that eases back at speed.
	/// </summary>
	public void wobble (float x, float y, float z, float speed) {
		kick += new Vector3(x, y, z);
		kickSpeed = speed;
	}

	void Update () {
		// The angles are read back each frame, so other turns (LookAt, the host's aim) hold.
		Vector3 e = transform.eulerAngles - kick;
		kick = Vector3.Lerp(kick, Vector3.zero, Time.deltaTime * kickSpeed);

		if (!HM_playerManager.instance.isPaused && !HM_playerManager.instance.cinematicMode) {
			e.y += InputManager.instance.GetInputValue("lookX") * sensitivity;
			e.x -= InputManager.instance.GetInputValue("lookY") * sensitivity;
			HM_playerManager.instance.transform.rotation = Quaternion.Euler(0f, e.y, 0f);
		}

		e.x = e.x % 360f;
		if (e.x > 180f) e.x -= 360f;
		if (e.x < -180f) e.x += 360f;
		Quaternion rot = Quaternion.Euler(Mathf.Clamp(e.x, minPitch, maxPitch), e.y, 0f);

		// HM_usableItem keeps alternateCamPos when looked away from within 2 m; only canUse is cleared.
		bool handsOnItem = HM_pawnInterpolate.instance.canUse || HM_pawnInterpolate.instance.isUsing;
		if (handsOnItem && alternateCamPos != null && alternateCamPos.position != transform.position) {
			rot = Quaternion.Slerp(rot, Quaternion.LookRotation(alternateCamPos.position - transform.position), Time.deltaTime * followSpeed * 0.5f);
		}

		transform.rotation = Quaternion.Euler(rot.eulerAngles + kick);

		_camPos.localPosition = Vector3.Lerp(_camPos.localPosition, camPosRest, Time.deltaTime * followSpeed * 0.5f);
		transform.position = Vector3.Lerp(transform.position, _camPos.position, Time.deltaTime * followSpeed);
	}
}
