using UnityEngine;

public class DynamicRoben : MonoBehaviour {



	/// <summary>
	/// The port der.
	/// </summary>
	public SpriteRenderer portDer,
	/// <summary>
	/// The port der fondo.
	/// </summary>
	portDerFondo;


	/// <summary>
	/// The molino.
	/// </summary>
	GameObject molino;




	// Use this for initialization
	void Start () {
		molino = (GameObject)Instantiate(Resources.Load("DinamicasDeJuego/Prefabs/Roben/molino"));

		// Both objects are found by name, so they must exist in the scene at start.
		portDerFondo =  GameObject.Find("porteriaatrasDer").GetComponent<SpriteRenderer>();
		portDer = GameObject.Find ("porteriadelanteDer").GetComponent<SpriteRenderer> ();
		// Clearing the sprites hides the right goal's art.
		portDerFondo.sprite = null;
		portDer.sprite = null;
		print ("Roben");

	}
}
