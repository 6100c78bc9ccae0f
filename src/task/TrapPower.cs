// Base of the trap powers: the match clock and the targets (0 Jugador1, 1 Jugador2, 2 and 3 the goals each side aims at).
using UnityEngine;

public class TrapPower : Power {

	public int time;
	public MarcadorTiempo marcadorTiempo;

	void Awake(){
		marcadorTiempo = GameObject.FindGameObjectWithTag ("IniciarJuego").GetComponent<MarcadorTiempo> ();
	}

	public GameObject getTarget(int index){
		switch (index) {
		case 0:
			return GameObject.FindGameObjectWithTag ("Jugador1");
		case 1:
			return GameObject.FindGameObjectWithTag ("Jugador2");
		case 2:
			return GameObject.FindGameObjectWithTag ("port1");
		default:
			return GameObject.FindGameObjectWithTag ("port2");
		}
	}
}
