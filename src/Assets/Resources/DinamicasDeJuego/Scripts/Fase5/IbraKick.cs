/*
 * Kicking foot: on contact with Jugador1 it pushes the player left and deals 80 damage, then
 * ignores further hits for 3 s.
 */
using UnityEngine;

public class IbraKick : MonoBehaviour {
	private bool kick;
	GameObject jugador;

	// Use this for initialization
	void Start () {
	}

	void OnCollisionEnter2D(Collision2D coll){
		if (coll.gameObject.tag == "Jugador1" && !kick) {
			kick = true;
			jugador = coll.gameObject;
			jugador.GetComponent<Rigidbody2D> ().AddForce (new Vector2(-1000,0));
			jugador.GetComponent<Jugador> ().gotDamage (80,true);
			Invoke ("cd", 3);
			print ("Golpe Recibido");
		}
	}
	void cd(){
		kick = false;
	}
}
