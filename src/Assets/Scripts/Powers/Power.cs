// Base of the character (Jugador) and of every power: the controls and the computer fire a power with triggerPower.
using UnityEngine;

public class Power : MonoBehaviour {

	public virtual void triggerPower(){
	}
}
