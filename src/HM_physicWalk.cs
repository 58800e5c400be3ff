using UnityEngine;

/// <summary>
/// On PLAYER: walks the rigidbody with the move axes in the body's facing and keeps grounded.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class HM_physicWalk : MonoBehaviour {

	/// <summary>
	/// Skips Ignore Raycast (2), the player (10, as HM_AI_generic's sight line implies) and the
	/// trigger volumes (11, as actionUseHelper's ray does).
	/// </summary>
	public const int rayMask = ~((1 << 2) | (1 << 10) | (1 << 11));

	public float walkSpeed = 3f;
	public float sprintSpeed = 6f;
	/// <summary>
	/// Length of the ray down from the object's position: just past the bottom of its collider.
	/// </summary>
	public float groundDistance = 1.1f;

	public bool grounded;

	void FixedUpdate () {
		RaycastHit hit;
		grounded = Physics.Raycast(transform.position, -Vector3.up, out hit, groundDistance, rayMask);

		// The ground's material gives the footstep sound.
		if (grounded && HM_materialManager.instance != null) {
			HM_material mat = hit.collider.GetComponent<HM_material>();
			if (mat != null && HM_materialManager.instance.materials[mat.materialID]._footstepSound != null) {
				HM_playerManager.instance.footstepSound = HM_materialManager.instance.materials[mat.materialID]._footstepSound;
			}
		}

		if (HM_playerManager.instance.isPaused || HM_playerManager.instance.cinematicMode) {
			rigidbody.velocity = Vector3.zero;
			return;
		}

		Vector3 forward = transform.forward;
		forward.y = 0f;
		forward.Normalize();
		Vector3 move = forward * InputManager.instance.GetInputValue("moveY") + Vector3.Cross(Vector3.up, forward) * InputManager.instance.GetInputValue("moveX");
		if (move.magnitude > 1f) {
			move.Normalize();
		}
		move *= InputManager.instance.GetInputValue("Sprint") != 0 ? sprintSpeed : walkSpeed;

		rigidbody.velocity = new Vector3(move.x, rigidbody.velocity.y, move.z);
	}
}
