/*
 * Runs a recurring attack for Jugador2. Every 13 or 14 seconds it spawns the luffy-2 prefab. Two
 * seconds before each spawn, Gear tints five of Jugador2's sprites and calls Rebuff, and Normal
 * sets them back five seconds later. While MarcadorTiempo reports terminoJuego, the cycle only
 * reschedules itself. The spawned effect calls Noqueado, which restores Jugador1's rotation one
 * second later.
 */
using UnityEngine;

public class DynamicLuffy : MonoBehaviour {

	GameObject jugador1;
	GameObject jugador2;
	GameObject mano;
	SpriteRenderer bd1;
	SpriteRenderer bd2;
	SpriteRenderer h;
	SpriteRenderer p1;
	SpriteRenderer p2;
	Jugador scJugador;
	int random;
	private MarcadorTiempo marcador;

	void Start () {
		jugador1 = GameObject.FindGameObjectWithTag ("Jugador1");
		jugador2 = GameObject.FindGameObjectWithTag ("Jugador2");
		// Children 0, 1, 3, 4 and 5 of Jugador2 must hold SpriteRenderers, and child 2 is skipped.
		bd1 = jugador2.transform.GetChild (0).GetComponent<SpriteRenderer> ();
		bd2 = jugador2.transform.GetChild (1).GetComponent<SpriteRenderer> ();
		h = jugador2.transform.GetChild (3).GetComponent<SpriteRenderer> ();
		p1 = jugador2.transform.GetChild (4).GetComponent<SpriteRenderer> ();
		p2 = jugador2.transform.GetChild (5).GetComponent<SpriteRenderer> ();
		scJugador = jugador2.GetComponent<Jugador> ();
		// Integer Random.Range excludes the upper bound, so random is 13 or 14 and Gear fires at
		// 11 or 12 seconds.
		random = Random.Range (13, 15);
		Invoke ("RedHank", random);
		Invoke ("Gear", random - 2);
		marcador = GameObject.FindGameObjectWithTag("IniciarJuego").GetComponent<MarcadorTiempo>();
	}

	void RedHank(){
		if (marcador.terminoJuego) {
			random = Random.Range (13, 15);
			Invoke ("RedHank", random);
			Invoke ("Gear", random - 2);
		} else {
			mano = (GameObject)Instantiate (Resources.Load ("DinamicasDeJuego/Prefabs/Fase4/Luffy/luffy-2"));
			mano.transform.position = new Vector2 (14f, -1.98f);
			mano.GetComponent<DynamicLuffyEffect> ().dLuffy = this;
			random = Random.Range (13, 15);
			Invoke ("RedHank", random);
			Invoke ("Gear", random - 2);
		}
	}

	void Gear(){
		if (!marcador.terminoJuego) {
			bd1.color = new Color (1f, 0.374f, 0.827f, 1f);
			bd2.color = bd1.color;
			h.color = bd1.color;
			p1.color = bd1.color;
			p2.color = bd1.color;
			scJugador.Rebuff (8, 8, 10, 12, 0);
			SoundManager.PlaySFX ("gear2");
			Invoke ("Normal", 5);
		}
	}

	void Normal(){
		bd1.color = new Color (1f, 1f, 1f, 1f);
		bd2.color = bd1.color;
		h.color = bd1.color;
		p1.color = bd1.color;
		p2.color = bd1.color;
		scJugador.Rebuff (5, 6, 7, 5, 0);
		print ("debuff");
	}

	public void Noqueado(){
		Invoke ("RestoreAngle", 1);
	}

	/// <summary>
	/// Locks rotation again and zeroes it after DynamicLuffyEffect unlocked it for the knockback
	/// spin.
	/// </summary>
	void RestoreAngle(){
		jugador1.GetComponent<Rigidbody2D> ().fixedAngle = true;
		jugador1.transform.rotation = Quaternion.Euler (0, 0, 0);
	}
}
