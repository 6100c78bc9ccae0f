/*
 * Shoves the touching player leftward with 3000 force on every contact. It deals gotDamage(20,
 * true) and plays the soda sound at most once per 3 seconds, because cd clears choque.
 */
using UnityEngine;

public class DynamicChumiEffect : MonoBehaviour {

	bool choque;
	Rigidbody2D jugador;
	float fuerza = 3000;
	void Start(){
	
	}
	void OnTriggerEnter2D(Collider2D coll){
		if(coll.gameObject.tag == "Jugador1" || coll.gameObject.tag =="Pie" || coll.gameObject.tag =="areaKo" || coll.gameObject.tag == "head" || coll.gameObject.tag == "Hand"){
			if(coll.gameObject.tag == "Jugador1"){
				jugador =  coll.gameObject.GetComponent<Rigidbody2D>();
				jugador.AddForce(new Vector2(-fuerza,0));
			}else{
				// Body parts are children of the player, so the Rigidbody2D comes from the parent.
				jugador =  coll.gameObject.transform.parent.gameObject.GetComponent<Rigidbody2D>();
				jugador.AddForce(new Vector2(-fuerza,0));
			}

			if(!choque){
				jugador.gameObject.GetComponent<Jugador> ().gotDamage (20,true);
				choque = true;
				Invoke ("cd",3);

				SoundManager.PlaySFX("soda");
	
			}
		}
	}
	void cd(){
		choque = false;
	}
}
