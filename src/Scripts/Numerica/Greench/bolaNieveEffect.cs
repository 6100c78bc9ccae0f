/*
 * Snowball projectile. Its first trigger contact with a player body part finds the Jugador,
 * through the parent for body parts. It then calls Dracula(12), plays two hit sounds and destroys
 * itself. Touching any tag other than Jugador2, plataforma or Balon also destroys it, so those
 * three leave it intact.
 */
using UnityEngine;

public class bolaNieveEffect : MonoBehaviour {

	bool choque;
	Jugador p1;
	BoxCollider2D collider;
	// Use this for initialization
	void Start () {
	
	}
	
	void Destruir(){
		Object.DestroyObject (transform.gameObject);
	}		
	void Sacudir(){
			Invoke ("Destruir", 0.1f);
	}
	
	void  OnTriggerEnter2D(Collider2D coll){
		if(coll.gameObject.tag == "Jugador1" || coll.gameObject.tag =="Pie" || coll.gameObject.tag =="areaKo" || coll.gameObject.tag == "head" || coll.gameObject.tag == "Hand"){
			if (!choque) {
				if (!p1) {
					if (coll.gameObject.tag == "Jugador1") {
						p1 = coll.gameObject.GetComponent<Jugador> ();
					}else{
						p1 = coll.transform.parent.gameObject.GetComponent<Jugador>();
					}
				}
				p1.Dracula (12);
				SoundManager.PlaySFX ("niveGolpe");
				SoundManager.PlaySFX  (SoundManager.LoadFromGroup ("Golpes"));
				choque = true;
				Sacudir ();
				Destruir ();
			}
		}else{
			if (coll.gameObject.tag != "Jugador2" && coll.gameObject.tag != "plataforma" && coll.gameObject.tag != "Balon") {
				Sacudir ();
				if(collider){
					collider.isTrigger = true;
				}
				GetComponent<Rigidbody2D> ().fixedAngle = false;
				Destruir();
			}
		}
		
	}
}
