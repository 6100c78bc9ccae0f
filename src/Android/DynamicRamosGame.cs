// Ramas's stage (opponent 16): places the cup the player is told to reach (Piojo's 'copa' hint).
using UnityEngine;

public class DynamicRamosGame : MonoBehaviour {

	GameObject copa;

	void Start () {
		copa = (GameObject)Instantiate (Resources.Load ("DinamicasDeJuego/Prefabs/Ramos/Copa"));
	}
}
