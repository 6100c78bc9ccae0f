using UnityEngine;

public class EinsEffect : MonoBehaviour {

	/// <summary>
	/// The dest.
	/// </summary>
	private Vector3 dest;
	/// <summary>
	/// The stun.
	/// </summary>
	private bool stun;
	/// <summary>
	/// The jugador.
	/// </summary>
	private Jugador jugador;
	/// <summary>
	/// The velocity.
	/// </summary>
	private float velocity = 10;
	// Use this for initialization
	void Start () {
		// The destination mirrors x across 0, so the face crosses the screen, e.g. from x = 8 to x
		// = -8.
		dest = new Vector3(-transform.position.x,transform.position.y,transform.position.z);

		// The face lives 7 s at most.
		Destroy(gameObject,7);
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = Vector3.MoveTowards(transform.position, dest, velocity * Time.deltaTime);
	}

	/// <summary>
	/// Itera al hacer colision la tag pie o hand de un jugador y reduce a la mitad el tamaño del jugador
	/// </summary>
	void OnTriggerEnter2D(Collider2D coll){
		print ("Coll con " + coll.tag);
		// stun limits the shrink to one hit per face.
		if ((coll.gameObject.tag == "Pie" || coll.gameObject.tag == "Hand") && !stun) {
			// Only hands or feet whose parent is tagged "Jugador1" count.
			if (coll.gameObject.transform.parent.tag == "Jugador1") {
				if(!jugador){
					jugador = coll.gameObject.transform.parent.GetComponent<Jugador> ();	
				}
				Effect ();
			}
		}
			
			
	} 
	/// <summary>
	/// Ecoje la escala del pixel en dimetro cuadrato para disminuir el tama;o y la cooredenada y
	/// Restaura en cuatro segundos (o al irse la cara, si antes) el tama;o del jugador <see cref="EinsEffect"/>
	/// </summary>
	public void Effect(){
		// Halves the scale; RestorePlayer doubles it back, e.g. 1 to 0.5 and back to 1.
		jugador.gameObject.transform.localScale = new Vector2 (jugador.gameObject.transform.localScale.x/2, jugador.gameObject.transform.localScale.y/2);
		Invoke ("RestorePlayer" ,4);
		stun = true;
	}
	void RestorePlayer(){
		jugador.gameObject.transform.localScale = new Vector2 (jugador.gameObject.transform.localScale.x*2, jugador.gameObject.transform.localScale.y*2);
		// Clearing jugador keeps OnDestroy from doubling the scale a second time.
		jugador = null;
	}
	void OnDestroy(){
		// If the face is destroyed before the 4 s restore, the player is restored here so it does
		// not stay small.
		if (jugador) {
			RestorePlayer ();
		}
	}
}
