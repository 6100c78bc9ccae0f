/*
 * Replays the red animation at a random interval of 2 to 5 seconds, rescheduling itself each time.
 * Any Jugador1 that enters its trigger is lifted to a height of 6, and a one-second cd flag is
 * set. Start looks up the goal, the ball and both players by tag.
 */
using UnityEngine;

public class CostalSanta : MonoBehaviour {

	bool cd;
	float force = 800f;
	Rigidbody2D balon;
	Animator anim;
	float random;
	bool disparar;
	Vector2 dirFuerza;
	Transform porteria;
	bool rango;
	GameObject jugador1;
	GameObject jugador2;

	void Start () {
		anim = gameObject.GetComponent<Animator> ();
		random = Random.Range (2f, 5f);
		Invoke ("Atrapar", random);
		porteria = GameObject.FindGameObjectWithTag ("port1").transform;
		balon = GameObject.FindGameObjectWithTag ("Balon").GetComponent<Rigidbody2D> ();
		jugador1 = GameObject.FindGameObjectWithTag ("Jugador1");
		jugador2 = GameObject.FindGameObjectWithTag ("Jugador2");
	}

	/// <summary>
	/// Reschedules before playing, so the loop keeps going for the life of the object.
	/// </summary>
	void Atrapar(){
		random = Random.Range (2f, 5f);
		Invoke ("Atrapar", random);
		anim.Play("red");

	}


	void could(){
		rango = false;
	}
	void OnTriggerEnter2D(Collider2D coll){
		if (coll.tag == "Jugador1") {
			coll.gameObject.transform.position = new Vector3 (coll.gameObject.transform.position.x, 6f, coll.gameObject.transform.position.z);
			cd = true;
			Invoke ("CoulDown", 1);
		}
	}
	void CoulDown(){
		cd = false;
	}
	void Collisiono()
	{
		print ("Collisiono");
	}

	void CoulDownDisp(){
		disparar = false;
	}

	void ApplyForce(){
		balon.AddForce(new Vector2(-700,0));
	}
}
