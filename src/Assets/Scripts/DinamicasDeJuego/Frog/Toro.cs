using UnityEngine;

public class Toro : MonoBehaviour {

	/// <summary>
	/// The dest.
	/// </summary>
	private Vector2[] dest;
	/// <summary>
	/// The y.
	/// </summary>
	private float y;
	/// <summary>
	/// The contador.
	/// </summary>
	private int contador;
	/// <summary>
	/// The movimiento.
	/// </summary>
	private bool movimiento;
	/// <summary>
	/// The toro.
	/// </summary>
	private GameObject toro;

	/// <summary>
	/// The animator toro.
	/// </summary>
	public Animator animToro;

	/// <summary>
	/// The colider.
	/// </summary>
	public PolygonCollider2D colider;

	/// <summary>
	/// The marcador.
	/// </summary>
	private MarcadorTiempo marcador;



	/// <summary>
	/// The velocity.
	/// </summary>
	private float velocity = 10;
	void Start () {
		toro = this.gameObject;
		y = this.gameObject.transform.position.y;
		// Ten target x positions, all at the bull's starting height.
		dest = new Vector2[10] {new Vector2 (2f, y),new Vector2 (2.99f, y),new Vector2 (4.6f, y),new Vector2 (0, y),new Vector2 (-1.4f, y),new Vector2 (-1.6f, y),new Vector2 (-1.85f, y),new Vector2 (-1.8f, y),new Vector2 (-1.9f, y),
			new Vector2 (-2f, y)};
		// The targets are shuffled so runs end at varying places.
		reshuffle(dest);
		// The first run starts after 5 to 7 s.
		Invoke ("SaleToro", Random.Range (5, 8));


		this.marcador = GameObject.FindGameObjectWithTag("IniciarJuego").GetComponent<MarcadorTiempo>();
	}

	/// <summary>
	/// Verificaciones internas de los dashboards y las posiciones, sonidos, y animaciones seleccionadas  <see cref="Toro"/> class.
	/// </summary>
	void SaleToro(){

		// Once the game has ended the bull does not run, but the method keeps rescheduling itself
		// every 5 to 7 s.
		if (this.marcador.terminoJuego) {
			Invoke ("SaleToro", Random.Range (5, 8));
			return;
		}

		SoundManager.PlaySFX ("Toro");
		movimiento = true;
		// Moves to the next target; past the last one it wraps to 0 and reshuffles.
		contador++;
		if (contador >=dest.Length) {
			contador = 0;
			reshuffle (dest);

		}
		animToro.Play ("toro0");
	}

	/// <summary>
	/// Saleo the otro toro.
	/// </summary>
	public void SaleOtroToro(){
	}

	/// <summary>
	/// Reajuste de las destancias en los arreglos internos <see cref="Toro"/> class.
	/// </summary>
	/// <param name="vec">Vec.</param>
	void reshuffle(Vector2[] vec) {
		// Fisher-Yates shuffle: r is drawn from t to Length - 1, because the integer max is
		// excluded.
		for (int t = 0; t < vec.Length; t++ ) {
			Vector2 tmp = vec[t];
			int r = Random.Range(t, vec.Length);
			vec[t] = vec[r];
			vec[r] = tmp;
		}
	}
	/// <summary>
	/// Restores the position.
	/// </summary>
	void RestorePosition(){
		// Back to the fixed start point (15, -2.33), and the next run follows 4 to 7 s later.
		toro.transform.position = new Vector3(15, -2.33f, 0);
		Invoke ("SaleToro", Random.Range (4, 8));
		// The collider comes back on only here, so the bull cannot hit while it returns.
		colider.enabled = true;
	}




	// Update is called once per frame
	void Update () {
		// movimiento is set by SaleToro and cleared on arrival.
		if(movimiento){
			toro.transform.position = Vector3.MoveTowards (toro.transform.position, dest[contador], velocity * Time.deltaTime);
			// Within 0.2 of the target counts as arrived. The collider turns off and the bull is
			// reset 1 s later.
			if(Vector3.Distance (transform.position,dest[contador]) < 0.2f) {
				movimiento = false;
				Invoke ("RestorePosition", 1);
				colider.enabled = false;
				animToro.Play ("desVan");
			}
		}
	}
}
