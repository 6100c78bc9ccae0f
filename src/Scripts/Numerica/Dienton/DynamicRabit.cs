/*
 * Gives this object a bite attack. Start attaches a Mordida prefab to the h1 child, and Morder
 * hides the h1 sprite and plays the bite for 0.4 seconds. Bites fire when Jugador1 is within 1
 * unit and liberacion is set, or on the F key. The proximity bite is locked by rango for 5 to 9
 * seconds.
 */
using UnityEngine;

public class DynamicRabit : MonoBehaviour {
	GameObject mordida;
	GameObject jugador;
	SpriteRenderer cabeza;
	public bool liberacion;
	bool rango;
	Animator animMordida;
	// Use this for initialization
	void Start () {
		jugador = GameObject.FindGameObjectWithTag ("Jugador1");
		mordida = (GameObject)Instantiate (Resources.Load ("DinamicasDeJuego/Prefabs/Fase4/Dienton/Mordida"));
		mordida.transform.parent = transform.FindChild ("h1").transform;
		mordida.transform.localPosition = new Vector2 (1.21f, 1.12f);
		animMordida = mordida.GetComponent<Animator>();
		cabeza = transform.FindChild ("h1").gameObject.GetComponent<SpriteRenderer> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (Vector3.Distance (jugador.transform.position, transform.position) < 1.0f && !rango && liberacion) {
			rango = true;
			Invoke ("cd",Random.Range(5,10));
			Morder ();
		}

		if (Input.GetKeyDown ("f")) {
			Morder ();
		}

	}

	void Morder(){
		mordida.SetActive (true);
		cabeza.enabled = false;
		animMordida.Play ("animBotella");
		// Restore shows the head sprite again and hides the bite object.
		Invoke ("Restore", 0.4f);
		SoundManager.PlaySFX ("mordida");
	}
	void Restore(){
		cabeza.enabled = true;
		mordida.SetActive (false);
	}
	void cd(){
		rango = false;
	}
	public void Liberacion(){
		// Spawns a qBosal effect at this object's position and destroys it after 0.4 seconds.
		GameObject lib = (GameObject)Instantiate (Resources.Load ("DinamicasDeJuego/Prefabs/Fase4/Dienton/qBosal"));
		lib.transform.position = transform.position;
		Destroy (lib, 0.4f);
		print ("Liberacion ");
	}


}
