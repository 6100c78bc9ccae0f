/*
 * Grows a player's head over time. Start takes child 1 of child 3 as the head, clears child 3's
 * own sprite and drops the head to y -1.99. Each frame, while the head's x scale is at most 3, the
 * head moves down and grows. The circle collider on child 3 shifts and widens to follow it.
 */
using UnityEngine;

public class DynamicZamo : MonoBehaviour {

	public GameObject cabeza;

	SpriteRenderer sprite;
	CircleCollider2D collider;

	float velocity = 0.04f;

	void Start() {
		cabeza = transform.GetChild (3).GetChild (1).gameObject;
		transform.GetChild (3).GetComponent<SpriteRenderer> ().sprite = null;
		sprite = cabeza.GetComponent<SpriteRenderer> ();
		collider = transform.GetChild (3).GetComponent<CircleCollider2D> ();

		cabeza.transform.localPosition = new Vector2 (0, -1.99f);
	}

	void Update() {

		// Scale rises by 0.04 per second, so each extra unit of scale takes 25 seconds.
		if (cabeza.transform.localScale.x <= 3f) {
			cabeza.transform.localPosition = new Vector2 (cabeza.transform.localPosition.x, cabeza.transform.localPosition.y - velocity * Time.deltaTime);
			collider.offset = new Vector2 (0.2f, collider.offset.y + (velocity / 1.3f) * Time.deltaTime);
			collider.radius = collider.radius + (velocity / 1.35f) * Time.deltaTime;
			cabeza.transform.localScale = new Vector2 (cabeza.transform.localScale.x + velocity * Time.deltaTime, cabeza.transform.localScale.y + velocity * Time.deltaTime);
		}
	}
}
