/*
 * Spawns one of three weapon prefabs at a random x every few seconds and attaches a weapon to a
 * player's accessory slot when MineCraftArms reports a pickup. Start loads the scenery and caches
 * both players, their slot objects (child 2 of child 0) and their Jugador components. It then
 * starts a LanzarArma timer that reschedules itself. Each spawned weapon gets a reference back
 * here so its collision handler can call AddArm.
 */
using UnityEngine;

public class DynamicSteven : MonoBehaviour {

	private GameObject jugador1, jugador2, accesorioP1, accesorioP2, escenario;
	private GameObject arma, armaP1, armaP2;

	private Jugador j1, j2;

	public MineCraftArms arms;
	private Animator anim1, anim2;

	private int random;


	#region MonoBehaviour methods

	void Start () {
		escenario = (GameObject)Instantiate(Resources.Load("DinamicasDeJuego/Prefabs/Fase7/Steven/EscenarioMineCraft"));
		jugador1 = GameObject.FindGameObjectWithTag("Jugador1");
		jugador2 = GameObject.FindGameObjectWithTag("Jugador2");
		accesorioP1 = jugador1.transform.GetChild(0).transform.GetChild(2).gameObject;
		accesorioP2 = jugador2.transform.GetChild(0).transform.GetChild(2).gameObject;
		j1 = jugador1.GetComponent<Jugador>();
		j2 = jugador2.GetComponent<Jugador>();
		anim1 = jugador1.GetComponent<Animator>();
		anim2 = jugador2.GetComponent<Animator>();
		// Integer Random.Range excludes the maximum, so the first weapon arrives after 4 to 7
		// whole seconds.
		random = Random.Range(4,8);
		Invoke("LanzarArma", random);
	}
	
	void Update () {

		// L spawns an extra weapon at once, outside the timer, using the same prefab choice as
		// LanzarArma.
		if(Input.GetKeyDown("l")){
			switch(Random.Range(0,3)){
			case 0:
				arma = (GameObject)Instantiate(Resources.Load("DinamicasDeJuego/Prefabs/Fase7/Steven/espada_madera"));
				arma.transform.position = new Vector2(Random.Range(-5,6),arma.transform.position.y);
				arma.name = "arma1";
				break;
			case 1:
				arma = (GameObject)Instantiate(Resources.Load("DinamicasDeJuego/Prefabs/Fase7/Steven/hacha"));
				arma.transform.position = new Vector2(Random.Range(-5,6),arma.transform.position.y);
				arma.name = "arma2";
				break;
			case 2:
				arma = (GameObject)Instantiate(Resources.Load("DinamicasDeJuego/Prefabs/Fase7/Steven/espada_diamante"));
				arma.transform.position = new Vector2(Random.Range(-5,6),arma.transform.position.y);
				arma.name = "arma3";
				break;
			}
			arms = arma.GetComponent<MineCraftArms>();
			arms.steven = this;
		}
	}

	/// <summary>
	/// Replaces whatever weapon the player already holds: the slot's old child is destroyed, the
	/// new item is parented at the slot origin with unit scale, and the player's arma flag is set.
	/// Any jugador other than jugador1 goes to player 2's slot.
	/// </summary>
	public void AddArm(GameObject jugador, GameObject item){
		if(jugador == jugador1){
			if(accesorioP1.transform.childCount > 0){
				Destroy(accesorioP1.transform.GetChild(0).gameObject);
			}
			item.transform.parent = accesorioP1.transform;
			item.transform.localPosition = new Vector2(0,0);
			item.transform.rotation = Quaternion.identity;
			this.transform.localEulerAngles = new Vector3(0,0,0);
			item.transform.localScale = new Vector3(1,1,1);
			armaP1 = item;
			j1.arma = true;

		}
		else{
			if(jugador == jugador2 && accesorioP2.transform.childCount > 0){
				Destroy(accesorioP2.transform.GetChild(0).gameObject);
			}
			item.transform.parent = accesorioP2.transform;
			item.transform.localPosition = new Vector2(0,0);
			item.transform.localScale = new Vector3(1,1,1);
			this.transform.localEulerAngles = new Vector3(0,0,0);
			armaP2 = item;
			j2.arma = true;
		}
	}

	#endregion

	/// <summary>
	/// Picks prefab 0 to 2 and an x from -5 to 5, keeping the prefab's own y. The names arma1 to
	/// arma3 are what MineCraftArms reads to choose hit strength. It then reschedules itself 6 to
	/// 10 seconds later, so spawning continues for the object's lifetime.
	/// </summary>
	void LanzarArma(){
		switch(Random.Range(0,3)){
		case 0:
			arma = (GameObject)Instantiate(Resources.Load("DinamicasDeJuego/Prefabs/Fase7/Steven/espada_madera"));
			arma.transform.position = new Vector2(Random.Range(-5,6),arma.transform.position.y);
			arma.name = "arma1";
			break;
		case 1:
			arma = (GameObject)Instantiate(Resources.Load("DinamicasDeJuego/Prefabs/Fase7/Steven/hacha"));
			arma.transform.position = new Vector2(Random.Range(-5,6),arma.transform.position.y);
			arma.name = "arma2";
			break;
		case 2:
			arma = (GameObject)Instantiate(Resources.Load("DinamicasDeJuego/Prefabs/Fase7/Steven/espada_diamante"));
			arma.transform.position = new Vector2(Random.Range(-5,6),arma.transform.position.y);
			arma.name = "arma3";
			break;
		}
		arms = arma.GetComponent<MineCraftArms>();
		arms.steven = this;
		random = Random.Range(6,11);
		Invoke("LanzarArma", random);
	}
}
