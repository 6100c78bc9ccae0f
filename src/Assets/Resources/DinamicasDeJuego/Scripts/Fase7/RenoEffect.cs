/*
 * Handles one dropped gift. Below y = 2 its BoxCollider2D becomes solid. On landing on a
 * plataforma, its Rigidbody2D is removed and the collider turns back into a trigger 0.1 s later.
 * The first player to touch it gets one of eight random effects, shown on a text prefab that lasts
 * one second. The gift then hides and is destroyed 5 s later.
 */
using UnityEngine;

public class RenoEffect : MonoBehaviour {

	bool choque;
	bool dest;
	bool obtenido;
	Rigidbody2D rRegalo;
	GameObject explosion;
	GameObject objRegalos;
	ResultadosHome resultHome;
	Jugador jugador1;
	Jugador jugador2;
	private MarcadorTiempo marcador;
	tk2dTextMesh txtRegalo;
	bool p1Mod;
	bool p2Mod;
	float auxBuffP1;
	float auxBuffP2;

	void Start () {
		rRegalo = GetComponent<Rigidbody2D> ();
		resultHome = GameObject.FindGameObjectWithTag ("TempCoins").GetComponent<ResultadosHome> ();
		jugador1 = GameObject.FindGameObjectWithTag ("Jugador1").GetComponent<Jugador> ();
		jugador2 = GameObject.FindGameObjectWithTag ("Jugador2").GetComponent<Jugador> ();
		marcador = GameObject.FindGameObjectWithTag("IniciarJuego").GetComponent<MarcadorTiempo>();
	}
	
	void Update () {
		// dest keeps this from running twice, and landing also sets it, so a gift that lands early
		// stays a trigger.
		if (transform.position.y <= 2f && !dest) {
			gameObject.GetComponent<BoxCollider2D> ().isTrigger = false;
			dest = true;
		}
	}

	void Body(){
		gameObject.GetComponent<BoxCollider2D> ().isTrigger = true;
	}

	void OnCollisionEnter2D(Collision2D coll){
		if (coll.gameObject.tag == "plataforma" && choque == false) {
			// Removing the body stops the fall, so the gift stays where it landed.
			Destroy (rRegalo);
			dest = true;
			Invoke ("Body", 0.1f);
		}
	}

	void OnTriggerEnter2D(Collider2D coll){
		// obtenido lets only one player claim the gift. Ocultar also disables the collider, so
		// clearing obtenido a second later does not allow a second claim.
		if (coll.gameObject.tag == "Jugador1" && obtenido == false) {
			obtenido = true;
			Regalos (1);
			Ocultar ();
			Invoke ("cd", 1);

		} else if (coll.gameObject.tag == "Jugador2" && obtenido == false) {
			Regalos (2);
			Ocultar ();
			obtenido = true;
			Invoke ("cd", 1);
		}
	}

	void Ocultar(){
		GetComponent<SpriteRenderer> ().enabled = false;
		GetComponent<BoxCollider2D> ().enabled = false;
		DestroyObject (gameObject, 5);
	}

	void cd(){
		obtenido = false;
	}

	void Regalos(int player){
		objRegalos = (GameObject)Instantiate (Resources.Load ("DinamicasDeJuego/Prefabs/Fase4/Reno/txtregalos"));
		txtRegalo = objRegalos.transform.GetChild (0).GetComponent<tk2dTextMesh>();
		DestroyObject (objRegalos,1);
		// 0 - 1- 2- 3- 4- 5 - 6 - 7
		int cantReg = Random.Range (0, 8);

		switch (cantReg) {
		case 0:
			RegalaMonedas ();//moenda
			txtRegalo.text = "+ 20 Coins";

			break;
		case 1:
			Explota (); //explosion
			txtRegalo.text = "explosion";
			break;
		case 2:
			Buff (player); //buff
			txtRegalo.text = "buff";
			break;
		case 3:
			deBuff (player); //debuff
			txtRegalo.text = "debuff";
			break;
		case 4:
			Noqueo (player); //noqueo
			txtRegalo.text = "knockout";
			break;
		case 5:
			FullPower (player); //full power
			txtRegalo.text = "full power";
			break;
		case 6:
			ExtraGol (player); //2 goles
			txtRegalo.text = "extra goals";
			break;
		case 7:
			RandomPower (player);
			FullPower (player);
			txtRegalo.text = "random power";
			break;
		}
		SoundManager.PlaySFX("getItem");
	}

	void RegalaMonedas(){
		// The amount is set before setResult, which receives the gift's local position.
		resultHome.coinsWin = 20;
		resultHome.setResult (new Vector2 (transform.localPosition.x, transform.localPosition.y));
	}

	void Explota(){
		explosion = (GameObject)Instantiate (Resources.Load ("Boost/Prefabs/Pared/Explosion"));
		explosion.transform.position = new Vector2 (transform.position.x, transform.position.y);
		SoundManager.StopSFXObject(gameObject);
		SoundManager.PlaySFX ("ExplosionMisil");
		// The blast hurts any player within 1.5 units, no matter who opened the gift.
		if (Vector3.Distance (transform.position, jugador1.transform.position) < 1.5f) {
			jugador1.Dracula (60);
			jugador1.Sangrar ();
		}
		if (Vector3.Distance (transform.position, jugador2.transform.position) < 1.5f) {
			jugador2.Dracula (60);
			jugador2.Sangrar ();
		}
	}
	/// <summary>
	/// Stores the opposite of the last Rebuff argument, 0.3 here, in auxBuff so that Normal can
	/// pass it back 4 s later.
	/// </summary>
	void Buff(int player){
		if (player == 1) {
			jugador1.Rebuff (10, 10, 12, 12, 0.3f);
			p1Mod = true;
			auxBuffP1 = -0.3f;
		} else {
			jugador2.Rebuff (10, 10, 12, 12, 0.3f);
			p2Mod = true;
			auxBuffP2 = -0.3f;
		}
		Invoke ("Normal", 4);
	}
	void deBuff(int player){
		if (player == 1) {
			jugador1.Rebuff (1, 1, 1, 1, -0.3f);
			p1Mod = true;
			auxBuffP1 = 0.3f;
		} else {
			jugador2.Rebuff (1, 1, 1, 1, -0.3f);
			p2Mod = true;
			auxBuffP2 = 0.3f;
		}
		Invoke ("Normal", 4);
	}
	/// <summary>
	/// Sets modified stats to 5 and applies the stored offset. For example, after Buff with 0.3,
	/// Normal passes -0.3, and after deBuff with -0.3 it passes 0.3.
	/// </summary>
	void Normal(){
		if (p1Mod) {
			jugador1.Rebuff (5, 5, 5, 5, auxBuffP1);
			p1Mod = false;
		}
		if (p2Mod) {
			jugador2.Rebuff (5, 5, 5, 5, auxBuffP2);
			p2Mod = false;
		}
	}

	void Noqueo(int player){
		if (player == 1) {
			jugador1.noquear (0);
		} else {
			jugador2.noquear (1);
		}
	}

	void FullPower(int player){
		if (player == 1) {
			jugador1.Boost (2);
		} else {
			jugador2.Boost (2);
		}
	}

	void ExtraGol(int player){
		// The side number, 1 or 2, is passed to MarcadorTiempo.Boost three times for each gift.
		if (player == 1) {
			marcador.Boost (1);
			marcador.Boost (1);
			marcador.Boost (1);
		} else {
			marcador.Boost (2);
			marcador.Boost (2);
			marcador.Boost (2);
		}
	}

	void RandomPower(int player){
		if (player == 1) {
			jugador1.randomPowers ();
		} else {
			jugador2.randomPowers ();
		}
	}
}
