using UnityEngine;

public class DynamicFredy : MonoBehaviour {


	/// <summary>
	/// The pantalla.
	/// </summary>
	private GameObject pantalla;


	// Use this for initialization
	void Start () {

		// The dark screen prefab is created once, when this component starts.
		pantalla = (GameObject) Instantiate (Resources.Load ("DinamicasDeJuego/Prefabs/Fase3/Fredy/pantallaOscura"));

	}
}
