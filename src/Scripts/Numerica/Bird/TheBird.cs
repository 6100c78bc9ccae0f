/*
 * Cycles wind gusts and fire rain on timers, starting 2 to 3 seconds in. Intensidad tilts global
 * 2D gravity sideways, plays a gust sound and queues two FireRain drops. Cancelar then restores
 * normal gravity and schedules the next round 6 to 8 seconds later. ventisca blocks gusts and fire
 * for 3 seconds after each reset.
 */
using UnityEngine;

public class TheBird : MonoBehaviour {
	float random;
	GameObject fire;
	float rFire;
	float fuerzaViento;
	bool  ventisca;
	float viento;
	// Use this for initialization
	void Start () {
		Invoke ("Iniciar",Random.Range (2,4));
	}
	
	void Iniciar () {
		random =Random.Range (3,6);
		Invoke ("Intensidad",random);
	}	
	void Activar(){
		ventisca = false;
	}
	void Cancelar(){
		if (!ventisca) {
			Invoke ("Activar",3);
			Physics2D.gravity = new Vector3 (0,-9.81f,0);
		}
		ventisca = true;
		random = Random.Range (6,9);
		Invoke ("Intensidad",random);
	}
	void FireRain(){
		if (!ventisca) {
			fire = (GameObject)Instantiate (Resources.Load ("DinamicasDeJuego/Prefabs/Fase3/Bird/FireRain"));
			Object.DestroyObject (fire, 4);
		}
	}
	void Intensidad(){
		rFire = 0.5f;
		Invoke ("FireRain",rFire);
		Invoke ("FireRain",rFire+Random.Range(1.0f,1.5f));
		if (!ventisca) {
			// Integer Random.Range excludes its maximum, so fuerzaViento runs from -7 to -10. The
			// values -10 and -9 pick the louder sounds.
			fuerzaViento = -Random.Range(7,11);
			Physics2D.gravity = new Vector3 (-Random.Range(5,9),-9.81f,0);
			if (fuerzaViento <= -10) {
				SoundManager.PlaySFX ("ventisca3");
				print ("Sonido 3");
			} else {
				if (fuerzaViento <= -9) {
					SoundManager.PlaySFX ("ventisca2");
					print ("Sonido 2");
				} else {
					SoundManager.PlaySFX ("ventisca1");
					print ("Sonido 1");
				}
			}
		}
		Invoke ("Cancelar",Random.Range(3,5));
	}	
}
