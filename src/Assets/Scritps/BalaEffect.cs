/*
 * A shotgun pellet is fired left with a large force and no rotation. It calls Dracula(12) and
 * Sangrar on the first player it touches and is destroyed at once. A hit on anything except the
 * second player, a platform or the ball also destroys it.
 */
using UnityEngine;

public class BalaEffect : MonoBehaviour {
	
	private float force;  
	private bool choque;
	private Jugador p1;
	private BoxCollider2D collider;

	void Start () {

		force = 25700; //		ANGLE =10	 // FUERZA = 25.7K
		GetComponent<Rigidbody2D> ().AddForce (new Vector2 (-force, 10f));
		collider = GetComponent<BoxCollider2D> ();
		// With no hit, Sacudir fires after one second and the pellet is destroyed 0.1 seconds
		// later.
		Invoke ("Sacudir",1f);
		GetComponent<Rigidbody2D> ().fixedAngle = true;

		SoundManager.PlaySFX("shootGun");
	}
	void Destruir(){
		Destroy (transform.gameObject);
	}
	void Sacudir(){
		Invoke ("Destruir", 0.1f);
		GetComponent<Rigidbody2D> ().AddForce(new Vector2(force/10,Random.Range(-100f,100))); 
	}
	void OnTriggerEnter2D(Collider2D coll) {
		if (coll.gameObject.tag == "Jugador1" || coll.gameObject.tag == "Pie" || coll.gameObject.tag == "areaKo" || coll.gameObject.tag == "head" || coll.gameObject.tag == "Hand") {

			if (!choque) {

				if (!p1) {
					if (coll.gameObject.tag == "Jugador1") {
						p1 = coll.gameObject.GetComponent<Jugador> ();	
					} else {
						// Body-part tags are on child colliders, so their Jugador comes from the
						// parent.
						p1 = coll.transform.parent.gameObject.GetComponent<Jugador> ();	
					}
				}

				p1.Dracula (12f); 
				p1.Sangrar ();
				SoundManager.PlaySFX(SoundManager.LoadFromGroup("Golpes"));
				choque=true;
				GetComponent<Rigidbody2D> ().fixedAngle = false;
				collider.isTrigger = true;
				Sacudir ();  
				Destruir ();
			}

		} else if(coll.gameObject.tag != "Jugador2" && coll.gameObject.tag != "Plataforma" && coll.gameObject.tag != "Balon") {
			Sacudir ();  
			if (collider) { 
				collider.isTrigger = true;
			}
			GetComponent<Rigidbody2D> ().fixedAngle = false;
			Destruir ();
		}
	} 
}
