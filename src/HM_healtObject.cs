/*
 * Tracks health for a breakable object: damage lowers currentHealth and, at half or less, swaps
 * primaryRenderer for halfHealthObject. Update calls kill once health reaches zero. kill spawns
 * replacementObject at the same pose and deactivates the object. All methods are virtual so
 * subclasses can replace them.
 */
using UnityEngine;

[SerializeAll]
public class HM_healtObject : MonoBehaviour {

	public int maxHealth = 100;
	private int currentHealth;
	public Renderer primaryRenderer;
	public Renderer halfHealthObject;

	public GameObject replacementObject;

	public virtual void Start () {
		currentHealth = maxHealth;
	}
	
	public virtual void Update () {
		if (currentHealth <= 0) {
			kill ();
		}
	}

	public virtual void takeDamage (int dmg) {
		currentHealth -= dmg;
		// Integer division: maxHealth 100 swaps at 50 or less, and maxHealth 5 at 2 or less.
		if (currentHealth <= maxHealth / 2 && halfHealthObject != null) {
			primaryRenderer.enabled = false;
			halfHealthObject.enabled = true;
		}

	}

	public virtual void restoreHealth (int dmg) {
		// Has no upper bound at maxHealth and never swaps the renderers back.
		currentHealth += dmg;
	}

	public virtual void kill () {
		if (replacementObject != null) {
			Instantiate (replacementObject, transform.position, transform.rotation);
		}
		// Deactivation also stops Update, so kill runs once per activation.
		gameObject.SetActiveRecursively (false);
	}
}
