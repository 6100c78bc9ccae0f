/*
 * Banderilla-throwing jump for the AI character it is attached to. Start turns the accessory
 * sprite on a nested child into a hidden, transparent banderilla with a disabled trigger collider
 * and a BanderillaEffect, then schedules DynamicMatador. DynamicMatador waits until the Jugador2
 * object can jump or is moving, disables AI, and pushes the body with a force chosen by its
 * distance to Jugador1. The throw then runs as an Invoke chain: AnimacionLanzar, CrearBanderilla,
 * ActCollider, ColliderDisable and Reset, and Reset schedules the next jump.
 */
using UnityEngine;
using UnityEngine.UI;

public class Matador : MonoBehaviour {

	private Rigidbody2D body;
	private AI_Noob ai;
	private GameObject banderilla;
	private GameObject jugador1;
	private Vector2 jDestino;
	private Animator anim;
	private float velocity = 6;
	private BanderillaEffect banderillaEffect;
	private Jugador jugador;
	private bool saltar;
	private float increment = 6;
	private bool fade;
	public SpriteRenderer accesorio;
	public BoxCollider2D collider;



	// Use this for initialization
	void Start () {
		body = this.gameObject.GetComponent<Rigidbody2D> ();
		ai = this.gameObject.GetComponent<AI_Noob> ();
		jugador1 = GameObject.FindGameObjectWithTag ("Jugador1");
		jDestino = new Vector2 (transform.position.x - .2f, 1);
		body = this.gameObject.GetComponent<Rigidbody2D> ();
		anim = this.gameObject.GetComponent<Animator> ();
		// Child 0 must have at least three children; the SpriteRenderer on the third one becomes
		// the banderilla.
		accesorio = transform.GetChild (0).transform.GetChild (2).gameObject.GetComponent<SpriteRenderer> ();
		accesorio.sprite = Resources.Load <Sprite> ("Accesorios/"+ 28);
		// Adds a 0.1 by 0.1 trigger, offset 0.35 below the sprite, that stays disabled until
		// ActCollider.
		collider = accesorio.gameObject.AddComponent<BoxCollider2D> ();
		collider.size = new Vector2 (.1f, .1f);
		collider.offset = new Vector2 (0, -0.35f);
		collider.isTrigger = true;
		collider.enabled = false;
		accesorio.gameObject.AddComponent<BanderillaEffect>();
		banderillaEffect = accesorio.GetComponent<BanderillaEffect>();
		accesorio.enabled = false;
		// Alpha starts at 0 so the fade in Update raises it from fully transparent.
		accesorio.color = new Color (1, 1, 1, 0);
		// The sprite is lowered by 0.8 and its z is set to 1.
		accesorio.transform.position = new Vector3 (accesorio.transform.position.x, accesorio.transform.position.y - .8f, 1);
		banderillaEffect.accesorio = accesorio;
		jugador = GameObject.FindGameObjectWithTag ("Jugador2").GetComponent<Jugador> ();

		Invoke ("DynamicMatador", Random.Range (3, 7));
	}


	void DynamicMatador(){
		// Retries every 0.5 s until Jugador2 reports puedeSaltar or movingPlayerP1; either one
		// lets the jump proceed.
		if (jugador.puedeSaltar != true && jugador.movingPlayerP1 != true) {
			Invoke ("DynamicMatador", .5f);
			return;
		}

		// Fetches AI_Noob again if the cached reference evaluates false, as a missing or destroyed
		// Unity object does.
		if(ai == false){
			ai = this.gameObject.GetComponent<AI_Noob>();
		}
		ai.enabled = false;
		Invoke ("AnimacionLanzar", .2f);
		anim.Play ("Brincar");
		print("Distancia "+Vector2.Distance(transform.position, jugador1.transform.position));
		// Force table by distance to Jugador1. Within 1 unit the push is +2000 on x. From 1 to 6
		// units it grows leftward from -3500 to -13500, then is -15500 up to 8 units, and -18500
		// with extra lift up to 11. Beyond 11 it pushes +1500. Example: at 4.5 units the <= 5
		// branch gives (-6500, 6000).
		if (Vector2.Distance (transform.position, jugador1.transform.position) <= 1) {
			body.AddForce (new Vector2 (2000, 6000));
			print ("1");
		} else if (Vector2.Distance (transform.position, jugador1.transform.position) <= 2) {
			body.AddForce (new Vector2 (-3500, 6000));
			print ("1");
		} else if (Vector2.Distance (transform.position, jugador1.transform.position) <= 3) {
			body.AddForce (new Vector2 (-4500, 6000));
			print ("2");
		}else if (Vector2.Distance (transform.position, jugador1.transform.position) <= 4) {
			body.AddForce (new Vector2 (-5500, 6000));
			print ("3");
		} else if (Vector2.Distance (transform.position, jugador1.transform.position) <= 5) {
			body.AddForce (new Vector2 (-6500, 6000));
			print ("4");
		}else if (Vector2.Distance (transform.position, jugador1.transform.position) <= 6) {
			body.AddForce (new Vector2 (-13500, 6000));
			print ("5");
		}else if (Vector2.Distance (transform.position, jugador1.transform.position) <= 8) {
			body.AddForce (new Vector2 (-15500, 6000));
			print ("5");
		} else if (Vector2.Distance (transform.position, jugador1.transform.position) <= 11) {
			body.AddForce (new Vector2 (-18500, 6500));
			print ("6");
		} else {
			body.AddForce (new Vector2 (1500, 6000));
			print ("7");
		}
		SoundManager.PlaySFX ("Trompeta");
	}



	void Update () {
		// The O key repeats the same jump and force table at once, without the readiness check or
		// the next-cycle scheduling.
		if (Input.GetKeyDown("o")) {
			ai.enabled = false;
			Invoke ("AnimacionLanzar", .2f);
			anim.Play ("Brincar");
			print("Distancia "+Vector2.Distance(transform.position, jugador1.transform.position));
			if (Vector2.Distance (transform.position, jugador1.transform.position) <= 1) {
				body.AddForce (new Vector2 (2000, 6000));
				print ("1");
			} else if (Vector2.Distance (transform.position, jugador1.transform.position) <= 2) {
				body.AddForce (new Vector2 (-3500, 6000));
				print ("1");
			} else if (Vector2.Distance (transform.position, jugador1.transform.position) <= 3) {
				body.AddForce (new Vector2 (-4500, 6000));
				print ("2");
			}else if (Vector2.Distance (transform.position, jugador1.transform.position) <= 4) {
				body.AddForce (new Vector2 (-5500, 6000));
				print ("3");
			} else if (Vector2.Distance (transform.position, jugador1.transform.position) <= 5) {
				body.AddForce (new Vector2 (-6500, 6000));
				print ("4");
			}else if (Vector2.Distance (transform.position, jugador1.transform.position) <= 6) {
				body.AddForce (new Vector2 (-13500, 6000));
				print ("5");
			}else if (Vector2.Distance (transform.position, jugador1.transform.position) <= 8) {
				body.AddForce (new Vector2 (-15500, 6000));
				print ("5");
			} else if (Vector2.Distance (transform.position, jugador1.transform.position) <= 11) {
				body.AddForce (new Vector2 (-18500, 6500));
				print ("6");
			} else {
				body.AddForce (new Vector2 (1500, 6000));
				print ("7");
			}
			SoundManager.PlaySFX ("Trompeta");
		}
		if (fade) {
			// Alpha rises by increment, 6 per second, so fading from 0 to 1 takes about 0.17 s.
			if (accesorio.color.a <= 1) {
				accesorio.color = new Color (1, 1, 1, accesorio.color.a + increment * Time.deltaTime);
				print("Apareciendo;¡");
			}
		}
	}

	/// <summary>
	/// Timing from the jump: throw animation at 0.2 s, banderilla visible at 0.4 s, collider live
	/// from 0.55 s to 0.85 s, and Reset at 1.85 s, which schedules the next jump 3 to 6 s later.
	/// </summary>
	void AnimacionLanzar(){
		anim.Play("animBanderillas");
		Invoke("CrearBanderilla", 0.2f);
	}

	/// <summary>
	/// Hides the accessory, then shows it again through CrearBanderilla, which restarts the fade
	/// and collider timing.
	/// </summary>
	void Disparar(){
		accesorio.enabled = false;
		CrearBanderilla ();
	}

	void CrearBanderilla(){
		accesorio.enabled = true;
		fade = true;
		Invoke ("ActCollider", 0.15f);
	}

	void ActCollider(){
		collider.enabled = true;
		Invoke ("ColliderDisable", 0.3f);
	}

	/// <summary>
	/// AI comes back as soon as the collider turns off, while fade stays on until Reset.
	/// </summary>
	void ColliderDisable(){
		accesorio.enabled = false;
		collider.enabled = false;
		Invoke("Reset", 1);
		ai.enabled = true;
	}

	/// <summary>
	/// Turning fade off and setting alpha back to 0 lets the next CrearBanderilla fade in from
	/// transparent.
	/// </summary>
	void Reset(){
		fade = false;
		accesorio.color = new Color (1, 1, 1, 0);
		Invoke ("DynamicMatador", Random.Range(3,7));
	}

	void ActAi(){
		ai.enabled = true;
	}
}
