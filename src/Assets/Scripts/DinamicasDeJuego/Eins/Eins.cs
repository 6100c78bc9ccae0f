/*
 * Scatters five letter prefabs at random spots on start, then runs a self-rescheduling timer that
 * spawns a face prefab only while no face from this component is alive.
 */
using UnityEngine;

public class Eins : MonoBehaviour {


	/// <summary>
	/// The cara chistosa.
	/// </summary>
	GameObject caraChistosa;
	/// <summary>
	///  The balon.
	/// </summary>
	GameObject balon;
	private int random;
	/// <summary>
	/// The proximidad.
	/// </summary>
	private bool proximidad;


	// Use this for initialization
	void Start () {
		balon = GameObject.FindGameObjectWithTag ("Balon");
		// Integer Random.Range excludes its maximum, so the first spawn waits 4 to 8 whole
		// seconds.
		random = Random.Range (4, 9);
		Invoke ("SpawnCaraChistosa", random);

		GameObject letra = (GameObject)Instantiate(Resources.Load("DinamicasDeJuego/Prefabs/Einstein/e"));
		// Each letter gets an independent x in -5..5 and y in 0..1.6, so letters may overlap.
		letra.transform.position = new Vector3 (Random.Range(-5f, 5f), Random.Range(0f, 1.6f));
		GameObject letra1 = (GameObject)Instantiate(Resources.Load("DinamicasDeJuego/Prefabs/Einstein/="));
		letra1.transform.position = new Vector3 (Random.Range(-5f, 5f), Random.Range(0f, 1.6f));
		GameObject letra2 = (GameObject)Instantiate(Resources.Load("DinamicasDeJuego/Prefabs/Einstein/m"));
		letra2.transform.position = new Vector3 (Random.Range(-5f, 5f), Random.Range(0f, 1.6f));
		GameObject letra3 = (GameObject)Instantiate(Resources.Load("DinamicasDeJuego/Prefabs/Einstein/c"));
		letra3.transform.position = new Vector3 (Random.Range(-5f, 5f), Random.Range(0f, 1.6f));
		GameObject letra4 = (GameObject)Instantiate(Resources.Load("DinamicasDeJuego/Prefabs/Einstein/2"));
		letra4.transform.position = new Vector3 (Random.Range(-5f, 5f), Random.Range(0f, 1.6f));




	}
	/// <summary>
	/// Invoca la caraChistosa <see cref="Eins"/> class.
	/// </summary>
	void SpawnCaraChistosa(){
		// Unity treats a destroyed object as false here, so a new face appears once the old one is
		// gone.
		if (!caraChistosa) {
			caraChistosa = Instantiate (Resources.Load<GameObject> ("DinamicasDeJuego/Prefabs/Eins"));
			SoundManager.PlaySFX("Painting");
		}
		// This reschedules whether or not a face spawned, so the check repeats every 5 to 8
		// seconds.
		random = Random.Range (5, 9);
		Invoke ("SpawnCaraChistosa", random);
	}
}
