/*
 * Gives an enemy two knife attacks against Jugador1. It throws a knife at a fixed interval of 4 to
 * 7 s, chosen once in Start, and it stabs whenever the player comes within 1 unit. A stab disables
 * AI_Noob, plays the stab animation and enables the blade's collider 0.2 s later, then restores
 * idle and the AI after 1.5 s.
 */
using UnityEngine;

public class DynamicChucky : MonoBehaviour {

	private GameObject cuchillo;
	private GameObject jugador1;
	private float padingX;
	private float fixY;
	private bool cuchillasos;
	private Animator animar;
	private GameObject accesorio;
	private CuchilloChucky collCuchillo;
	private int random;
	MarcadorTiempo marcador;
	private AI_Noob ai;

	private GameObject knife;

	// Use this for initialization
	void Start () {
		padingX = -1f;
		fixY = 0.3f;
		jugador1 = GameObject.FindGameObjectWithTag("Jugador1");
		animar = gameObject.GetComponent<Animator>();
		ai = gameObject.GetComponent<AI_Noob>();
		// The blade is the third child of the first child, and CuchilloChucky is attached to it
		// here at runtime.
		accesorio = transform.GetChild(0).transform.GetChild(2).gameObject;
		accesorio.AddComponent<CuchilloChucky>();
		collCuchillo = accesorio.GetComponent<CuchilloChucky>();
		print("Accerodio nombre " + accesorio.name);
		marcador = GameObject.FindGameObjectWithTag("IniciarJuego").GetComponent<MarcadorTiempo>();
		random = Random.Range(4,8);
		InvokeRepeating("LanzarCuchillo",random,random);
	}

	void LanzarCuchillo(){
		if(!gameObject.activeInHierarchy){
			return;
		}
		Cuchillo();
	}

	// Update is called once per frame
	void Update () {
		if(Vector3.Distance(jugador1.transform.position, transform.position) < 1f && !cuchillasos && gameObject.activeInHierarchy ){
			// cuchillasos blocks a new stab until Cd clears it.
			cuchillasos = true;
			Cuchillear();
			if(!ai){
				ai = gameObject.GetComponent<AI_Noob>();
			}
			ai.enabled = false;
		}
		if(Input.GetKeyDown("p")){
			Cuchillo();
		}
	}

	void Cuchillo(){
		Dispara();
	}

	void Cuchillear(){
		animar.Play("animCuchillo");
		Invoke("Cd",1.5f);
		Invoke("EnbleColliuder",0.2f);
	}

	void EnbleColliuder(){
		collCuchillo.EnbleCollider();
	}

	void Cd(){
		cuchillasos = false;
		animar.Play("Idle");
		ai.enabled = true;
	}

	void Dispara() {
		if(marcador.terminoJuego) return;

		knife = Instantiate(Resources.Load("DinamicasDeJuego/Prefabs/Fase5/Cuchillo")) as GameObject;
		// The knife starts 0.5 units left and 0.2 units above the enemy, is pushed left with a
		// small upward lift and spun, and is destroyed after 3 s.
		knife.transform.position = new Vector2 (transform.position.x-0.5f, transform.position.y+0.2f);
		knife.GetComponent<Rigidbody2D>().AddForce(new Vector2(-200, Random.Range(10f,15f)));
		knife.GetComponent<Rigidbody2D>().AddTorque(5000);
		Destroy(knife,3f);
		SoundManager.PlaySFX(knife,"CuchilloSound",false,0,float.MaxValue,float.MaxValue,null,SoundDuckingSetting.DoNotDuck,0,1);
	}
}
