/*
 * Handles a fist's hit. The fist's name decides which player it may strike, and a hit pushes that
 * player, knocks them out and stops the fist through its SuperPunch.
 */
using UnityEngine;

public class SuperPunchEffect : MonoBehaviour {

	public SuperPunch sPunch;
	private bool hit;
	void Start () {
	
		SoundManager.PlaySFX("box", false, 0f);
	}
	
	void Update () {
	}


	void OnTriggerEnter2D(Collider2D other){
		// puno1 only hits Jugador2's areaKo and puno2 only Jugador1's; hit blocks repeat hits
		// until newHit clears it 1 s later.
		if (other.tag == "areaKo" && !hit && name == "puno1") {
			if(other.transform.parent.tag == "Jugador2"){
				Invoke("sendKo",0.03f);
				Invoke("newHit",1f);
				hit = true;
				// The push is 9000 along x in the direction the fist faces, plus 100 upward.
				if (transform.localScale.x > 0) {
					other.transform.parent.gameObject.GetComponent<Rigidbody2D>().AddForce (new Vector2 (9000, 100));
				}
				else 
					other.transform.parent.gameObject.GetComponent<Rigidbody2D>().AddForce (new Vector2 (-9000, 100));
			}
		}else if (other.tag == "areaKo" && !hit && name == "puno2") {
			if(other.transform.parent.tag == "Jugador1"){
				Invoke("sendKo",0.03f);
				Invoke("newHit",1f);
				hit = true;
				if (transform.localScale.x > 0) {
					other.transform.parent.gameObject.GetComponent<Rigidbody2D>().AddForce (new Vector2 (9000, 100));
				}
				else 
					other.transform.parent.gameObject.GetComponent<Rigidbody2D>().AddForce (new Vector2 (-9000, 100));
			}
		}
	}

	void sendKo(){
		// Knocks out the owning SuperPunch's enemigo for 1.5 and ends the fist's flight.
		sPunch.enemigo.noquear(1.5f);
		sPunch.stopPunch();
	}

	void newHit(){
		hit = false;
	}
}
