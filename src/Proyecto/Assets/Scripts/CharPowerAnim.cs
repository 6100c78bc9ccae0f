// The power cut-in (tag "CharPowerAnim"): shows the character firing a power, through CrearPersonajes.AnimacionPoder.
using UnityEngine;

public class CharPowerAnim : MonoBehaviour {

	CrearPersonajes personajes;

	public void AnimacionPoder(string jugador, int tiempoPartido){
		if(!personajes){
			personajes = GameObject.FindGameObjectWithTag ("IniciarJuego").GetComponent<CrearPersonajes> ();
		}
		if(jugador == "Jugador1"){
			personajes.AnimacionPoder (1, tiempoPartido);
		}else{
			personajes.AnimacionPoder (2, tiempoPartido);
		}
	}
}
