/*
 * When Jugador1 touches it, calls Dracula(50), Sangrar and SonidoGolpe(true) on its Jugador.
 * mordio then blocks further bites for 2 seconds.
 */
using UnityEngine;

public class MordidaEffect : MonoBehaviour {
	Jugador jugador;
	GameObject jugador1;
	bool mordio;
	// Use this for initialization
	void Start () {
		jugador1 = GameObject.FindGameObjectWithTag ("Jugador1");

	}
	void OnTriggerEnter2D(Collider2D coll){
		if (!mordio) {
			if (coll.gameObject.tag == "Jugador1") {
				mordio = true;
				Invoke ("cd", 2);
				jugador = coll.gameObject.GetComponent<Jugador> ();
				jugador.Dracula (50);
				jugador.Sangrar ();
				jugador.SonidoGolpe(true);
			}
		}
	}
	void cd(){
		mordio = false;
	}	
}
