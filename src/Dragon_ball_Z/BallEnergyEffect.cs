/*
 * Projectile trigger: when it touches an "areaKo" collider whose parent is tagged Jugador1, it
 * flings and spins that parent, knocks it out 0.03 s later and ignores further hits for one
 * second.
 */
using UnityEngine;

public class BallEnergyEffect : MonoBehaviour {

	bool hit;
	GameObject jugador;
	float force = 5000;
	int player = 1;
	void Start () {
	
	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.tag == "areaKo" && hit == false && other.transform.parent.tag == "Jugador1") {
			jugador = other.transform.parent.gameObject;
			player = 2;
			// sendKo reads jugador, which is assigned just above, so the knockout targets the
			// object that was hit.
			Invoke ("sendKo", 0.03f);
			Invoke ("newHit", 1);
			hit = true;
			other.transform.parent.GetComponent<Rigidbody2D> ().fixedAngle = false;
			other.transform.parent.GetComponent<Rigidbody2D> ().AddForce (new Vector2 (-19000, Random.Range(11000, 21000)));
			other.transform.parent.GetComponent<Rigidbody2D> ().AddTorque (-force);

		}
	}

	void sendKo(){
		jugador.GetComponent<Jugador> ().noquear (0);
	}

	void newHit(){
		hit = false;
	}

}
