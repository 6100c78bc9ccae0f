using UnityEngine;

/// <summary>
/// Dispara balas con la escopeta a intervalos al azar
/// </summary>
public class DynamicCusto : MonoBehaviour {

	/// <summary>
	/// The jugador.
	/// </summary>
	public GameObject jugador,
	// The escopeta.
	escopeta,
	/// The bala.
	bala,
	/// The child bd.
	childBd;


	/// <summary>
	/// The animator escopeta.
	/// </summary>
	public Animator animEscopeta;

	private int random;




	/// <summary>
	/// The fix y.
	/// </summary>
	private float fixY = .2f;
	/// <summary>
	/// The pading x.
	/// </summary>
	private float padingX = -1.2f;

	/// <summary>
	/// The enlace.
	/// </summary>
	private bool enlace;

	/// <summary>
	/// The marcador.
	/// </summary>
	private MarcadorTiempo marcador;





	/// <summary>
	/// Iniciar el instanciador de la  escopeta,
	/// enlaza con el jugador y coloca en la mano derecha de este
	/// Instancia el animador
	/// Invoca su funcionalidad 
	/// </summary>
	void Iniciar(){
		jugador = GameObject.FindGameObjectWithTag ("Jugador2");
		childBd = jugador.transform.FindChild ("bd1").gameObject;
		escopeta = (GameObject)Instantiate (Resources.Load ("DinamicasDeJuego/Prefabs/Custo/escopeta"));
		escopeta.transform.parent = childBd.transform;
		escopeta.transform.localPosition = new Vector2 (0.02f, -0.35f);
		escopeta.transform.localScale = new Vector2 (2.5f, 2.5f);
		animEscopeta = jugador.GetComponent<Animator> ();
		// The integer overload of Random.Range excludes the max, so the period is 4 to 7 s. It is
		// drawn once and kept for the whole match.
		random = Random.Range (4, 8);
		InvokeRepeating ("Apunta", random, random);

		this.marcador = GameObject.FindGameObjectWithTag("IniciarJuego").GetComponent<MarcadorTiempo>();
	}
	/// <summary>
	/// Enciende la animacion en el animador <see cref="DynamicCusto"/>
	/// Invoca la accion de disparo de la escopeta
	/// </summary>
	void Apunta(){
		if (this.marcador.terminoJuego) {
			return;
		}

		animEscopeta.Play ("animEscopeta");
		// The shot comes 0.1 s after the aim animation starts.
		Invoke ("Dispara", 0.1f);
	}
	/// <summary>
	/// Instancia el objeto en la escopeta intancia y el efecto choque
	/// </summary>
	void Dispara(){
		bala = (GameObject)Instantiate (Resources.Load ("DinamicasDeJuego/Prefabs/Custo/Bala"));
		// The bullet appears 1.2 left of and 0.2 above the shotgun, e.g. a shotgun at (3, 1) gives
		// (1.8, 1.2).
		bala.transform.position = new Vector2 (escopeta.transform.position.x + padingX ,escopeta.transform.position.y + fixY);
	}
	// Update is called once per frame
	void Update () {

		// The "f" key fires at once, outside the timed cycle.
		if(Input.GetKeyDown("f")){
			Apunta();
		}

		// Polls every frame until an object tagged "Jugador2" exists, then runs Iniciar once;
		// enlace keeps it from running again.
		if (!jugador) {
			jugador = GameObject.FindGameObjectWithTag ("Jugador2");
		} else {
			if (!enlace) {
				Iniciar ();
				enlace = true;
			}
		}
	}
}
