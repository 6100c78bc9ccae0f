using UnityEngine;

/// <summary>
/// Controlador de sobre el efecto de interaccion entre las manos choreras y el los golpeadores
/// </summary>
public class FigueraEffect : MonoBehaviour {

	/// <summary>
	/// The cd.
	/// </summary>
	private bool cd;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Efecto para que las manos choreras envien al jugador
	/// a Y = 6
	/// </summary>
	void OnTriggerEnter2D(Collider2D coll){
		// Either player is set to y = 6 with x and z kept. cd blocks another lift for 1 s.
		if (coll.gameObject.tag == "Jugador1" && !cd) {
			coll.gameObject.transform.position = new Vector3 (coll.gameObject.transform.position.x, 6, coll.gameObject.transform.position.z);
			Collisiono ();
			cd = true;
			Invoke ("CoulDown", 1);
		} else if (coll.gameObject.tag == "Jugador2" && !cd) {
			coll.gameObject.transform.position = new Vector3 (coll.gameObject.transform.position.x, 6, coll.gameObject.transform.position.z);
			Collisiono ();
			cd = true;
			Invoke ("CoulDown", 1);
		}	
	}
	///<summary>
	///Temporizador para la logica de colision, evitando colisiones fortuitas
	/// </summary>
	void CoulDown(){
		cd = false;
	}
	/// <summary>
	/// Log para comprobar la colision.
	/// </summary>
	void Collisiono(){
		print ("Collisiono");
	}

}
