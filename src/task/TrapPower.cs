// Base of the trap powers: the match clock (targets: Power.getTarget).
using UnityEngine;

public class TrapPower : Power {

	public int time;
	public MarcadorTiempo marcadorTiempo;

	void Awake(){
		marcadorTiempo = GameObject.FindGameObjectWithTag ("IniciarJuego").GetComponent<MarcadorTiempo> ();
	}
}
