/*
 * Runs a bicycle-kick ("chilena") move for an AI player, plus a save near the x = 5.2 line. When
 * the ball lies low, slow and close on the player's left, Update freezes the ball and lifts it to
 * a point above the player. The player then flies up beside it and spins, and ApplyForce fires the
 * ball at the port1 target. Separately, a ball crossing x >= 5.2 low down may be caught and
 * bounced back out by Impulso. The flags upBall, saltar, rotation and elevar pass control between
 * these steps across frames, and RestoreVariables clears them 5.8 s after the shot.
 */
using UnityEngine;
using System.Collections;

public class Tiros : MonoBehaviour {

	public GameObject balon;
	public GameObject target;
	public GameObject porteria;
	private Rigidbody2D rBalon;
	private Rigidbody2D jRid;
	private Vector2 dest;
	private Vector2 jDestino;
	private Vector2 dirFuerza;
	private CircleCollider2D collider;
	private bool upBall;
	private bool disparo;
	private bool elevar;
	private bool chilena;
	private bool saltar;
	private bool bloqueo;
	private bool rotation;
	private float velocity = 5;
	private float velRotation = 5;
	private float angleRotation;
	private BalonCollisiones balonColl;
	private AI_Noob ai;
	private Jugador jugador;
	private Animator animacion;
	private int contador;

	void Start () {
		balon = GameObject.FindGameObjectWithTag ("Balon");
		target = GameObject.FindGameObjectWithTag ("port1");
		rBalon = balon.GetComponent<Rigidbody2D> ();
		collider = balon.GetComponent<CircleCollider2D> ();
		balonColl = balon.GetComponent<BalonCollisiones> ();
		ai = this.GetComponent<AI_Noob> ();
		jugador = this.GetComponent<Jugador> ();
		jRid = GetComponent<Rigidbody2D> ();
		animacion = GetComponent<Animator> ();
		porteria = GameObject.FindGameObjectWithTag ("port2");
	}

	void AnimSaltar(){
		transform.localScale = new Vector3 (1, 1, 1);
		animacion.Play ("animSaltoChilena");
	}

	void PreChilena(){
		chilena = true;
	}

	void PrapararChilena(){
		saltar = true;
		Invoke ("Rotar", 0.1f);
	}

	void Rotar(){
		print ("Rotar");
		velRotation = 300;
		rotation = true;
	}

	void RestoreRotation(){
	}

	void ImgChilena(){
		var img = Instantiate (Resources.Load<GameObject> ("DinamicasDeJuego/Prefabs/Fase6/Oliver/chilena"));
		Destroy (img, 1.5f);
	}

	void Update () {
		// Every condition must hold: within 0.8 units, ball to the left, x-velocity under 2, ball
		// below y = -2.3, player able to jump, no power shot, player x under 3.8, no pending valid
		// goal and no power held. elevar stays true until RestoreVariables, so only one kick runs
		// at a time.
		if (elevar == false) {
			if (Vector2.Distance (balon.transform.position, transform.position) <= 0.8f) {
				if (transform.position.x > balon.transform.position.x) {
					if (rBalon.velocity.x < 2) {
						if (balon.transform.position.y < -2.3f && jugador.puedeSaltar == true && !balonColl.isPower) {
							if (transform.position.x < 3.8f && balonColl.marcadorTiempo.validGol == false && jugador.hasPower == false) {
								if(ai == false){
									ai = this.GetComponent<AI_Noob>();
								}
								ai.enabled = false;
								upBall = true;
								elevar = true;
								chilena = true;
								// A kinematic, gravity-free trigger ball can be moved by position
								// in the following steps without physics interfering.
								rBalon.isKinematic = true;
								rBalon.AddTorque (3000);
								collider.isTrigger = true;
								rBalon.velocity = Vector2.zero;
								rBalon.gravityScale = 0;
								animacion.Play ("Patear");
								// AnimSaltar sets scale x to 1, and cd later returns it to -1.
								Invoke ("AnimSaltar", 0.25f);
								ImgChilena ();
								SoundManager.PlaySFX ("AtomTiro");
							}
						} 
					}
				}
			}
		}
		// Set by PrapararChilena. The player flies toward a point 0.1 to its right and 0.2 above
		// the ball, recomputed every frame; within 0.8 it stops and ApplyForce fires 0.17 s later.
		if (saltar == true) {
			
			jDestino = new Vector2 (transform.position.x + 0.1f, balon.transform.position.y + 0.2f);
			jRid.gravityScale = 0;
			transform.position = Vector3.MoveTowards (transform.position, jDestino, velocity * Time.deltaTime);
			if (Vector2.Distance (transform.position, jDestino) <= 0.8f) {
				print ("LLego");
				saltar = false;
				Invoke ("ApplyForce", 0.17f);
				Invoke ("RestoreRotation", 0.08f);
			}
		}

		// chilena is raised by the trigger above, so the ball destination is captured once: 0.5
		// left of the player at y = 1.
		if (Input.GetKeyDown("o") || chilena ==true) {
			dest = new Vector2 (transform.position.x - 0.5f, 1);
			chilena = false;
		}

		// The ball moves at 5 units per second; within 0.8 of dest it starts the player's jump,
		// and the spin begins 0.1 s later.
		if (upBall == true) {
			balon.transform.position = Vector3.MoveTowards (balon.transform.position, dest, velocity * Time.deltaTime);
			if (Vector2.Distance (balon.transform.position, dest) <= 0.8f) {
				print ("Destino ");
				PrapararChilena ();
				upBall = false;
			}
		}

		// Save check: with bloqueo false, a ball at x >= 5.2 and y <= -0.415 gets one roll.
		// Integer Random.Range(0, 2) returns 0 or 1, so a 1, half the time, triggers the catch.
		// bloqueo blocks further rolls for 2 s either way.
		if (balon.transform.position.x >= 5.2f) {
			if (balon.transform.position.y <= -0.415f && bloqueo == false && balonColl.marcadorTiempo.validGol == false) {
				bloqueo = true;
				if (Random.Range (0, 2) != 0) {
					var img = Instantiate (Resources.Load<GameObject> ("DinamicasDeJuego/Prefabs/Fase6/Oliver/tsubasaFace"));
					Destroy (img, 0.3f);
					rBalon.isKinematic = true;
					collider.isTrigger = true;
					rBalon.velocity = Vector2.zero;
					rBalon.gravityScale = 0;
					// The ball is pinned at a fixed spot and released by Impulso 0.1 s later;
					// contador counts each catch.
					balon.transform.position = new Vector3 (5.05f, -0.04f, 0);
					Invoke ("Impulso", 0.1f);
					contador++;
				}
				Invoke ("cdBloqueo", 2);
			}
		}
		if (rotation == true) {
			// The angle accumulates at velRotation, which is 300 degrees per second after Rotar.
			// The spin ends when Euler z reads 350 or more, about 1.17 s from zero.
			if (transform.eulerAngles.z <= 360) {
				angleRotation += velRotation * Time.deltaTime;
				transform.rotation = Quaternion.Euler (0, 0, angleRotation);
				if (transform.eulerAngles.z >= 350) {
					rotation = false;
				}
			} 
		}
	}

	void Impulso(){
		SoundManager.PlaySFX ("rebote3");
		// The ball restarts from a fixed point with physics on and is pushed up and left, and the
		// player snaps to x = 5.82.
		balon.transform.position = new Vector2 (5.65f, -1.34f);
					rBalon.isKinematic = false;
					collider.isTrigger = false;
					rBalon.gravityScale = 1;
					rBalon.GetComponent<Rigidbody2D> ().AddForce (new Vector2 (-300, 300));
					balonColl.resetBalon ();
					transform.position = new Vector2 (5.82f, transform.position.y);
	}

	void cdBloqueo(){
		bloqueo = false;
	}

	void ApplyForce(){
		rBalon.isKinematic = false;
		collider.isTrigger = false;
		rBalon.gravityScale = 1;
		jRid.gravityScale = 1;
		ai.enabled = true;

		// Aims from the ball to a point above the target, scaled up. Example: ball at (-1, 1) and
		// target at (-8, -1) gives (-7, -1.2) × 280 = (-1960, -336). When the player is at x -3 or
		// less, the offset is 0.5 and the factor is 350.
		if (transform.position.x > -3) {
			Vector2 vect = new Vector2 (target.transform.position.x, target.transform.position.y + 0.8f) - new Vector2 (balon.transform.position.x, balon.transform.position.y);
			dirFuerza = vect * 280;
			print ("Dir fuerza1 " + dirFuerza);
		} else {
			Vector2 vect = new Vector2 (target.transform.position.x, target.transform.position.y + 0.5f) - new Vector2 (balon.transform.position.x, balon.transform.position.y);
			dirFuerza = vect * 350;
			print ("Dir fuerza2 " + dirFuerza);
		}

		// The force is applied at a point near the target rather than at the ball's centre, which
		// can also add spin.
		rBalon.GetComponent<Rigidbody2D>().AddForceAtPosition( dirFuerza, new Vector2 (target.transform.position.x+0.1f, target.transform.position.y+1));
		Invoke ("cd", 0.8f);
		SoundManager.PlaySFX ("putazo26");

	}

	void Idle(){
	}

	/// <summary>
	/// Restores facing, upright rotation and the Idle animation; RestoreVariables re-arms the move
	/// 5 s later.
	/// </summary>
	void cd(){
		upBall = false;
		transform.localScale = new Vector3 (-1, 1, 1);
		transform.rotation = Quaternion.Euler (0,0,0);
		animacion.Play ("Idle");
		Invoke ("RestoreVariables", 5);
	}

	void RestoreVariables(){
		upBall = false;
		disparo = false;
		elevar = false;
		chilena = false;
		saltar = false;
		angleRotation = 0;
	}

	/// <summary>
	/// Coroutine that interpolates rotation from the current angle to the current angle plus
	/// byAngles over inTime seconds, one step per frame. The loop exits before t reaches 1, so the
	/// last frame can stop short of the exact target.
	/// </summary>
	IEnumerator RotateMe(Vector3 byAngles, float inTime) {
		var fromAngle = transform.rotation;
		var toAngle = Quaternion.Euler(transform.eulerAngles + byAngles);
		for(var t = 0f; t < 1; t += Time.deltaTime/inTime) {
			transform.rotation = Quaternion.Lerp(fromAngle, toAngle, t);
			yield return null;
		}

	}
}
