// Buster X (opponent 63): fires his buster at intervals, as Bullet does with his own shot.
using UnityEngine;

public class BusterX : Bullet {

	void Awake () {
		prefab = "DinamicasDeJuego/Prefabs/BusterX/Bala";
	}
}
