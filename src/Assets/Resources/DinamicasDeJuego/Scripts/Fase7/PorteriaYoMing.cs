/*
 * Sits on a child of a spawned goal and tags itself port1 or port2 by its parent's name. When the
 * ball enters a child named porteria-trasera, it calls SumarGol twice: with 1 under
 * PorteriaYoMing2, with 2 under PorteriaYoMing1.
 */
using UnityEngine;

public class PorteriaYoMing : MonoBehaviour {

	public Collider2D colliderCanasta;
	bool cd;
	public MarcadorTiempo marcador;
	void Start () {
		marcador = GameObject.FindGameObjectWithTag("IniciarJuego").GetComponent<MarcadorTiempo>();
		if(gameObject.transform.parent.gameObject.name=="PorteriaYoMing2"){
			gameObject.tag = "port2";
		}else{
			gameObject.tag = "port1";
		}
	}

	void OnTriggerEnter2D(Collider2D coll){
		if (coll.tag == "Balon" && cd == false) {
			if(gameObject.transform.parent.gameObject.name=="PorteriaYoMing2"){
				if(gameObject.name == "porteria-trasera"){
					marcador.SumarGol(1);
					marcador.SumarGol(1);
				}
			}else if (gameObject.transform.parent.gameObject.name == "PorteriaYoMing1") {
				if(gameObject.name == "porteria-trasera"){
					marcador.SumarGol(2);
					marcador.SumarGol(2);
				}
			}
			// The 2-second cooldown starts on any ball entry, even into children other than
			// porteria-trasera.
			cd = true;
			Invoke ("CouldDown", 2);
		}
	}

	void CouldDown(){
		cd = false;
	}
}
