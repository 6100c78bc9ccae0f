/*
 * Spawns one Red prefab from Resources when the object starts.
 */
using UnityEngine;

public class DynamicNadali : MonoBehaviour {
	GameObject red;

	void Start(){
		red = (GameObject)Instantiate (Resources.Load ("DinamicasDeJuego/Prefabs/Fase3/Nadali/Red"));
	}
}
