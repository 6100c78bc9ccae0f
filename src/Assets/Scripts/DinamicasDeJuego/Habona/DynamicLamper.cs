using UnityEngine;

public class DynamicLamper : MonoBehaviour {
	/// <summary>
	/// The caseta.
	/// </summary>
	private GameObject caseta;
	// Use this for initialization
	void Start () {
	
		// The booth prefab is created once, at start.
		caseta = (GameObject) Instantiate (Resources.Load ("DinamicasDeJuego/Prefabs/Lamper/caseta"));
	}
}
