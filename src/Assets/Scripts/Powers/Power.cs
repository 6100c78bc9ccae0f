// Base of the character (Jugador) and of every power: the controls and the computer fire a power with triggerPower;
// the powers find their targets with getTarget (0 Jugador1, 1 Jugador2, 2 and 3 the goals each side aims at).
using UnityEngine;

public class Power : MonoBehaviour {

	public virtual void triggerPower(){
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
