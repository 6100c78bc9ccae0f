/*
 * Mirrors Jugador2 at scale 1.3 and spawns two goals named PorteriaYoMing1 and PorteriaYoMing2, so
 * their children can tell which side they belong to.
 */
using UnityEngine;

public class DynamicYoMing : MonoBehaviour {

	GameObject jugador2;
	GameObject porteria1;
	GameObject porteria2;

	void Start () {
		jugador2 = GameObject.FindGameObjectWithTag ("Jugador2");
		jugador2.transform.localScale = new Vector2 (-1.3f, 1.3f);
		porteria1 = (GameObject)Instantiate (Resources.Load ("DinamicasDeJuego/Prefabs/Fase4/YoMing/PorteriaYoMing"));
		porteria1.name = "PorteriaYoMing1";
		// Only the first goal is moved and flipped, and the second keeps the prefab's placement.
		porteria1.transform.position = new Vector2 (-0.97f, -1.07f);
		porteria1.transform.localScale = new Vector2 (-1, 1);
		porteria2 = (GameObject)Instantiate (Resources.Load ("DinamicasDeJuego/Prefabs/Fase4/YoMing/PorteriaYoMing"));
		porteria2.name = "PorteriaYoMing2";
	}
}
