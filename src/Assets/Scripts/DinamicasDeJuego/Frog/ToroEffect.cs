using UnityEngine;

/// <summary>
/// Controla la logica de el pateo del toro al jugador
/// </summary>
public class ToroEffect : MonoBehaviour {

	/// <summary>
	/// The hit.
	/// </summary>
	private bool hit;
	/// <summary>
	/// The jugador.
	/// </summary>
	private Jugador jugador;

	/// <summary>
	/// The force.
	/// </summary>
	private float force = 5000;

	// Use this for initialization
	void Start () {
		
	}


	/// <summary>
	/// Efectos del toro de arriba lo del toro de abajo
	/// Envia al objeto a las fuentes externas de la fase
	/// </summary>
	void OnTriggerEnter2D(Collider2D other) {

		// hit allows one knockout per second; the player's areaKo child must have a parent tagged
		// "Jugador1".
		if ((other.tag == "areaKo") && (other.transform.parent.tag == "Jugador1") && (!hit)){
			// The KO is sent 0.03 s after the impulse is applied.
			Invoke ("sendKo", 0.03f);
			Invoke ("newHit", 1);
			hit = true;
			// Rotation is unlocked so the torque below spins the player.
			other.transform.parent.GetComponent<Rigidbody2D> ().fixedAngle = false;
			jugador = other.transform.parent.gameObject.GetComponent<Jugador> ();
			// Pushes left with a random upward force from 11000 to 20999.
			other.transform.parent.gameObject.GetComponent<Rigidbody2D> ().AddForce (new Vector2 (-19000, Random.Range(11000,21000)));
			other.transform.parent.gameObject.GetComponent<Rigidbody2D> ().AddTorque(-force);
		}
	}
	/// <summary>
	/// Envia el Ko al jugador.
	/// </summary>
	void sendKo(){
		if (jugador) {
			jugador.noquear (0);	
		}
	}

	/// <summary>
	/// Chequea el estado de la colision para habilitar los Kos.
	/// </summary>
	void newHit(){
		hit = false;
	}
}
