/*
 * In the Game scene only, shifts this object's height by how far the aspect-fitted camera size
 * exceeds 4.8.
 */
using UnityEngine;

public class AjustarAltura : MonoBehaviour {

	float ancho, alto, ajsuteAltura;

	void Start(){
		if(Application.loadedLevelName == "Game"){
			ajustarAltura();
		}
	}

	void ajustarAltura(){
		ancho = Screen.width;
		alto = Screen.height;
		
		// Example: a 16:9 screen gives 3.6, so y becomes -1.2.
		float newSize = (4.8f * (4f / 3f / (ancho / alto))) / 1f;
		
		ajsuteAltura = newSize - 4.8f;

		transform.position = new Vector3 (transform.position.x, ajsuteAltura, transform.position.z);
	}
}
