// Cupido's stage (opponent 105): places his stage prefab.
using UnityEngine;

public class DynamicCupid : MonoBehaviour {

	GameObject cupido;

	void Start () {
		cupido = (GameObject)Instantiate (Resources.Load ("DinamicasDeJuego/Prefabs/Cupid/Cupid"));
	}
}
