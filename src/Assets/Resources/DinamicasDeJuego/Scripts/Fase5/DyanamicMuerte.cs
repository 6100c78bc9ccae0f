/*
 * Spawns death portals at shuffled x positions while the match runs. Start shuffles a list of
 * candidate x values and schedules the first portal 5 to 9 s later. Each portal schedules the next
 * one 2 to 3 s later, takes the next list entry and reshuffles the list after its last entry. One
 * portal in three adds a second portal 5 s later, placed to the right of the latest one.
 */
using UnityEngine;

public class DyanamicMuerte : MonoBehaviour {
	private GameObject portal;
	private float posX;
	private float y;
	private Vector2[] pos;
	private int contador;
	private MarcadorTiempo marcador;
	// Use this for initialization
	void Start () {

		// Only the x values are used, and a portal keeps its prefab's own y.
		pos = new Vector2[]{new Vector2 (0, y), new Vector2 (-0.5f, y), 
			new Vector2 (-1, y), new Vector2 (-1.5f, y),
			new Vector2 (-2, y), new Vector2 (-2.5f, y),
			new Vector2 (-2.8f, y), new Vector2 (-3, y),
			new Vector2 (-3.3f, y), new Vector2 (-3.8f, y),
			new Vector2 (-4, y), new Vector2 (-0.5f, y), 
			new Vector2 (-1, y), new Vector2 (-1.5f, y),
			new Vector2 (-2, y), new Vector2 (-2.5f, y),
			new Vector2 (-2.8f, y), new Vector2 (-3, y),
			new Vector2 (-3.3f, y), new Vector2 (-3.8f, y),
			new Vector2 (-4, y),new Vector2 (0, y),
			new Vector2 (1, y),new Vector2 (1.5f, y),
			new Vector2 (2, y),new Vector2 (2.5f, y),
			new Vector2 (2.8f, y),new Vector2 (3f, y),
			new Vector2 (3.2f, y)           
		};
		posX = Random.Range (-4.78f, 4.78f);
		Invoke ("CrearPortal", Random.Range (5, 10));

		reshuffle(pos);

		marcador = GameObject.FindGameObjectWithTag("IniciarJuego").GetComponent<MarcadorTiempo>();
	}

	/// <summary>
	/// Shuffles the array in place, Fisher-Yates style: each slot swaps with a random slot at or
	/// after it.
	/// </summary>
	void reshuffle(Vector2[] vec){
		for (var i = 0; i < vec.Length; i++) {
			Vector2 tmp = vec [i];
			var r = Random.Range (i, vec.Length);
			vec [i] = vec [r];
			vec [r] = tmp;
		}
	}

	void CrearPortal(){
		// After the match ends, it keeps polling every 5 to 9 s instead of spawning.
		if(marcador.terminoJuego){
			Invoke ("CrearPortal", Random.Range (5, 10));
			return;
		}
		portal = Instantiate (Resources.Load<GameObject> ("DinamicasDeJuego/Prefabs/Fase5/LaMuerte/portal"));
		portal.transform.position = new Vector2 (pos[contador].x, portal.transform.position.y);
		Invoke ("CrearPortal", Random.Range (2, 4));
		if (Random.Range(0,3) == 1) {
			Invoke ("Extrafantasma", 5);
		}
		contador++;
		if (contador >= pos.Length) {
			contador = 0;
			reshuffle (pos);
		}
	}

	void Extrafantasma(){
		var posicionX = 0f;
		if (portal) {
			// By now portal may hold a newer portal than the one that scheduled this call; if that
			// portal is destroyed, the extra one goes to x 0.
			posicionX = portal.transform.position.x + 1.8f;
		}
		print ("Aux" + posicionX);
		portal = Instantiate (Resources.Load<GameObject> ("DinamicasDeJuego/Prefabs/Fase5/LaMuerte/portal"));
		portal.transform.position = new Vector2 (posicionX, portal.transform.position.y);
	}
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown ("p")){
			
		}
	}
}
