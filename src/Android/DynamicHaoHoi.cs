// Hao Hoi's stage (opponent 99): places the bamboo (tag Bambu) the player heads the ball at (Piojo's 'cabecear' hint, BalonCollisiones).
using UnityEngine;

public class DynamicHaoHoi : MonoBehaviour {

	GameObject bambu;

	void Start () {
		bambu = (GameObject)Instantiate (Resources.Load ("DinamicasDeJuego/Prefabs/HaoHoi/Bambu"));
	}
}
