/*
 * Enables porteria's colliderCanasta for 2 seconds each time the ball enters this trigger while
 * moving downward, with negative y velocity.
 */
using UnityEngine;

public class ValidadrCanasta : MonoBehaviour {

	public PorteriaYoMing porteria;
	Rigidbody2D balon;
	bool cd;
	void Start () {
	
	}

	void OnTriggerEnter2D(Collider2D coll){
		if (coll.tag == "Balon" && cd == false) {
			balon = coll.gameObject.GetComponent<Rigidbody2D> ();
			if (balon.velocity.y < 0) {
				porteria.colliderCanasta.enabled = true;
				Invoke ("DesactivarCollider", 2);
			}
		}
	}

	void DesactivarCollider(){
		porteria.colliderCanasta.enabled = false;
	}
}
