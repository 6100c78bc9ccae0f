/*
 * Works as a knife hit box. Start adds a small, disabled trigger BoxCollider2D and EnbleCollider
 * turns it on. Each Jugador1 touch calls Dracula(30) and Sangrar, then waits 0.15 s before the
 * next one counts.
 */
using UnityEngine;

public class CuchilloChucky : MonoBehaviour {

	public BoxCollider2D collider;
	bool cd;
	Jugador jugador;
	int count;
	void Start () {
		gameObject.AddComponent<BoxCollider2D>();
		collider = gameObject.GetComponent<BoxCollider2D>();
		collider.size = new Vector2(0.13f,0.44f);
		collider.offset = new Vector2(0,-0.17f);
		collider.isTrigger = true;
		collider.enabled = false;
	}

	public void EnbleCollider(){
		collider.enabled = true;
	}
	void OnTriggerEnter2D(Collider2D coll){
		if (coll.gameObject.tag == "Jugador1" && cd == false) {
			if(!jugador){
				jugador = coll.gameObject.GetComponent<Jugador> ();
				jugador.Dracula (30);
				jugador.Sangrar ();
			}else{
				jugador.Dracula (30);
				jugador.Sangrar ();
			}
			SoundManager.PlaySFX(SoundManager.LoadFromGroup("Noqueo"));
			cd = true;
			Invoke("Cd",0.15f);
		}
	}
	void Cd(){
		cd = false;
		// Cd runs once per landed hit, so the third hit switches the collider off until
		// EnbleCollider is called again.
		count++;
		if(count>=3)
		{
			collider.enabled = false;
			count = 0;
		}
	}
}
