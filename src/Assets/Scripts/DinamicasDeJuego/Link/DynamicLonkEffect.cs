/*
 * A sword launched left with spin calls Dracula(20) and Sangrar once on the first player it
 * touches. That hit, or touching anything but the second player, a platform or the ball, knocks it
 * aside and destroys it 0.1 seconds later.
 */
using UnityEngine;

public class DynamicLonkEffect : MonoBehaviour {

	/// <summary>
	/// The force.
	/// </summary> 
	private float force;
	/// <summary>
	/// The choque.
	/// </summary>
	private bool choque;
	/// <summary>
	/// The p1.
	/// </summary>
	private Jugador p1;
	/// <summary>
	/// The collider.
	/// </summary>
	private BoxCollider2D collider;

	void Start () {
		force = 100;
		GetComponent<Rigidbody2D> ().AddForce (new Vector2 (-force, 20f));
		collider = GetComponent<BoxCollider2D> ();
		// Even without a hit, Sacudir runs after one second, so the sword lives at most about 1.1
		// seconds.
		Invoke ("Sacudir",1f);
		SoundManager.PlaySFX("Sword");
		GetComponent<Rigidbody2D>().AddTorque (1000f);
	}

	void Destruir(){
		Destroy (transform.gameObject);
	}
	void Sacudir(){
		Invoke ("Destruir", 0.1f);
		GetComponent<Rigidbody2D> ().AddForce(new Vector2(force/10,Random.Range(-100f,100))); 
		GetComponent<Rigidbody2D> ().AddTorque (1000f);
	}

	/// <summary>
	/// Raises the trigger enter2 d event.
	/// </summary>
	/// <param name="coll">Coll.</param>
	void OnTriggerEnter2D(Collider2D coll) {
		if (coll.gameObject.tag == "Jugador1" || coll.gameObject.tag == "Pie" || coll.gameObject.tag == "areaKo" || coll.gameObject.tag == "head" || coll.gameObject.tag == "Hand") {

			if (!choque) {

				// Body-part tags sit on child objects, so for those the Jugador is read from the
				// parent, and the first player found is cached.
				if (!p1) {
					if (coll.gameObject.tag == "Jugador1") {
						p1 = coll.gameObject.GetComponent<Jugador> ();	
					} else {
						p1 = coll.transform.parent.gameObject.GetComponent<Jugador> ();	
					}
				}

				p1.Dracula (20f); 
				p1.Sangrar ();
				SoundManager.PlaySFX(SoundManager.LoadFromGroup("Golpes"));
				// This flag makes the effect apply once, even if several body-part colliders
				// overlap the sword.
				choque=true;
				collider.isTrigger = true;
				Sacudir ();  
			}

		} else if(coll.gameObject.tag != "Jugador2" && coll.gameObject.tag != "Plataforma" && coll.gameObject.tag != "Balon") {
			Sacudir ();  
			if (collider) { 
				collider.isTrigger = true;
			}
		}
	} 
}
