/*
 * Drives a thrown projectile that is pushed left, spun, and destroyed after 3 seconds. Its first
 * trigger contact with a player body part finds the Jugador, calls Dracula(10) and Sangrar, and
 * plays a hit sound chosen by the stored Sexo preference. A foot collision knocks it away, with a
 * 0.3-second cooldown.
 */
using UnityEngine;

public class DynamicKurtoEffect : MonoBehaviour {

	float force;
	bool choque;
	bool countDownP1;
	public float fuerza = 200;
	Jugador p1;
	Vector2 shootDir;
	CircleCollider2D collider;
	void Start(){
		
		force = 150;
		GetComponent<Rigidbody2D> ().AddForce (new Vector2 (-force,10));
		collider = GetComponent<CircleCollider2D> ();
		SoundManager.PlaySFX ("throw");
		GetComponent<Rigidbody2D> ().AddTorque (1000);
		Object.DestroyObject (transform.gameObject, 3);
	}		
	void Destruir(){
		Object.DestroyObject (transform.gameObject);
	}		
	void Sacudir(){
		Destruir ();
		GetComponent<Rigidbody2D> ().AddForce (new Vector2 (force/1000, Random.Range (-10f, 10f)));
	}

	void  OnTriggerEnter2D(Collider2D coll){
		// Contacts with any other tag make the collider solid, so the projectile collides
		// physically with that object.
		if(coll.gameObject.tag == "Jugador1" || coll.gameObject.tag =="Pie" || coll.gameObject.tag =="areaKo" || coll.gameObject.tag == "head" || coll.gameObject.tag == "Hand"){
			if (!choque) {
				if (!p1) {
					if (coll.gameObject.tag == "Jugador1") {
						p1 = coll.gameObject.GetComponent<Jugador> ();
					}else{
						// Body-part colliders sit under the player object, so the Jugador is read
						// from the parent. p1 is cached after the first lookup.
						p1 = coll.transform.parent.gameObject.GetComponent<Jugador>();
					}
				}
				p1.Dracula (10);
				p1.Sangrar ();
				if(PlayerPrefs.GetInt("Sexo")==0){
					SoundManager.PlaySFX  (SoundManager.LoadFromGroup ("Golpes"));
				}else{
					SoundManager.PlaySFX  (SoundManager.LoadFromGroup ("MujerGolpeada"));
				}
				// choque stays set, so later contacts never hurt the player again.
				choque = true;
				if(collider){
					collider.isTrigger = true;
				}
			}
		}else{
			if(collider){
				collider.isTrigger = false;
			}
		}

	}

	void OnCollisionEnter2D(Collision2D coll){
		foreach(ContactPoint2D point in coll.contacts){
			if(point.collider.gameObject.tag == "Pie" && !countDownP1){
				// Negating the vector from this projectile to the other body points the push away
				// from it. That direction is normalized, scaled by fuerza (200 by default) and
				// applied at the contact point.
				shootDir = coll.transform.position - transform.position;
				shootDir.Normalize();
				shootDir *= -1;
				GetComponent<Rigidbody2D>().AddForceAtPosition(shootDir * fuerza, point.point);
				countDownP1 = true;
				Invoke("cd", 0.3f);
			}
		}
	}

	void cd(){
		countDownP1 = false;
	}
}
