/*
 * Drives one spawned punch. Start hides Jugador2's bd1 sprite and plays a sound. After 1 s a
 * RedHawk image appears for 2 s, and at 2.5 s the object starts sliding at speed 30 toward a point
 * 1.5 units right of Jugador1. Touching Jugador1 knocks it out, bleeds it and throws it back with
 * force and torque, then asks dLuffy to restore it. Arriving without contact just shows bd1 again
 * and removes the object.
 */
using UnityEngine;

public class DynamicLuffyEffect : MonoBehaviour {

	bool movimiento = true;
	bool movGolpe;
	bool choque;
	float velocity = 5f;
	float velRedHank = 30f;
	float force = 5000;
	Vector2 haciaAtras;
	Vector2 dest;
	GameObject jugador1;
	GameObject jugador2;
	GameObject mano;
	public GameObject imageRedHack;
	SpriteRenderer childBd;
	/// <summary>
	/// Assigned by DynamicLuffy right after instantiation, and used when the punch hits.
	/// </summary>
	public DynamicLuffy dLuffy;

	void Start () {
		jugador1 = GameObject.FindGameObjectWithTag ("Jugador1");
		jugador2 = GameObject.FindGameObjectWithTag ("Jugador2");
		childBd = jugador2.transform.FindChild ("bd1").gameObject.GetComponent<SpriteRenderer> ();
		childBd.enabled = false;
		SoundManager.PlaySFX("RedHawk");

		Invoke ("ImageRedHak", 1);
	}

	void ImageRedHak(){
		imageRedHack = (GameObject)Instantiate (Resources.Load("DinamicasDeJuego/Prefabs/Fase4/Luffy/RedHawk"));
		Invoke ("Punch", 2);
		Invoke ("PunchRedHack", 1.5f);
	}

	void Punch(){
		DestroyObject (imageRedHack);
	}

	void PunchRedHack(){
		movGolpe = true;
	}
	void Update () {

			if (movGolpe) {
				dest = new Vector2 (jugador1.transform.position.x + 1.5f, transform.position.y);
				transform.position = Vector3.MoveTowards (transform.position, dest, velRedHank * Time.deltaTime);
				// MoveTowards lands exactly on dest, so the distance reaches zero once the punch
				// arrives.
				if (Vector3.Distance (transform.position, dest) <= 0) {
					childBd.enabled = true;
					DestroyObject (gameObject);
				}
			}
	}

	void OnTriggerEnter2D(Collider2D coll){
		if (coll.gameObject.tag == "Jugador1" && choque == false) {
			choque = true;
			movGolpe = false;
			Invoke ("cd",2);

			jugador1.GetComponent<Rigidbody2D> ().fixedAngle = false;
			jugador1.GetComponent<Jugador> ().noquear (0);
			jugador1.GetComponent<Jugador> ().Sangrar ();
			jugador1.GetComponent<Rigidbody2D> ().AddForce (new Vector2 (-19000, Random.Range(11000,21000)));
			jugador1.GetComponent<Rigidbody2D> ().AddTorque (-force);
			childBd.enabled = true;

			DestroyObject (gameObject, 0.5f);
			dLuffy.Noqueado ();

			print ("Choque");
		}
	}

	void cd(){
		choque = false;
		movimiento = true;
	}
}
