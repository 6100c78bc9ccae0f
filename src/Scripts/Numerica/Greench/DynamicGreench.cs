/*
 * Arms Jugador2 with a bazooka on its bd1 child and runs two timers. Dispara repeats every 4 to 7
 * seconds, using one draw for both delay and period. Each shot plays the throw animation and
 * launches a snowball left and upward that lives 3 seconds. Regalos drops a gift at the next x
 * from a shuffled list and reschedules itself every 9 to 11 seconds. Neither spawns anything once
 * MarcadorTiempo reports the game has ended.
 */
using UnityEngine;

public class DynamicGreench : MonoBehaviour {
	Animator anim;
	GameObject jugador2;
	GameObject childBd;
	GameObject arma;
	GameObject bolaNieve;
	GameObject regalo;
	int random;
	int randomReg;
	float fixY = 0.2f;
	float padingX = -1.2f;
	float[] pos;
	int contador;
	MarcadorTiempo marcador;
	// Use this for initialization
	void Start () {
		jugador2 = GameObject.FindGameObjectWithTag ("Jugador2");
		childBd = jugador2.transform.FindChild ("bd1").gameObject;
		arma = (GameObject)Instantiate (Resources.Load ("DinamicasDeJuego/Prefabs/Fase4/Greench/bazooka"));
		arma.transform.parent = childBd.transform;
		arma.transform.localPosition = new Vector2 (0.75f,0.32f);
		anim = jugador2.GetComponent<Animator> ();
		random = Random.Range (4,8);
		InvokeRepeating ("Dispara",random,random);
		pos = new float[]{-5,-4.5f,-3.5f,-2.5f,-1.5f,-1.5f,-0.5f,-0.8f,0,0,0.5f,0.8f,1,1.5f,2,2.5f,3.5f,4,5};
		reshuffle(pos);
		randomReg = Random.Range (5,8);
		Invoke ("Regalos",randomReg);

		this.marcador = GameObject.FindGameObjectWithTag ("IniciarJuego").GetComponent<MarcadorTiempo> ();
	}

	/// <summary>
	/// Shuffles in place: each slot swaps with a random slot at or after it. Integer Random.Range
	/// excludes the maximum, so every order is equally likely.
	/// </summary>
	void reshuffle(float[] vec)
	{
		for (int index = 0; index < vec.Length; index++)
		{
			float tmp = vec[index];
			int random = Random.Range(index, vec.Length);
			vec[index] = vec[random];
			vec[random] = tmp;
	
		}
	}
	
	void Dispara(){
		if(this.marcador.terminoJuego){ 
			return;
		}
		anim.Play ("animLanzaGranadas");
		bolaNieve = (GameObject)Instantiate (Resources.Load ("DinamicasDeJuego/Prefabs/Fase4/Greench/bolaNieve"));
		bolaNieve.transform.position = new Vector2 (arma.transform.position.x+padingX,arma.transform.position.y+fixY);
		bolaNieve.GetComponent<Rigidbody2D> ().AddForce (new Vector2 (-Random.Range (200,500),Random.Range (150,200)));
		Object.DestroyObject (bolaNieve,3);
		SoundManager.PlaySFX ("nieveLanzar");
	}

	void Regalos(){
		if(this.marcador.terminoJuego){
			Invoke ("Regalos",Random.Range (9,12));
			return;
		}
		regalo = (GameObject)Instantiate (Resources.Load ("DinamicasDeJuego/Prefabs/Fase4/Greench/reg"));
		// contador walks the shuffled list. After the last entry it wraps to 0 and reshuffles, so
		// each x is used once per pass.
		regalo.transform.position = new Vector2 (pos[contador],regalo.transform.position.y);
		contador++;
		if(contador>=pos.Length)	{
			contador = 0;
			reshuffle (pos);
		}
		randomReg = Random.Range (9,12);
		Invoke ("Regalos",randomReg);
	}


}
