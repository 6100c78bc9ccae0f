/*
 * Makes an enemy try a flying kick every few seconds, using its right-foot child pd1, which gets
 * an IbraKick. If the enemy cannot jump, it retries after 0.1 to 0.3 s; after the match ends, it
 * retries every 5 to 9 s.
 */
using UnityEngine;

public class DynamicIbra : MonoBehaviour {
	private Animator anim;
	private Rigidbody2D cuerpo;
	private Jugador jugador;
	AI_Noob ai;
	MarcadorTiempo marcador;
	private GameObject pieDerecho;

	// Use this for initialization
	void Start () {
		anim = gameObject.GetComponent<Animator> ();
		jugador = gameObject.GetComponent<Jugador> ();
		ai = gameObject.GetComponent<AI_Noob> ();

		Invoke ("PatadaVoladora", Random.Range (5, 10));
		pieDerecho = transform.FindChild ("pd1").gameObject;
		pieDerecho.AddComponent<IbraKick> ();

		marcador = GameObject.FindGameObjectWithTag ("IniciarJuego").GetComponent<MarcadorTiempo> ();
	}

	void PatadaVoladora(){
		if(marcador.terminoJuego){
			Invoke ("PatadaVoladora", Random.Range (5, 10));
			return;
		}
		if (jugador.puedeSaltar) {
			ai.enabled = false;
			anim.Play ("patadaVoladora");
			SoundManager.PlaySFX("patadaVoladora",false,0,float.MaxValue,float.MaxValue,new Vector3(),null,SoundDuckingSetting.DoNotDuck,0,1);
			cuerpo = gameObject.GetComponent<Rigidbody2D> ();
			// A falling body gets less lift, 1000 instead of 4000, and the horizontal push follows
			// the facing sign.
			if(cuerpo.velocity.y<0){
				cuerpo.AddForce (new Vector2 (15000 * transform.localScale.x, 1000));
			}else{
				cuerpo.AddForce (new Vector2 (15000 * transform.localScale.x, 4000));
			}
			cuerpo.velocity = new Vector2 (0, 0);
			Invoke ("Cd", 1);
		} else {
			Invoke ("PatadaVoladora", Random.Range (0.1f, 0.3f));
		}
	}

	void Cd(){
		// Re-enables the AI after the 1 s kick and schedules the next try 4 to 8 s later.
		gameObject.GetComponent<AI_Noob> ().enabled = true;
		Invoke ("PatadaVoladora", Random.Range (4, 9));
	}

}
