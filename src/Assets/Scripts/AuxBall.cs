/*
 * When the ball enters this trigger it is moved 1.5 units sideways: toward +x if the parent's x
 * scale is positive, and toward −x otherwise.
 */
using UnityEngine;

public class AuxBall : MonoBehaviour {

	private GameObject balon;
	private Rigidbody2D cuerpo;
	private float pading = 1.5f;

	// Use this for initialization
	void Start () {
		balon = GameObject.FindGameObjectWithTag("Balon");
		cuerpo = transform.parent.gameObject.GetComponent<Rigidbody2D>();
	}

	void OnTriggerEnter2D (Collider2D coll) {
		if (coll.gameObject.tag == "Balon") {
			if (transform.parent.localScale.x > 0) {
				balon.transform.position = new Vector2 (balon.transform.position.x + pading, balon.transform.position.y);
			} else {
				balon.transform.position = new Vector2 (balon.transform.position.x - pading, balon.transform.position.y);
			}
		} 

	}
}
