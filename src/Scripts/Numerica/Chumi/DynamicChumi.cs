/*
 * Mounts a bottle prefab on the bd1 child of Jugador2 and sprays a champana effect from it. A
 * spray fires when Jugador1 comes within 1.5 units or when F is pressed. The proximity shot is
 * locked by rango until cd clears it 5 to 9 seconds later, while the key has no lock.
 */
using UnityEngine;

public class DynamicChumi : MonoBehaviour {
	public GameObject jugador;
	public GameObject botella;
	public GameObject liquido;
	public GameObject childBd;
	public GameObject jugador2;
	public Animator animBotella;
	float fixY = -0.1f;
	float padingX = -10.25f;

	bool rango;
	// Use this for initialization
	void Start () {
		jugador = GameObject.FindGameObjectWithTag ("Jugador1");
		jugador2 = GameObject.FindGameObjectWithTag ("Jugador2");
		childBd = jugador2.transform.FindChild ("bd1").gameObject;
		botella = (GameObject)Instantiate (Resources.Load ("DinamicasDeJuego/Prefabs/Fase4/Chumi/botella"));
		botella.transform.parent = childBd.transform;
		botella.transform.localPosition = new Vector2 (0.75f,0.32f);
		botella.transform.localScale = new Vector2 (1,1);
		animBotella = jugador2.GetComponent<Animator> ();

	
	}
	
	// Update is called once per frame
	void Update () {

		if (Vector3.Distance (jugador.transform.position, jugador2.transform.position) < 1.5f&& !rango) {
			rango = true;
			Invoke ("cd",Random.Range(5,10));
			Shot ();
		}
		if (Input.GetKeyDown ("f")) {
			Shot ();
		}
	}
	void Shot(){
		print ("Lanza liquido ");
		animBotella.Play ("animBotella");
		liquido = (GameObject)Instantiate (Resources.Load ("DinamicasDeJuego/Prefabs/Fase4/Chumi/champana"));
		// The spray spawns 10.25 units left of and 0.1 below the bottle's world position. Its x
		// scale is negated to mirror it horizontally, and it is destroyed after 1.5 seconds.
		liquido.transform.localPosition = new Vector2 (botella.transform.position.x+padingX,botella.transform.position .y+fixY);
		liquido.transform.localScale = new Vector2 (-liquido.transform.localScale.x, liquido.transform.localScale.y);
		Object.DestroyObject (liquido,1.5f);

	}

	void cd(){
		rango = false;
	}
}
