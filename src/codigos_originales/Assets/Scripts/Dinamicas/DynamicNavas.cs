/*
 * Runs a repeating panther grab on the player tagged Jugador1. Six to nine seconds after Start the
 * panther is spawned and the player's components are cached. Update then slides it sideways to 1.3
 * units right of the player, stops the player's movement and carries them off to x = -15, matching
 * the player's height to the panther's run frames. After arriving it waits 15 to 19 seconds, and
 * Cazar puts it back at the right edge for the next hunt.
 */
using UnityEngine;

public class DynamicNavas : MonoBehaviour {
	GameObject pantera;
	GameObject jugador1;
	Jugador jugador;
	SpriteRenderer srPantera;
	Animator anim;
	bool atrapar;
	bool salirCorriendo;
	Vector2 tarjet;
	BoxCollider2D j1Collider;
	BoxCollider2D j1B1Collider;
	BoxCollider2D j1B2Collider;
	PolygonCollider2D j1ParcheCollider;
	CircleCollider2D j1CabezaCollider;
	float velocity = 8f;
	float padinX = -1.3f;
	float padinPlayer = 1.3f;
	// Use this for initialization
	void Start () {
		Invoke ("CrearPantera", Random.Range (6, 10));
	}
	void CrearPantera(){
		pantera = (GameObject)Instantiate (Resources.Load ("DinamicasDeJuego/Prefabs/Fase7/Navas/pantera"));
		anim = pantera.GetComponent<Animator> ();
		jugador1 = GameObject.FindGameObjectWithTag ("Jugador1");
		jugador = jugador1.GetComponent<Jugador> ();
		srPantera = pantera.GetComponent<SpriteRenderer> ();
		j1Collider = jugador1.GetComponent<BoxCollider2D> ();
		j1B1Collider = jugador1.transform.GetChild (0).gameObject.GetComponent<BoxCollider2D> (); 
		j1B2Collider = jugador1.transform.GetChild (1).gameObject.GetComponent<BoxCollider2D>();
		// Children 0, 1, 7 and 3 are looked up by position, so changing the order of the player's
		// children changes which objects these lines reach.
		j1ParcheCollider =jugador1.transform.GetChild (7).gameObject.GetComponent<PolygonCollider2D>();
		j1CabezaCollider =jugador1.transform.GetChild (3).gameObject.GetComponent<CircleCollider2D>();
		atrapar = true;
	}
	// Update is called once per frame
	void Update () {
		if (atrapar) {
			tarjet = jugador1.transform.position;
			// tarjet.x - padinX adds 1.3: a player at x = 2 gives a target of x = 3.3, and the
			// panther keeps its own y.
			pantera.transform.position = Vector3.MoveTowards (pantera.transform.position, new Vector2 (tarjet.x - padinX, pantera.transform.position.y), velocity * Time.deltaTime);
			if(Vector2.Distance(pantera.transform.position , new Vector2(tarjet.x - padinX,pantera.transform.position.y)) <= 0.2f){
				atrapar = false;
				anim.Play ("animPantera2");
				jugador.movingPlayerP1 = false;
				Invoke ("SigueCorriendo", 0f);
				SoundManager.PlaySFX ("pantera");
			}
		}
			if(salirCorriendo){
			pantera.transform.position = Vector3.MoveTowards(pantera.transform.position,new Vector2(-15,pantera.transform.position.y),velocity * Time.deltaTime);
			// The player rides 1.3 units behind the panther and 0.5 below it; the sprite-name
			// checks that follow replace that height with fixed values for frames pantera5 to
			// pantera9.
			jugador1.transform.position = new Vector2(pantera.transform.position.x -padinPlayer ,pantera.transform.position.y - 0.5f);		
						
			if(srPantera.sprite.name == "pantera5"){
				jugador1.transform.position = new Vector2(jugador1.transform.position.x  ,-2.45f);
			}
			else if (srPantera.sprite.name == "pantera6"){
				jugador1.transform.position = new Vector2(jugador1.transform.position.x  ,-2.29f);
			}
			else if (srPantera.sprite.name == "pantera7"){
				jugador1.transform.position = new Vector2(jugador1.transform.position.x  ,-2.2f);
			}
			else if (srPantera.sprite.name == "pantera8"){
				jugador1.transform.position = new Vector2(jugador1.transform.position.x  ,-2.02f);
			}else if (srPantera.sprite.name == "pantera9"){
				jugador1.transform.position = new Vector2(jugador1.transform.position.x  ,-2.23f);
			}
			
			if(Vector2.Distance(pantera.transform.position , new Vector2(-15,pantera.transform.position.y)) <= 0.2f){
					salirCorriendo = false;
				Invoke("Cazar", Random.Range (15, 20));
			}
		}
		// Pressing L restarts the hunt; pantera and jugador1 are only set once CrearPantera has
		// run.
		if (Input.GetKeyDown ("l")) {
			atrapar = true;
		}
	}
	void Cazar(){
		pantera.transform.position = new Vector2 (10.73f, -2.19f);
		atrapar = true;
	}
	void SigueCorriendo(){
		salirCorriendo = true;
	}
	/// <summary>
	/// Both methods switch all five cached player colliders together and need CrearPantera to have
	/// filled them first.
	/// </summary>
	void EnableCollider(){
		j1Collider.enabled = true;
		j1B1Collider.enabled = true;
		j1B2Collider.enabled = true;
		j1ParcheCollider.enabled = true;
		j1CabezaCollider.enabled = true;
	}
	void DisableCollider(){
		j1Collider.enabled = false;
		j1B1Collider.enabled = false;
		j1B2Collider.enabled = false;
		j1ParcheCollider.enabled = false;
		j1CabezaCollider.enabled = false;
	}
}
