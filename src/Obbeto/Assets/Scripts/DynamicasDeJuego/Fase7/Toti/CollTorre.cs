/*
 * Handles a tower landing on the 3D object named piso3d. It plays the parent's Animator, shakes
 * the camera, passes 80 to Dracula and calls Sangrar on both players, throws five debris prefabs,
 * then destroys the tower. cd is set and never cleared here, so this happens once per instance.
 */
using UnityEngine;

public class CollTorre : MonoBehaviour {

	private bool cd;
	private Animator anim;
	private GameObject escombro;
	private Shake shake;
	private Jugador jugador1, jugador2;
	#region MonoBehaviour methods

	void Start () {
		// The parent holding this Animator is also the object destroyed in DisableAnimator.
		anim = this.transform.parent.gameObject.gameObject.GetComponent<Animator>();
		shake = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Shake>();
	}
	
	void Update () {
	
	}

	void OnTriggerEnter(Collider other){
		if(other.gameObject.name == "piso3d" && !cd) {
			jugador1 = GameObject.FindGameObjectWithTag("Jugador1").GetComponent<Jugador>();
			jugador2 = GameObject.FindGameObjectWithTag("Jugador2").GetComponent<Jugador>();
			print("Cayo");
			cd = true;
			anim.enabled = true;
			shake.Temblar();
			// Debris spawns at 0.18 s, before the parent, and this child with it, is destroyed at
			// 0.25 s; destroying first would cancel the pending InvocarEscombros.
			Invoke("DisableAnimator", 0.25f);
			Invoke ("InvocarEscombros", 0.18f);
			jugador1.Dracula(80);
			jugador2.Dracula(80);
			jugador1.Sangrar();
			jugador2.Sangrar();
			SoundManager.PlaySFX("collapse");
			SoundManager.PlaySFX(SoundManager.LoadFromGroup("Noqueo"));
			SoundManager.PlaySFX(SoundManager.LoadFromGroup("Noqueo"));
		}
	}

	#endregion
	void InvocarEscombros(){

		// Loads escombro1 to escombro5 and throws each right or left at random, with x and y force
		// from 600 to 649. In the left branch the torque is 50 minus 50 to 99, so 0 to -49; a roll
		// of 80 gives -30.
		for(int a = 1; a <= 5; a++ ){
			escombro = Instantiate(Resources.Load<GameObject> ("DinamicasDeJuego/Prefabs/Fase7/Toti/escombro" + a));
			if(Random.Range(0,2) == 1){
				escombro.GetComponent<Rigidbody2D>().AddTorque(Random.Range(50,100));
				escombro.GetComponent<Rigidbody2D>().AddForce(new Vector2(550 + Random.Range(50,100), (550 + Random.Range(50,100))));
			}
			else{
				escombro.GetComponent<Rigidbody2D>().AddTorque(50 + Random.Range(50,100)*-1);
				escombro.GetComponent<Rigidbody2D>().AddForce(new Vector2((550 + Random.Range(50,100)) * -1, (550 + Random.Range(50,100))));
			}
		}
	}

	void DisableAnimator(){
		anim.enabled = false;
		Destroy(anim.gameObject);
	}
}
