/*
 * Timed "order" power for the character this sits on. Five seconds after start, Dynamic freezes
 * its physics, disables AI_Noob and marks the Jugador as doingPower and inmune. Update then lifts
 * it to y = -0.3, plays an animation, and one second later spawns a stampede prefab that slides
 * toward (-15, -1.96) and is destroyed near it. Fix (after 2 s) and Bajar both restore physics, AI
 * and the flags. Bajar also schedules Cd, which runs Dynamic again.
 */
using UnityEngine;

public class DynamicBaul : MonoBehaviour {

	private Rigidbody2D jRid;
	private AI_Noob ai;
	private Vector2 jDestino;
	private Animator anim;
	private bool cd;
	private bool darOrden;
	private bool mover;
	private float velocity = 5;
	private float velocityEstampida = 10;
	private Vector2 destino;
	private GameObject estampida;
	private Jugador jugador;

	void Start () {
		jRid = this.gameObject.GetComponent<Rigidbody2D> ();
		ai = this.gameObject.GetComponent<AI_Noob> ();
		anim = this.gameObject.GetComponent<Animator> ();
		jugador = this.gameObject.GetComponent<Jugador> ();
		destino = new Vector2 (-15, -1.96f);
		Invoke ("Dynamic", 5);
	}

	// Update is called once per frame
	void Update () {
		// cd ensures the target capture and the Estampida call happen once per activation; Dynamic
		// resets it to false.
		if (darOrden) {
			if (cd == false) {
				cd = true;
				jDestino = new Vector2 (transform.position.x, -0.3f);
				Estampida ();
			}
			// Only y changes and x stays at its current value, so the body rises straight up
			// toward jDestino.y.
			transform.position = Vector3.MoveTowards (transform.position, new Vector2 (transform.position.x, jDestino.y), velocity * Time.deltaTime);
			// Within 0.2 of the target the climb ends, puedeSaltar is cleared here, and Bajar
			// follows 1.3 s later.
			if (Vector2.Distance (transform.position, jDestino) <= 0.2f) {
				darOrden = false;
				jugador.puedeSaltar = false;
				Invoke ("Bajar", 1.3f);
			}
		}
		if (mover == true) {
			estampida.transform.position = Vector3.MoveTowards (estampida.transform.position, destino, velocityEstampida * Time.deltaTime);
			// The stampede is destroyed once within 0.8 of destino, and that also ends its
			// movement.
			if (Vector2.Distance (estampida.transform.position, destino) <= 0.8f) {
				Destroy (estampida);
				mover = false;
			}
		}
	}

	void Bajar(){
		jRid.gravityScale = 1;
		ai.enabled = true;
		jRid.isKinematic = false;
		jugador.doingPower = false;
		jugador.inmune = false;
		// Integer Random.Range excludes the upper bound, so the next activation comes 11 to 15
		// seconds later.
		Invoke ("Cd", Random.Range(11, 16));
	}

	void Cd(){
		mover = false;
		this.Dynamic ();
		print ("cd");
	}
	void Dynamic(){
		jRid.isKinematic = true;
		jRid.velocity = Vector3.zero;
		jRid.gravityScale = 0;
		ai.enabled = false;
		darOrden = true;
		cd = false;
		jugador.doingPower = true;
		jugador.inmune = true;
		// Fix restores the same state as Bajar after 2 s, whether or not the climb has finished by
		// then.
		Invoke ("Fix", 2);
		SoundManager.PlaySFX ("trumpet");
	}

	void Fix(){
		jRid.gravityScale = 1;
		ai.enabled = true;
		jRid.isKinematic = false;
		jugador.doingPower = false;
		jugador.inmune = false;
	}

	void Estampida(){
		anim.Play ("animOrden");
		Invoke ("Afficionados",1);
		print ("Poner Estampida");
	}

	void Afficionados(){
		estampida = Instantiate (Resources.Load<GameObject> ("DinamicasDeJuego/Prefabs/Fase7/Baul/Estampida"));
		mover = true;
	}
}
