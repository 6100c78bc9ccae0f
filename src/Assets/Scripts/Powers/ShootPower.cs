// Base of the power shots: power value, speeds and force, the match clock and the ball (targets: Power.getTarget).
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
}
