/*
 * Spawns the EscenarioChicharo stage and, starting 3 s later, repeatedly opens its "Conpuerta"
 * gate by making the collider a trigger for 0.4 s and instantiating a chicharo1 prefab. The
 * interval vel starts at 3.5 s and shrinks by 0.1 per spawn down to 0.8 s. The loop stops once
 * MarcadorTiempo.terminoJuego is true.
 */
using UnityEngine;

public class DynamicChicharo : MonoBehaviour {

	GameObject escenario;
	GameObject chicharo;
	BoxCollider2D compuerta;
	MarcadorTiempo marcador;
	private float vel = 3.5f;

	void Start () {
		escenario = (GameObject)Instantiate(Resources.Load("DinamicasDeJuego/Prefabs/Fase7/Chicharo/EscenarioChicharo"));
		compuerta = escenario.transform.FindChild("Conpuerta").GetComponent<BoxCollider2D>();
		marcador = GameObject.FindGameObjectWithTag ("IniciarJuego").GetComponent<MarcadorTiempo> ();
		Invoke ("Vaina", 3);
	}

	void Vaina(){
		Invoke ("AbrirCompuerta", vel);
	}

	// Update is called once per frame
	void Update () {
		// The L key spawns an extra chicharo and also gives its IgnoreCollision this script and
		// the ball.
		if (Input.GetKeyDown("l")) {
			compuerta.isTrigger = true;
			Invoke ("CerrarCompuerta", 0.4f);
			chicharo = (GameObject)Instantiate(Resources.Load("DinamicasDeJuego/Prefabs/Fase7/Chicharo/chicharo1"));
			chicharo.GetComponent<IgnoreCollision>().chicharo = this;
			chicharo.GetComponent<IgnoreCollision>().balon =  GameObject.FindGameObjectWithTag ("Balon");
		}
	}

	void CerrarCompuerta(){
		compuerta.isTrigger = false;
	}

	void AbrirCompuerta(){
		if (marcador.terminoJuego == true) {
			return;
		}
		compuerta.isTrigger = true;
		Invoke ("CerrarCompuerta", 0.4f);
		chicharo = (GameObject)Instantiate(Resources.Load("DinamicasDeJuego/Prefabs/Fase7/Chicharo/chicharo1"));
		// Example: 3.5, 3.4, 3.3 and so on; after about 27 spawns the interval stays at the 0.8
		// floor.
		vel -= 0.1f;
		if (vel <= 0.8f) {
			vel = 0.8f;
		}
		Invoke ("AbrirCompuerta", vel);
	}
}
