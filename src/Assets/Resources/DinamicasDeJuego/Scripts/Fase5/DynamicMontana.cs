/*
 * Runs the helmet power-up: 8 to 13 s after start a helmet drops at a random x. The player who
 * touches it calls Taclear, which sends a running tackler across the screen from that player's
 * side toward the rival. The next helmet is scheduled only from Taclear, or from the retry loop
 * while the match is over.
 */
using UnityEngine;

public class DynamicMontana : MonoBehaviour {
	private GameObject casco;
	private GameObject jugadorA;
	private int player = 1;
	private float velocity =0.006f;
	private int random, contador;
	private bool hayJugador;
	private Vector2 startPosition;
	private float startTime;
	private MarcadorTiempo marcador;

	// Use this for initialization
	void Start () {
		random = Random.Range(8,14);
		Invoke("Cascos",random);
		marcador = GameObject.FindGameObjectWithTag("IniciarJuego").GetComponent<MarcadorTiempo>();
	}

	void Cascos()
	{
		if(marcador.terminoJuego){
			random = Random.Range(8,14);
			Invoke("Cascos",random);
			return;
		}
		casco = Instantiate(Resources.Load("DinamicasDeJuego/Prefabs/Fase5/Casco")) as GameObject;
		casco.transform.position = new Vector2(Random.Range(-4.90f,4.91f), casco.transform.position.y);
		casco.GetComponent<MontanaCasco>().dMontana = this;
	}

	public void Taclear(int _player){
		player = _player;
		jugadorA = Instantiate(Resources.Load("DinamicasDeJuego/Prefabs/Fase5/MonoFutbolA")) as GameObject;
		Destroy(jugadorA,3);
		if(_player == 2){
			jugadorA.transform.localScale = new Vector3(-1,1,1);
			// Update moves the tackler toward x -13 for any value other than 1, so -1 sends player
			// 2's tackler left.
			player = -1;
		}

		if(_player == 1){
			jugadorA.name = "jugadorP1";
			jugadorA.transform.position = new Vector2(-11 ,jugadorA.transform.position.y);
			jugadorA.transform.localScale = new Vector2(1 ,1);
			print("Es de player1");
		}else {
			jugadorA.name = "jugadorP2";
			jugadorA.transform.position = new Vector2(11 ,jugadorA.transform.position.y);
			jugadorA.transform.localScale = new Vector2(-1 ,1);
			print("Es de player2");
		}

		startPosition = jugadorA.transform.position;
		jugadorA.GetComponent<JugadorFutbolAmericano>().dMontana = this;
		hayJugador = true;
		startTime = Time.time;
		random= Random.Range(8,14);
		Invoke("Cascos",random);
	}

	// Update is called once per frame
	void Update () {
		if(hayJugador && jugadorA){
			// The Lerp factor grows by 0.006 per second since the tackle, so after 2 s each frame
			// covers 1.2% of the remaining gap to x 13 or -13, and the tackler speeds up as it
			// runs until it is destroyed after 3 s.
			if(player == 1)
				jugadorA.transform.position = Vector3.Lerp(jugadorA.transform.position, new Vector2 (13,jugadorA.transform.position.y), (Time.time - startTime) * velocity);
			else 
				jugadorA.transform.position = Vector3.Lerp(jugadorA.transform.position, new Vector2 (-13,jugadorA.transform.position.y), (Time.time - startTime) * velocity);
		}
	}
}
