// Kike (opponent 23): at intervals his waves tire the rival (Jugador.OndasEffect), who recovers a few seconds later.
using UnityEngine;

public class Kike : MonoBehaviour {

	Jugador rival;
	MarcadorTiempo marcador;

	void Start () {
		marcador = GameObject.FindGameObjectWithTag ("IniciarJuego").GetComponent<MarcadorTiempo> ();
		int random = Random.Range (6, 10);
		InvokeRepeating ("Ondas", random, random);
	}

	void Ondas(){
		if (marcador.terminoJuego || !marcador.canPlayPlayer) {
			return;
		}
		rival = GameObject.FindGameObjectWithTag ("Jugador1").GetComponent<Jugador> ();
		rival.OndasEffect ();
		Invoke ("Recuperar", 3);
	}

	void Recuperar(){
		rival.Recuperacion ();
	}
}
