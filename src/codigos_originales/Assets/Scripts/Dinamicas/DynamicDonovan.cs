/*
 * Runs a repeating eagle attack on the player tagged Jugador1. A timer starts a hunt, and Update
 * flies the eagle to a point above the player. After a half-second pause it hangs the player from
 * the eagle, climbs to x = -9 and sweeps toward x = 6, while a spawned button lets the player
 * break free. Soltar ends the lift after 5 seconds or on the tenth button press, the eagle exits
 * to its corner, and ResetDynamic clears every flag and schedules the next hunt. The boolean
 * fields hold the phase, and only one of cazar, elevar and salida drives movement in a frame.
 */
using UnityEngine;

public class DynamicDonovan : MonoBehaviour {

	GameObject jugador1;
	GameObject aguila;
	GameObject boton;
	Rigidbody2D rJugador;
	Vector2 destino;
	Vector2 destinoEnVuelo;
	Vector2 dest1,dest2,dest3;
	float velocity = 15f;
	float velocityAguila = 5f;
	float padingX = 1f;
	float fixY = 2f;
	float rangoY = 3f;
	bool cd;
	bool cazar;
	bool elevar;
	bool stayFly;
	bool salida;
	bool move1, move2, move3;
	bool actBoton;
	bool playAnimation;
	Jugador jugador;
	Animator anim;
	Animator animPlayer;
	SpriteRenderer srAguila;
	int contador;
	MarcadorTiempo marcador;
	// Use this for initialization
	void Start () {
		jugador1 = GameObject.FindGameObjectWithTag ("Jugador1");
		jugador = jugador1.GetComponent<Jugador> ();
		rJugador = jugador1.GetComponent<Rigidbody2D> ();
		aguila =(GameObject) Instantiate(Resources.Load("DinamicasDeJuego/Prefabs/Fase7/Donovan/Aguila"));
		anim = aguila.gameObject.GetComponent<Animator> ();
		srAguila = aguila.gameObject.GetComponent<SpriteRenderer> ();
		animPlayer = jugador1.GetComponent<Animator> ();
		anim.enabled = false;
		// Integer Random.Range excludes the maximum, so the first hunt starts 9 to 14 seconds in.
		Invoke ("Cazar", Random.Range (9, 15)); 
		marcador = GameObject.FindGameObjectWithTag ("IniciarJuego").GetComponent<MarcadorTiempo> (); 
	}
	
	// Update is called once per frame
	void Update () {
		if (cazar) {
			destino = jugador1.transform.position;
			aguila.transform.position = Vector3.MoveTowards (aguila.transform.position, new Vector2 (destino.x + padingX, (destino.y + fixY)), velocity * Time.deltaTime);
			if (Vector2.Distance (aguila.transform.position, new Vector2 (destino.x + padingX, (destino.y + fixY))) <= 0.2f) {
				cazar = false;
				jugador.doingPower = true;
				// Between here and Elevar neither cazar nor elevar is set, so the eagle holds
				// still for 0.5 seconds.
				Invoke ("Elevar", 0.5f);
				anim.enabled = true;
			}	
		} else if (elevar) {
			if (!move1) {
				aguila.transform.position = Vector3.MoveTowards (aguila.transform.position, new Vector2 (-9f, destinoEnVuelo.y + rangoY), velocityAguila  * Time.deltaTime);
				// Reparenting every frame and fixing the local offset keeps the player hanging
				// below the eagle as it moves.
				jugador.transform.parent = aguila.transform;
				jugador.transform.localPosition = new Vector2 (-1.07f, -2f);
				jugador.transform.localScale =  new Vector2 (1f, 1f);
				if(!playAnimation){
					playAnimation = true;
					animPlayer.Play("AnimLiberarBoton");
				}
				print ("Elevando");
			}
			// stayFly makes this block run once per lift: it schedules the release, sets the sweep
			// target at the current height and gives the button a reference back to this script.
			if (aguila.transform.position.x <= -9f && !stayFly) {
				stayFly = true;
				Invoke ("Soltar", 5f);
				dest1 = new Vector2 (6f, aguila.transform.position.y);
				dest2 = new Vector2 (-6f, aguila.transform.position.y);
				move1 = true;
				print ("LLega arriba");
				boton =  Instantiate<GameObject> (Resources.Load<GameObject> ("DinamicasDeJuego/Prefabs/Fase7/Donovan/boton"));
				boton.GetComponent<PsyBoton> ().bonovan = this;
			}
			if (move1) {
				// 5 / 2.5 gives a sweep speed of 2 units per second. Once dest1 is reached move1
				// clears, so the climb block above pulls the eagle back toward x = -9 until
				// release.
				aguila.transform.position = Vector3.MoveTowards (aguila.transform.position, dest1, (velocityAguila/2.5f) * Time.deltaTime);//se reduce la velocidad con "/ ?"
				aguila.transform.localScale = new Vector2(-1f,1f);
				if(Vector2.Distance (aguila.transform.position, dest1) <= 0.2f){
					move1 = false;
					move2 = true;
					print ("Destino 1 " + dest1);
				}
			}
			
		
		}else if(salida){
			aguila.transform.position = Vector3.MoveTowards (aguila.transform.position, new Vector2 (10.57f, 6.68f), velocity  * Time.deltaTime);
			
			if(Vector2.Distance(aguila.transform.position,new Vector2(10.57f,6.68f) ) <= 0.2f){
				salida = false;
				ResetDynamic();
				print ("Salida");
			}
		}
		
	}

	void Cazar(){
		marcador.special = true;
		cazar = true;
		Invoke ("Sonido", 0.8f);
	}
	void Sonido(){
		SoundManager.PlaySFX ("poderAguila");
	}
	void Elevar(){
		destinoEnVuelo = aguila.transform.position;
		rJugador.isKinematic = true;
		elevar = true;
	}
	void Soltar(){
		elevar = false;
		salida = true;
		rJugador.isKinematic = false;
		jugador.doingPower = false;
		jugador.transform.parent = null;
		jugador.transform.localScale =  new Vector2 (1f, 1f);
		contador = 0;
		animPlayer.Play ("animLiberar");
		print ("Soltar");
	}
	public void ResetDynamic(){
		cd = false;
		cazar = false;
		elevar = false;
		stayFly = false;
		salida = false;
		move1 = false;
		move2 = false;
		move3 = false;
		actBoton = false;
		playAnimation = false;
		rJugador.isKinematic = false;
		aguila.transform.position = new Vector2 (10.57f, 6.68f);
		aguila.transform.localScale = new Vector2(1f,1f);
		jugador.doingPower = false;
		// Cancels the timed release that is still pending when dButton has already released the
		// player early.
		CancelInvoke ("Soltar");
		if(boton){
			Destroy(boton);
		}
		Invoke ("Cazar", Random.Range (7, 11));
		marcador.special = false;
	}
	/// <summary>
	/// Counts presses from the button; Soltar zeroes contador, so each lift needs ten new presses.
	/// </summary>
	public void dButton(){
		contador += 1;
		if(contador >= 10){
			Destroy (boton);
			Soltar();
		}
	}
	public void ApplyForce(){
		
	}
}
