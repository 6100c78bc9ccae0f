/*
 * Applies repeated hits from a projectile to the opposing player. Start picks the opponent from
 * the parent's tag. Every physics step in which the projectile overlaps that player calls Hits,
 * which is throttled to once per 0.02 s and stops after 25 hits.
 */
using UnityEngine;

public class HadukenCollition : MonoBehaviour {

	private SpriteRenderer sDestello;
	private Jugador enemigo;
	private Animator animPower, animGolpes;
	private GameObject target;
	private bool rangoHits;
	private int hits = 25;
	private float fixY = 0.2f;

	/// <summary>
	/// The parent must be tagged Jugador1 or Jugador2, because target is used right after this
	/// choice.
	/// </summary>
	void Start(){
		if(transform.parent.tag == "Jugador1"){
			target = GameObject.FindGameObjectWithTag("Jugador2");
		}else if(transform.parent.tag=="Jugador2"){
			target = GameObject.FindGameObjectWithTag("Jugador1");
		}
		enemigo = target.GetComponent<Jugador>();
		animGolpes = target.GetComponent<Animator>();
	}

	void Update(){
	}

	void OnTriggerStay2D(Collider2D other){

		if(transform.parent.tag == "Jugador1" && other.tag == "Jugador2"){
			Hits();
		}else if(transform.parent.tag == "Jugador2" && other.tag == "Jugador1"){
			Hits();
		}
	}

	void SetRango(){
		rangoHits = false;
	}
	
	/// <summary>
	/// Each hit spawns a 0.08 s impact sprite at the opponent's x, plays Golpeado, and pushes the
	/// opponent by 2350 on x. At 0 hits it only clears the opponent's doingPower flag.
	/// </summary>
	void Hits(){
		if(rangoHits)return;
		
		if(hits <= 0){
			CancelInvoke("Hits");
			enemigo.doingPower = false;
			return;
		}
		
		GameObject destello = (GameObject)Instantiate(Resources.Load("Powers/Fight/Haduken/impactoHaduken"));
		sDestello = destello.GetComponent<SpriteRenderer>();
		destello.transform.position = new Vector2(enemigo.transform.position.x, transform.position.y);
		animGolpes.Play("Golpeado");
		SoundManager.PlaySFX("hitA");
		DestroyObject(destello, 0.08f);
		
		// A target with localScale.x of 1 or more is pushed toward negative x and gets a mirrored
		// impact sprite; any other target is pushed toward positive x.
		if(target.transform.localScale.x >= 1){
			target.GetComponent<Rigidbody2D>().AddForce((new Vector2 (-2350, 0)));
			destello.transform.localScale = new Vector2(-1, 1);
		} else {
			target.GetComponent<Rigidbody2D>().AddForce((new Vector2 (2350, 0)));
			destello.transform.localScale = new Vector2(1, 1);
		}
		enemigo.Dracula(4.8f);
		enemigo.doingPower = true;

		hits --;
		rangoHits = true;
		Invoke("SetRango", 0.02f);
	}

}
