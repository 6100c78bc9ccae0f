/*
 * Runs a timed button mini-game. Every 5 to 9 s, unless the match has ended, Bailar plays the
 * dance animation and sound, sets control.start to false, and spawns a randomly coloured round
 * button at the next shuffled position. Each press that PsyBoton reports goes to ButtonPress,
 * which respawns the button until contador reaches 6. Bailar's spawn already counts as one, so
 * five presses win: this cancels the 5 s TimeOver, reshuffles, and ends the round through Cd. If
 * TimeOver fires first, the round is lost and Cd runs 2 s later, scheduling the next dance 8 to 11
 * s on.
 */
using UnityEngine;

public class DynamicPsy : MonoBehaviour
{

	Jugador jugador;
	ControlPlayer control;
	Animator anim;
	int contador;
	public PsyBoton psyButton;
	GameObject boton;
	Vector2[] posiciones;

	Color[] colors = new Color[7];

	MarcadorTiempo marcador;

	void Start()
	{
		jugador = gameObject.GetComponent<Jugador>();
		anim = gameObject.GetComponent<Animator>();
		control = GameObject.FindGameObjectWithTag("Control").GetComponent<ControlPlayer>();

		Invoke("Bailar", Random.Range(5, 10));
		posiciones = new Vector2[]
		{
			new Vector2(-4.67f,-1f),new Vector2(-4.19f,-0.35f),new Vector2(-4.94f,0f),
			new Vector2(-3.96f,-0.58f),new Vector2(-2.76f,-0.6f),new Vector2(-2.09f,0.33f),
			new Vector2(-3.57f,0.9f),new Vector2(5.39f,0.27f),new Vector2(4.57f,0.7f)
			,new Vector2(2.84f,0.23f),new Vector2(-2.62f,-2),
			new Vector2(-1.74f,-1.1f),new Vector2(4.72f,0.55f),
			new Vector2(3.44f,-0.82f),new Vector2(3.77f,-1.84f),
			new Vector2(4.75f,-1.52f),new Vector2(3.42f,-1.3f)
		};

		colors[0] = Color.cyan;
		colors[1] = Color.red;
		colors[2] = Color.green;
		colors[3] = Color.blue;
		colors[4] = Color.yellow;
		colors[5] = Color.magenta;
		colors[6] = Color.grey;

		reshuffle(posiciones);

		marcador = GameObject.FindGameObjectWithTag("IniciarJuego").GetComponent<MarcadorTiempo>();

	}

	/// <summary>
	/// Shuffles in place: each index i swaps with a random index from i to Length-1, because the
	/// integer Random.Range excludes its maximum.
	/// </summary>
	void reshuffle(Vector2[] vec)
	{
		for (int i = 0; i < vec.Length; i++)
		{

			Vector2 temp = vec[i];
			int r = Random.Range(i, vec.Length);
			vec[i] = vec[r];
			vec[r] = temp;
		}
	}

	void Bailar()
	{
		// While the match is over, no round starts and the check simply repeats after 5 to 9 s.
		if (marcador.terminoJuego)
		{
			Invoke("Bailar", Random.Range(5, 10));
			return;
		}
		anim.Play("animCaballito");
		SoundManager.PlaySFX(this.gameObject, "Psy", false);
		// control.start goes back to true only in Cd, which runs after either a win or a timeout.
		control.start = false;
		StartTime();
		boton = Instantiate(Resources.Load<GameObject>("DinamicasDeJuego/Prefabs/Fase5/botonRedondo"));
		boton.transform.position = posiciones[contador];

		boton.GetComponent<PsyBoton>().psy = this;
		boton.GetComponent<SpriteRenderer>().color = colors[Random.Range(0, colors.Length)];
		contador++;
	}

	void Cd()
	{

		control.start = true;
		anim.Play("Idle");

		SoundManager.StopSFXObject(gameObject);
		Invoke("Bailar", Random.Range(8, 12));
	}

	void StartTime()
	{
		Invoke("TimeOver", 5);
	}
	void TimeOver()
	{
		print("Pierdes ");
		contador = 0;
		Invoke("Cd", 2);

		if (boton)
		{
			Destroy(boton);
		}

	}

	public void ButtonPress()
	{
		contador++;

		if (contador < 6)
		{
			if (boton)
			{
				Destroy(boton);
			}


			boton = Instantiate(Resources.Load<GameObject>("DinamicasDeJuego/Prefabs/Fase5/botonRedondo"));
			boton.transform.position = posiciones[contador];

			boton.GetComponent<PsyBoton>().psy = this;
			boton.GetComponent<SpriteRenderer>().color = colors[Random.Range(0, colors.Length)];

		}
		else if (contador >= 6)
		{
			CancelInvoke("TimeOver");
			contador = 0;
			reshuffle(posiciones);
			if (boton)
			{
				Destroy(boton);
			}
			Cd();




		}
		// Wraps contador to 0 and reshuffles once it reaches the number of positions (17).
		if (contador >= posiciones.Length)
		{
			contador = 0;
			reshuffle(posiciones);
		}
	}


}
