/*
 * Runs a repeating charge-and-fire cycle for a BallEnergy prefab held as a child just left of this
 * object. After a random 6 to 10 s, Cargando lets Update grow the ball and plays a charging sound.
 * Then, 2 to 6 s later, Disparar detaches it, adds a trigger collider and a gravity-free body,
 * pushes it left and destroys it after 3 s. Cd then calls Start again, which creates a fresh ball
 * and schedules the next charge.
 */
using UnityEngine;

public class DynamicSamus : MonoBehaviour {

	private bool scale;
	private bool disparar;
	private float velocity = 0.8f;
	private GameObject poder;
	private Collider2D collider;
	private Rigidbody2D body;


	// Use this for initialization
	void Start () {
		Invoke ("Cargando", Random.Range (6, 11));
		poder = Instantiate (Resources.Load<GameObject> ("DinamicasDeJuego/Prefabs/Fase6/Samus/BallEnergy"));
		poder.transform.parent = transform;
		poder.transform.position = new Vector2 (transform.position.x - 0.6f, transform.position.y + 0.15f);
	}

	void Cargando(){
		scale = true;
		SoundManager.PlaySFX (poder,"SamusCharging");
		Invoke ("Disparar", Random.Range (2, 7));
	}

	void Disparar(){
		disparar = true;
		poder.transform.parent = null;
		poder.AddComponent<CircleCollider2D> ();
		collider = poder.GetComponent<CircleCollider2D> ();
		poder.AddComponent<Rigidbody2D> ();
		body = poder.GetComponent<Rigidbody2D> ();
		body.gravityScale = 0;
		body.AddForce (new Vector2 (-800, 0));
		Object.DestroyObject (poder, 3);
		// Cd runs 0.1 s later, so poder is replaced by a new ball while the fired one is still
		// flying.
		Invoke ("Cd", 0.1f);
		collider.isTrigger = true;
		SoundManager.StopSFXObject (poder);
		SoundManager.PlaySFX ("SamusDisparo");
	}

	void Cd(){
		scale = false;
		disparar = false;
		Start ();
	}
	// Update is called once per frame
	void Update () {
		// While charging, the ball grows 0.8 per second on both axes and stops once x passes 1.2.
		if (scale && poder.transform.localScale.x <= 1.2f && disparar == false) {
			poder.transform.localScale = new Vector2 (poder.transform.localScale.x + velocity * Time.deltaTime, poder.transform.localScale.y + velocity * Time.deltaTime);
		} else {
			// Otherwise, a ball at scale 1.1 or more shrinks by 0.2 per frame. The implicit bool
			// test on the Unity object skips this when poder is missing or destroyed.
			if (poder != false) {
				if (poder.transform.localScale.x >= 1.1f && disparar == false) {
					poder.transform.localScale = new Vector2 (poder.transform.localScale.x - 0.2f, poder.transform.localScale.y - 0.2f);
				}
			}	
		}
	}
}
