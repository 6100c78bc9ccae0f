/*
 * Runs on a spawned car and knocks out the opposing player. The name the car gets when spawned
 * decides the victim: car1 hits only Jugador2 and car2 hits only Jugador1. When the car's trigger
 * meets that player's "areaKo" collider, it launches and spins the player's Rigidbody2D. It then
 * calls back into the SuperCar that spawned it, through sCar, to knock the enemy out. The hit flag
 * blocks further hits for one second.
 */
using UnityEngine;

public class CarEffect : MonoBehaviour {

	public SuperCar sCar;
	/// <summary>
	/// Set on a hit and cleared by newHit one second later, so a second overlap in that window is
	/// ignored.
	/// </summary>
	bool hit = false;

	float force = 5000f;

	void Start(){
		SoundManager.PlaySFX ("arranque");
	}
	void OnTriggerEnter2D(Collider2D other){
		if (other.tag == "areaKo" && !hit && name == "car1") {
			if (other.transform.parent.tag == "Jugador2") {
				// sendKo runs 0.03 s later through Invoke, after the impulse below has been
				// applied.
				Invoke("sendKo" , 0.03f);
				Invoke("newHit", 1f);
				hit = true;
				other.transform.parent.GetComponent<Rigidbody2D>().fixedAngle = false;
				// The car's facing picks the direction. A positive x scale pushes right with
				// positive torque. The int Random.Range gives a vertical force from 11000 to
				// 20999.
				if (transform.localScale.x > 0) {
					other.transform.parent.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(19000, Random.Range(11000, 21000)));
					other.transform.parent.gameObject.GetComponent<Rigidbody2D>().AddTorque(force);
				} else {
					other.transform.parent.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(-19000, Random.Range(11000, 21000)));
					other.transform.parent.gameObject.GetComponent<Rigidbody2D>().AddTorque(-force);
				}
			}
		} else if (other.tag == "areaKo" && !hit && name == "car2") {
			if (other.transform.parent.tag == "Jugador1") {
				Invoke("sendKo" , 0.03f);
				Invoke("newHit", 1f);
				hit = true;
				other.transform.parent.GetComponent<Rigidbody2D>().fixedAngle = false;
				if (transform.localScale.x > 0) {
					other.transform.parent.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(19000, Random.Range(11000, 21000)));
					other.transform.parent.gameObject.GetComponent<Rigidbody2D>().AddTorque(force);
					print("Aqui");
				} else {
					other.transform.parent.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(-19000, Random.Range(11000, 21000)));
					other.transform.parent.gameObject.GetComponent<Rigidbody2D>().AddTorque(-force);
					print("Aqui 2");
				}
			}
		}

	}

	/// <summary>
	/// Needs sCar to be set by SuperCar.superPunch before any hit. stopCar then schedules the car's
	/// removal and the enemy's restore.
	/// </summary>
	void sendKo(){
		sCar.enemigo.noquear(0);
		sCar.stopCar ();
	}

	void newHit(){
		hit = false;
	}
}
