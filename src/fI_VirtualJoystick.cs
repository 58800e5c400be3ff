using UnityEngine;

/// <summary>
/// A touch that begins inside the area drives position: as a joystick its offset from the area's centre
/// scaled to -1..1, as a touch pad its movement since the last frame in pixels; (0, 0) when no touch holds it.
/// </summary>
public class fI_VirtualJoystick : MonoBehaviour {

	public Texture2D joyBG;
	public Texture2D joyStick_normal;
	public Texture2D joyStick_active;
	public Texture2D touchPadBG;

	public Vector2 position;

	Rect area;
	bool touchPad;
	int fingerID = -1;
	Vector2 lastPosition;

	/// <summary>
	/// InputManager passes a joystick's area with a bottom-left origin (as touch positions) and a touch
	/// pad's with a top-left origin.
	/// </summary>
	public void initialize (Rect _area, bool _touchPad) {
		area = _area;
		touchPad = _touchPad;
		fingerID = -1;
		position = Vector2.zero;
	}

	void Update () {
		position = Vector2.zero;

		foreach (Touch touch in Input.touches) {
			Vector2 p = touch.position;
			if (touchPad)
				p.y = Screen.height - p.y;

			if (fingerID == -1 && touch.phase == TouchPhase.Began && area.Contains(p)) {
				fingerID = touch.fingerId;
				lastPosition = touch.position;
			}
			if (touch.fingerId != fingerID)
				continue;

			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
				break;

			if (touchPad) {
				position = touch.position - lastPosition;
				lastPosition = touch.position;
			} else {
				position.x = Mathf.Clamp((p.x - area.center.x) / (area.width * 0.5f), -1f, 1f);
				position.y = Mathf.Clamp((p.y - area.center.y) / (area.height * 0.5f), -1f, 1f);
			}
			return;
		}
		fingerID = -1;
	}
}
