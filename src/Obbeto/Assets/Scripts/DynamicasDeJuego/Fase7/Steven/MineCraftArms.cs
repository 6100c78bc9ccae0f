/*
 * Drives a weapon that falls in spinning, is picked up by the first player who touches it, and
 * then hurts the other player on contact. OnCollisionEnter2D removes the physics body, turns the
 * collider into a trigger and hands the object to DynamicSteven.AddArm, recording the owner in
 * player1 or player2. The trigger callbacks then react only to the opposite player's tag. The cd
 * flag and an Invoke of Cd space out the hits.
 */
using UnityEngine;

public class MineCraftArms : MonoBehaviour {

	private GameObject limiteArriba;
	public DynamicSteven steven;
	private bool player1, player2, cd;
	private Jugador jugador;

	#region MonoBehaviour methods

	void Start () {
		limiteArriba = GameObject.FindGameObjectWithTag("limiteArriba");
		// Lets the falling weapon pass through the top boundary collider instead of stopping on
		// it.
		Physics2D.IgnoreCollision(this.GetComponent<Collider2D>(), limiteArriba.GetComponent<Collider2D>());

		// Spins in a random direction with an integer torque from 50 to 99.
		if(Random.Range(0,2) == 1){
		this.GetComponent<Rigidbody2D>().AddTorque(Random.Range(50,100));
		}
		else{
			this.GetComponent<Rigidbody2D>().AddTorque(Random.Range(50,100)*-1);
		}
	}
	
	void Update () {

		// While held, the weapon's local z rotation is forced back to zero every frame so it stays
		// upright in the slot.
		if(this.transform.parent){
			if(this.transform.localEulerAngles.z != 0){
				this.transform.localEulerAngles = new Vector3(0,0,0);
			}
		}
	}

	void OnCollisionEnter2D(Collision2D coll){
		if(coll.gameObject.tag == "Jugador1"){
			// Once the collider is a trigger, no further collision events arrive, so the owner
			// flag is set once and the weapon then acts only through the trigger callbacks below.
			Destroy(this.gameObject.GetComponent<Rigidbody2D>());
			this.gameObject.GetComponent<PolygonCollider2D>().isTrigger = true;
			this.transform.eulerAngles = new Vector3(0,0,0);
			steven.AddArm(coll.gameObject, this.gameObject);
			player1 = true;
		}
		else if (coll.gameObject.tag == "Jugador2"){
			this.gameObject.GetComponent<PolygonCollider2D>().isTrigger = true;
			Destroy(this.gameObject.GetComponent<Rigidbody2D>());
			this.transform.eulerAngles = new Vector3(0,0,0);
			steven.AddArm(coll.gameObject, this.gameObject);
			player2 = true;
		}
	}

	void OnTriggerEnter2D(Collider2D coll){
		// First contact with the opponent: arma3 passes 20 to Dracula, arma2 passes 15 and any
		// other name 10, followed by Sangrar and a sound. cd then blocks every further hit,
		// including those from OnTriggerStay2D, for 1 s. The opponent's Jugador is cached on the
		// first hit and reused afterward.
		if(coll.gameObject.tag == "Jugador1" && player2 && !cd){
			cd = true;
			Invoke ("Cd", 1);
			if(!jugador){
			jugador = coll.gameObject.GetComponent<Jugador>();
			if(this.gameObject.name == "arma3")
				jugador.Dracula(20);
			else if(this.gameObject.name == "arma2")
				jugador.Dracula(15);
			else jugador.Dracula(10);
			jugador.Sangrar();
			}
			else{
				if(this.gameObject.name == "arma3")
					jugador.Dracula(20);
				else if(this.gameObject.name == "arma2")
					jugador.Dracula(15);
				else jugador.Dracula(10);
				jugador.Sangrar();
			}
			SoundManager.PlaySFX(SoundManager.LoadFromGroup("Noqueo"));
		}
		else if (coll.gameObject.tag == "Jugador2" && player1 && !cd){
			cd = true;
			Invoke ("Cd", 1);
			if(!jugador){
			jugador = coll.gameObject.GetComponent<Jugador>();
				if(this.gameObject.name == "arma3")
					jugador.Dracula(20);
				else if(this.gameObject.name == "arma2")
					jugador.Dracula(15);
				else jugador.Dracula(10);
			jugador.Sangrar();
			}
			else{
				if(this.gameObject.name == "arma3")
					jugador.Dracula(20);
				else if(this.gameObject.name == "arma2")
					jugador.Dracula(15);
				else jugador.Dracula(10);
				jugador.Sangrar();
			}
			SoundManager.PlaySFX(SoundManager.LoadFromGroup("Noqueo"));
		}
	}

	void OnTriggerStay2D(Collider2D coll){
		// Continued contact uses smaller values, 10, 7 or 5, every 0.25 s once cd is clear.
		// Example with arma2: 15 on entry, nothing for 1 s, then 7 about four times a second.
		if(coll.gameObject.tag == "Jugador1" && player2 && !cd){
			cd = true;
			Invoke ("Cd", 0.25f);
			if(!jugador){
				jugador = coll.gameObject.GetComponent<Jugador>();
				if(this.gameObject.name == "arma3")
					jugador.Dracula(10);
				else if(this.gameObject.name == "arma2")
					jugador.Dracula(7);
				else jugador.Dracula(5);
				jugador.Sangrar();
			}
			else{
				if(this.gameObject.name == "arma3")
					jugador.Dracula(10);
				else if(this.gameObject.name == "arma2")
					jugador.Dracula(7);
				else jugador.Dracula(5);
				jugador.Sangrar();
			}
			SoundManager.PlaySFX(SoundManager.LoadFromGroup("Noqueo"));
		}
		else if (coll.gameObject.tag == "Jugador2" && player1 && !cd){
			cd = true;
			Invoke ("Cd", 0.25f);
			if(!jugador){
			jugador = coll.gameObject.GetComponent<Jugador>();
			if(this.gameObject.name == "arma3")
				jugador.Dracula(10);
			else if(this.gameObject.name == "arma2")
				jugador.Dracula(7);
			else jugador.Dracula(5);

			jugador.Sangrar();
			}
			else{
				if(this.gameObject.name == "arma3")
					jugador.Dracula(10);
				else if(this.gameObject.name == "arma2")
					jugador.Dracula(7);
				else jugador.Dracula(5);
				jugador.Sangrar();
			}
			SoundManager.PlaySFX(SoundManager.LoadFromGroup("Noqueo"));
		}
	}

	#endregion

	void Cd(){
		cd = false;
	}

}
