// Gaucho's stage (opponent 4): places his stage prefab.
using UnityEngine;

public class DynamicGaucho : MonoBehaviour {

	GameObject gaucho;

	void Start () {
		gaucho = (GameObject)Instantiate (Resources.Load ("DinamicasDeJuego/Prefabs/Gaucho/Gaucho"));
	}
}
