// Mr. Bin's stage (opponent 1): places his stage prefab.
using UnityEngine;

public class DynamicMrB : MonoBehaviour {

	GameObject mrB;

	void Start () {
		mrB = (GameObject)Instantiate (Resources.Load ("DinamicasDeJuego/Prefabs/MrB/MrB"));
	}
}
