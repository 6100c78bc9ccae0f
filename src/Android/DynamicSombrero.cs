// Sombrero's stage (opponent 6): places his stage prefab.
using UnityEngine;

public class DynamicSombrero : MonoBehaviour {

	GameObject sombrero;

	void Start () {
		sombrero = (GameObject)Instantiate (Resources.Load ("DinamicasDeJuego/Prefabs/Sombrero/Sombrero"));
	}
}
