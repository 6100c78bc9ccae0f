using UnityEngine;

public class DynamicLonk : MonoBehaviour {

	/// <summary>
	/// The jugador.
	/// </summary>
	private GameObject jugador,

	/// <summary>
	/// The espada.
	/// </summary>
	espada;

	/// <summary>
	/// The fix y.
	/// </summary>
	private float fixY,

	/// <summary>
	/// The pading x.
	/// </summary>
	padingX;

	private int random;
	private Rigidbody2D body;

	/// <summary>
	/// The marcador.
	/// </summary>
	private MarcadorTiempo marcador;

	// Use this for initialization
	void Start () {
		// The sword interval is 3 to 6 s, drawn once.
		random = Random.Range (3, 7);
		InvokeRepeating ("Espadaso", random, random);
		padingX = -.5f;
		fixY = .3f;
		jugador = GameObject.FindGameObjectWithTag ("Jugador2");

		this.marcador = GameObject.FindGameObjectWithTag("IniciarJuego").GetComponent<MarcadorTiempo>();
	}
	/// <summary>
	/// Espadasos this instance.
	/// </summary>
	void Espadaso(){
		// After the game ends no swords spawn, but the repeating call keeps going.
		if (this.marcador.terminoJuego) {
			return;
		}

		espada = (GameObject)Instantiate (Resources.Load ("DinamicasDeJuego/Prefabs/Espada"));
		// The sword spawns at an offset of (-0.5, 0.3) from Jugador2, e.g. (2, 0) gives (1.5,
		// 0.3).
		espada.transform.position = new Vector2 (jugador.transform.position.x + padingX ,jugador.transform.position.y + fixY);
	}
	// Update is called once per frame
	void Update () {
	
		// The "f" key spawns a sword at once, outside the timer.
		if(Input.GetKeyDown("f")){
			Espadaso();
		}
	}
}
