using UnityEngine;

/// <summary>
/// Class que herramienta de las manos de la Figuera
/// </summary>
public class Figuera : MonoBehaviour {

	/// <summary>
	/// The movimiento.
	/// </summary>
	private bool movimiento,

	/// <summary>
	/// The movimiento bajar.
	/// </summary>
	movimientoBajar;

	/// <summary>
	/// The mano.
	/// </summary>
	GameObject mano;
	/// <summary>
	/// The dest.
	/// </summary>
	Vector2 dest;
	/// <summary>
	/// The random.
	/// </summary>
	float random;

	/// <summary>
	/// The contador.
	/// </summary>
	int contador;

	/// <summary>
	/// The position.
	/// </summary>
	Vector2[] pos;


	/// <summary>
	/// The box collider.
	/// </summary>
	public BoxCollider2D boxCollider;

	/// <summary>
	/// The hand.
	/// </summary>
	public SpriteRenderer rMano;

	/// <summary>
	/// The hand extended.
	/// </summary>
	public Sprite manoExtendida,

	/// <summary>
	/// The hand close.
	/// </summary>
	manoCerrada;


	/// <summary>
	/// The velocity.
	/// </summary>
	private float velocity = 10f;

	/// <summary>
	/// The marcador.
	/// </summary>
	private MarcadorTiempo marcador;
	/// <summary>
	/// The y.
	/// </summary>
	private float y = -6.12f;

	// Alocacion incial de las variables
	void Start () {

		mano = this.gameObject;
		// This runs before pos is built, so every hand spot uses y = -5.
		y = -5f;
		dest = new Vector2 (mano.transform.position.x, -1.75f);
		// The float overload includes both ends: the first grab comes after 3 to 8 s.
		random = Random.Range (3f, 8f);
		Invoke ("Atrapar",random);
		// There are 17 spots. 0 appears twice, so the center comes up twice per cycle.
		pos = new Vector2[17]{new Vector2 (0, y),new Vector2 (-0.5f, y),new Vector2 (-1f, y),new Vector2 (-1.5f, y),new Vector2 (-2f, y), new Vector2 (-2.5f, y), new Vector2 (-2.8f, y), new Vector2 (-3f, y), new Vector2 (-3.3f, y),new Vector2 (0, y),new Vector2 (1f, y),new Vector2 (1.5f, y),new Vector2 (2f, y),new Vector2 (2.5f, y), new Vector2 (2.8f, y), new Vector2 (3f, y) , new Vector2 (3.2f, y) };
		reshuffle(pos);


		this.marcador = GameObject.FindGameObjectWithTag("IniciarJuego").GetComponent<MarcadorTiempo>();
	}
	/// <summary>
	/// Efecto de aleatorizacion del orden de la posiciones seleccionadas
	/// </summary>
	/// <param name="vec">Vec.</param>
	void reshuffle(Vector2[] vec) {
		for (int t = 0; t < vec.Length; t++ ) {
			Vector2 tmp = vec[t];
			int r = Random.Range(t, vec.Length);
			vec[t] = vec[r];
			vec[r] = tmp;
		}
	}
	/// <summary>
	/// Efecto del primer moviemiento de las manos para colocarse en estado de caza  
	/// </summary>
	void Atrapar(){

		// Once the game has ended, grabs pause but keep rescheduling every 3 to 8 s.
		if (this.marcador.terminoJuego) {
			random = Random.Range (3f, 8f);
			Invoke ("Atrapar",random);
			return;
		}

		// The hand jumps to the next shuffled spot, wrapping and reshuffling after the last one.
		mano.transform.position = pos [contador];
		contador++;
		if (contador >= pos.Length) {
			contador = 0;
			reshuffle (pos);

		}
		// The hand rises to y = 3.02, starting 0.5 s later.
		dest = new Vector2 (mano.transform.position.x, 3.02f);
		Invoke ("Mov", 0.5f);
	}

	/// <summary>
	/// Mov this instance.
	/// </summary>
	void Mov(){
		movimiento=true;
	}

	/// <summary>
	///  Efecto de aleatorizacion del segundo movimiento para alinicar la posicion final y preparar la otra mano
	/// </summary>
	void Restore(){
		// Lowers back to y = -5 and schedules the next grab 3 to 4 s later, which closes the
		// cycle.
		dest= new Vector2(mano.transform.position.x, -5f);
		movimientoBajar = true;
		Invoke ("Atrapar",Random.Range (3f, 4f));
		print ("Mano Restore");
	}
	/// <summary>
	/// Ani mationes the agarrar.
	/// </summary>
	void AnimAgarrar(){
		// The collider stays on only 0.2 s, so a grab catches only what is there as the hand
		// closes.
		rMano.sprite = manoCerrada;
		boxCollider.enabled = true;
		Invoke ("FixAgarre", 0.2f);
	}
	/// <summary>
	/// Fixes the agarre.
	/// </summary>
	void FixAgarre(){
		boxCollider.enabled = false;
	}

	/// <summary>
	/// Ani mationm the o extendida.
	/// </summary>
	void AnimanoExtendida(){
		rMano.sprite = manoExtendida;
		boxCollider.enabled = false;
	}

	// Update is called once per frame
	void Update () {
		// Rising takes priority; the descent runs only once the rise is over.
		if(movimiento){
			mano.transform.position = Vector3.MoveTowards (mano.transform.position, dest, velocity * Time.deltaTime);
			// On arrival the hand closes after 0.1 s and starts lowering after 0.5 s.
			if(Vector3.Distance (transform.position,dest) < 0.2f) {
				movimiento = false;
				Invoke("Restore", 0.5f);
				Invoke ("AnimAgarrar", 0.1f);

			}
		}else if(movimientoBajar){
			mano.transform.position = Vector3.MoveTowards (mano.transform.position, dest, velocity * Time.deltaTime);
			if(Vector3.Distance (transform.position,dest) < 0.2f) {
				movimientoBajar = false;
				// The open sprite is shown once the hand is back down.
				AnimanoExtendida ();
			}
		}
	}
}
