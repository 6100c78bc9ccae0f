// Buster X (opponent 63): fires his buster at intervals.
using UnityEngine;

public class BusterX : MonoBehaviour {

	GameObject bala;
	MarcadorTiempo marcador;
	float padingX = -1.2f;
	float fixY = .2f;

	void Start () {
		marcador = GameObject.FindGameObjectWithTag ("IniciarJuego").GetComponent<MarcadorTiempo> ();
		int random = Random.Range (4, 8);
		InvokeRepeating ("Disparar", random, random);
	}

	void Disparar(){
		if (marcador.terminoJuego || !marcador.canPlayPlayer) {
			return;
		}
		bala = (GameObject)Instantiate (Resources.Load ("DinamicasDeJuego/Prefabs/BusterX/Bala"));
		bala.transform.position = new Vector2 (transform.position.x + padingX, transform.position.y + fixY);
	}
}
