/*
 * Sets up the goal and a first snitch at start. When the ball catches a snitch, Accion schedules a
 * replacement 3 to 7 s later. Pressing p spawns a ball prefab into the snitch field.
 */
using UnityEngine;

public class DynamicPotter : MonoBehaviour {

	private GameObject porteria;
	private GameObject snitch;
	// Use this for initialization
	void Start () {
		porteria = Instantiate(Resources.Load<GameObject>("DinamicasDeJuego/Prefabs/Fase5/PortQuidich"));
		snitch = Instantiate(Resources.Load<GameObject>("DinamicasDeJuego/Prefabs/Fase5/snitch"));
		// The snitch calls back through this reference.
		snitch.GetComponent<Snitch>().potter = this;
	}

	public void Accion(int player){
		print("Player " + player);
		Invoke("OtraSnitch", Random.Range(3,8));
	}

	void OtraSnitch(){
		snitch = Instantiate(Resources.Load<GameObject>("DinamicasDeJuego/Prefabs/Fase5/snitch"));
		snitch.GetComponent<Snitch>().potter = this;
	}

	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown("p")){
			snitch = Instantiate(Resources.Load<GameObject>("DinamicasDeJuego/Prefabs/Fase5/pelotaGolpeadora"));

		}
	}
}
