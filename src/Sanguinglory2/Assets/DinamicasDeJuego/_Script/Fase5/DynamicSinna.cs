/*
 * Plays a scripted entrance: Start spawns a runner prefab and switches off the AI_Noob on this
 * object, and Update walks the runner toward a fixed point. On arrival, Destornillador replaces
 * the runner with a drill prefab, then schedules Salida at 1.2 s to spawn a runner heading off to
 * x = 8 and Buff at 1.6 s to hand control back to the AI. The buff flag lets the arrival branch
 * run only once, so the outgoing runner just moves to its new destino.
 */
using UnityEngine;

public class DynamicSinna : MonoBehaviour {

	GameObject corredor;
	GameObject destornillador;
	Vector2 destino;
	bool correr;
	bool buff;

	float velocity = 5;

	AI_Noob ai;

	void Start()
	{
		destino = new Vector2(3.8f, -2.5f);
		corredor = Instantiate(Resources.Load<GameObject>("DinamicasDeJuego/Prefabs/Fase5/Sinna/Corredor"));
		ai = gameObject.GetComponent<AI_Noob>();
		if (ai)
		{
			ai.enabled = false;
		}
	}

	void Update()
	{

		if (corredor && !correr)
		{
			corredor.transform.position= Vector3.MoveTowards(corredor.transform.position, destino, velocity * Time.deltaTime);
			if (Vector3.Distance(corredor.transform.position, destino) <= 0.4f)
			{
				correr = false;
				if (!buff)
				{
					Destornillador();
					buff = true;
				DestroyObject(corredor);
				}
			}
		}
	}

	void Destornillador()
	{
		destornillador = Instantiate(Resources.Load<GameObject>("DinamicasDeJuego/Prefabs/Fase5/Sinna/Destornillador"));
		destornillador.transform.position = new Vector3(3.57f,-2.72f);
		DestroyObject(corredor);
		DestroyObject(destornillador, 1.2f);

		Invoke("Buff", 1.6f);
		Invoke("Salida", 1.2f);

		//----SONIDO------
		SoundManager.PlaySFX("Drill", false, 0);
		SoundManager.PlaySFX("boost", false, 1.4f);
	}

	void Salida()
	{
		corredor = Instantiate(Resources.Load<GameObject>("DinamicasDeJuego/Prefabs/Fase5/Sinna/Corredor"));
		corredor.transform.position = new Vector2(3.09f, -2.78f);
		corredor.transform.localScale = new Vector2(1, 1);
		DestroyObject(corredor, 3);
		destino = new Vector2(8, -2.78f);
		correr = false;
	}

	void Buff()
	{
		// Copies this component's own enabled state onto the AI, so the AI resumes only if
		// DynamicSinna is still enabled when Buff fires.
		ai.enabled = enabled;
	}

}
