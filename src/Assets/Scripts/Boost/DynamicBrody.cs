// The goalkeeper boost (id 0 in Ventajas): places the goalkeeper in front of the player's goal.
using UnityEngine;

public class DynamicBrody : MonoBehaviour {

	GameObject portero;

	void Start () {
		portero = (GameObject)Instantiate (Resources.Load ("Boost/Prefabs/Portero/Portero"));
	}
}
