// Base of the power shots: power value, speeds and force, the match clock, the ball and the targets (0 Jugador1, 1 Jugador2, 2 and 3 the goals each side aims at).
using UnityEngine;

public class ShootPower : Power {

	public int iv;
	public float ix;
	public float iy;
	public float force;
	public int time;
	public GameObject ball;
	public MarcadorTiempo marcadorTiempo;

	public MarcadorTiempo getMarcadorTiempo(){
		marcadorTiempo = GameObject.FindGameObjectWithTag ("IniciarJuego").GetComponent<MarcadorTiempo> ();
		return marcadorTiempo;
	}

	public GameObject getBall(){
		return GameObject.FindGameObjectWithTag ("Balon");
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
