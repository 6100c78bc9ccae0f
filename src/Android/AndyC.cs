// Andy C's stage (opponent 12): places his stage prefab.
using UnityEngine;

public class AndyC : MonoBehaviour {

	GameObject andy;

	void Start () {
		andy = (GameObject)Instantiate (Resources.Load ("DinamicasDeJuego/Prefabs/AndyC/AndyC"));
	}
}
