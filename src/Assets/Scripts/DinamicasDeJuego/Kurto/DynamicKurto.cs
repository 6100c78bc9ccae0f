/*
 * On start, spawns a clay prefab, then every 3 to 6 seconds spawns a tennis ball 0.8 left of and
 * 0.3 above the object tagged Jugador2.
 */
using UnityEngine;

public class DynamicKurto : MonoBehaviour {

	private GameObject jugador, bola;

	private float fixY, padingX;

	private int random;

	private GameObject arcilla;
	// Use this for initialization
	void Start () {

		arcilla = (GameObject)Instantiate (Resources.Load ("DinamicasDeJuego/Prefabs/Fase3/Kurto/arcilla"));
		random = Random.Range (3, 7);
		// The delay and the repeat interval share one random value, so the period stays fixed for
		// this component's life.
		InvokeRepeating ("Musica", random, random);
		padingX = -.8f;
		fixY = .3f;
		jugador = GameObject.FindGameObjectWithTag ("Jugador2");
	}
	/// <summary>
	/// Musica this instance.
	/// </summary>
	void Musica(){
		bola = (GameObject)Instantiate (Resources.Load ("DinamicasDeJuego/Prefabs/Fase3/Kurto/TennisBall"));
		bola.transform.position = new Vector2 (jugador.transform.position.x + padingX ,jugador.transform.position.y + fixY);
	}
}
