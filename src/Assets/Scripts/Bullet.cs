// Mario Pro (opponent 65): from his surprise box he shoots little balls at intervals.
using UnityEngine;

/// <summary>
/// Fires the prefab named by prefab on a repeating timer, placing each shot 1.2 left of and 0.2
/// above the shooter.
/// </summary>
public class Bullet : MonoBehaviour {

	GameObject bala;
	protected string prefab = "Unicos/Mario/bala";
	MarcadorTiempo marcador;
	float padingX = -1.2f;
	float fixY = .2f;

	void Start () {
		marcador = GameObject.FindGameObjectWithTag ("IniciarJuego").GetComponent<MarcadorTiempo> ();
		// Int Random.Range excludes 8, so the first delay and every repeat use one value of 4 to 7
		// seconds.
		int random = Random.Range (4, 8);
		InvokeRepeating ("Disparar", random, random);
	}

	void Disparar(){
		if (marcador.terminoJuego || !marcador.canPlayPlayer) {
			return;
		}
		bala = (GameObject)Instantiate (Resources.Load (prefab));
		bala.transform.position = new Vector2 (transform.position.x + padingX, transform.position.y + fixY);
	}
}
