// Bethoo's stage (opponent 5): places his stage prefab.
using UnityEngine;

public class DynamicBethoo : MonoBehaviour {

	GameObject bethoo;

	void Start () {
		bethoo = (GameObject)Instantiate (Resources.Load ("DinamicasDeJuego/Prefabs/Bethoo/Bethoo"));
	}
}
