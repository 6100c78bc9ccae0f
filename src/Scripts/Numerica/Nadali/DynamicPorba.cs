/*
 * Spawns one Torre prefab from Resources when the object starts.
 */
using UnityEngine;

public class DynamicPorba : MonoBehaviour {
	GameObject torre;

	void Start(){
		torre = (GameObject)Instantiate (Resources.Load ("DinamicasDeJuego/Prefabs/Fase3/Porba/Torre"));

	}	
}
