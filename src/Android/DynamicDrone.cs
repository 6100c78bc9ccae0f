// Drone's stage (opponent 3): places his stage prefab.
using UnityEngine;

public class DynamicDrone : MonoBehaviour {

	GameObject drone;

	void Start () {
		drone = (GameObject)Instantiate (Resources.Load ("DinamicasDeJuego/Prefabs/Drone/Drone"));
	}
}
