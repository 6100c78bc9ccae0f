/*
 * Spawns one copy of the Cabeza prefab from Resources when it starts.
 */
using UnityEngine;

public class DynamicPiedra : MonoBehaviour {
	
	GameObject piedra;

	void Start () {
		piedra = (GameObject)Instantiate (Resources.Load ("DinamicasDeJuego/Prefabs/Cabeza"));

	}
}
