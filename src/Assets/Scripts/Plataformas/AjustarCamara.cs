/*
 * Sets the orthographic size to 4.8 on a 4:3 screen, and proportionally smaller on wider screens.
 */
using UnityEngine;

public class AjustarCamara : MonoBehaviour {
	
	public Camera camara;
	
	float ancho, alto, ajustarAltura;
	
	void Start () {
		
		ancho = Screen.width;
		alto = Screen.height;
		
		float newSize = (4.8f * (4f / 3f / (ancho / alto))) / 1f;
		
		camara.orthographicSize = newSize;
		
		ajustarAltura = (newSize * 4.05f)/4.8f;
		
	}
}
