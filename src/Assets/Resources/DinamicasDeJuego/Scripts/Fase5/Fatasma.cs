/*
 * Ghost hazard: each trigger entry by Jugador1 deals 20 damage and makes the player bleed, caching
 * that player's Jugador component on the first hit.
 */
using UnityEngine;

public class Fatasma : MonoBehaviour {
	private Jugador jugador;
	// Use this for initialization
	void Start () {
	
	}

	void OnTriggerEnter2D(Collider2D coll){
		if (coll.gameObject.tag == "Jugador1") {
			if (!jugador) {
				jugador = coll.gameObject.GetComponent<Jugador> ();
				jugador.gotDamage (20, true);
				jugador.Sangrar ();
			} else {
				jugador.gotDamage (20, true);
				jugador.Sangrar ();
			}
		}
	}
}
