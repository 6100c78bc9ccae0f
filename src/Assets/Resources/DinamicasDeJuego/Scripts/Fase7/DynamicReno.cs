/*
 * Sends a sleigh on one of two random animations and drops gifts from it. The first sleigh comes 5
 * to 10 seconds after Start. Each gift then schedules the next pass 5 to 7 seconds later, and each
 * pass drops a gift after a delay taken from the shuffled time array. Only Trineo checks
 * terminoJuego, so once a sleigh exists the gift loop keeps running.
 */
using UnityEngine;

public class DynamicReno : MonoBehaviour {

	float[] time;
	GameObject trineo;
	GameObject regalo;
	Animator animTrineo;
	int contador;
	private MarcadorTiempo marcador;
	void Start () {
		// Holds eight delays, each of four values twice. The first sleigh uses index 0, then
		// MoverTrineo walks from index 1, reshuffles after index 7 and starts the next round at 0.
		time = new float[]{ 1, 1.2f, 1.4f, 1.6f, 1, 1.2f, 1.4f, 1.6f };
		reshuffle (time);
		Invoke ("Trineo", Random.Range(5,11));
		marcador = GameObject.FindGameObjectWithTag("IniciarJuego").GetComponent<MarcadorTiempo>();
	}

	void Trineo(){
		if (marcador.terminoJuego) {
			Invoke ("Trineo", Random.Range(5,11));
		} else {
			trineo = (GameObject)Instantiate (Resources.Load ("DinamicasDeJuego/Prefabs/Fase4/Reno/Trineo"));
			animTrineo = trineo.GetComponent<Animator> ();
			if (Random.Range (0, 2) == 1) {
				animTrineo.Play ("animTrineo");
			} else {
				animTrineo.Play ("animTrineo2");
			}
			contador ++;
			Invoke ("Regalo", time [0]);
			SoundManager.PlaySFX ("campanas", false, 0.3f);
		}
	}

	void Regalo(){
		regalo = (GameObject)Instantiate (Resources.Load ("DinamicasDeJuego/Prefabs/Fase4/Reno/regReno"));
		regalo.transform.position = new Vector2 (trineo.transform.position.x - 0.5f, trineo.transform.position.y - 0.5f);
		Invoke ("MoverTrineo", Random.Range(5,8));
	}

	void MoverTrineo(){
		Invoke ("Regalo", time [contador]);
		contador ++;
		if (contador >= time.Length) {
			contador = 0;
			reshuffle (time);
		}
		if (Random.Range (0, 2) == 1) {
				animTrineo.Play ("animTrineo");
			} else {
				animTrineo.Play ("animTrineo2");
			}
		SoundManager.PlaySFX ("campanas", false, 0.3f);
	}

	/// <summary>
	/// Shuffles in place: each position swaps with itself or a later one, chosen at random.
	/// </summary>
	void reshuffle(float[] vec) {
		for (int i = 0; i < vec.Length; i++ ) {
			float tmp = vec[i];
			int r = Random.Range(i, vec.Length);
			vec[i] = vec[r];
			vec[r] = tmp;
		}
	}
}
