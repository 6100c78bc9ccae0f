/*
 * Throws a round projectile at a player from a fixed spot: a coin flip places it at x 6.8 aimed at
 * Jugador1 or at x -6.8 aimed at Jugador2, and its circle collider turns solid 0.8 s after
 * spawning.
 */
using UnityEngine;

public class Bloodger : MonoBehaviour {
	GameObject jugador1;
	GameObject jugador2;

	// Use this for initialization
	void Start () {
		jugador1 = GameObject.FindGameObjectWithTag("Jugador1");
		jugador2 = GameObject.FindGameObjectWithTag("Jugador2");
		if(Random.Range(0,2) == 1){
			transform.position = new Vector2(6.8f,3.01f);
			ApplyForce(jugador1);
		}else{
			transform.position = new Vector2(-6.8f,3.01f);
			ApplyForce(jugador2);
		}

		GetComponent<CircleCollider2D>().isTrigger = true;
		Invoke("ActCollider",0.8f);
	}

	void ActCollider(){
		GetComponent<CircleCollider2D>().isTrigger = false;
	}

	Vector2 dirFuerza;

	void ApplyForce(GameObject target){
		// Aims at a point 1.5 units above the target and scales the offset by 100; for example,
		// starting at (6.8, 3.01) with a target at (0, -1) gives (-6.8, -2.51) * 100 = (-680,
		// -251).
		dirFuerza = (new Vector2 (target.transform.position.x, target.transform.position.y+1.5f) - new Vector2 (transform.position.x,transform.position.y)) * 100;
		GetComponent<Rigidbody2D>().AddForceAtPosition(dirFuerza,new Vector2 (target.transform.position.x, target.transform.position.y));
	}

	void OnCollisonEnter2d (Collider2D other){
		if(other.tag == "Jugador1"){
		}else if(other.tag == "Jugador2"){
		}
	}

	void OnTriggerEnter2d(Collision2D other){
		if(other.gameObject.tag == "Jugador1"){
			
		}else if(other.gameObject.tag == "Jugador2"){
			
		}
	}
}
