/*
 * Loops a vehicle pass: 8 to 15 s after start a PapaMovil prefab spawns, and its horn sounds 0.3 s
 * later. Update drives it at 8 units per second toward x = -12. Within 0.8 of that point it is
 * destroyed, and Cd schedules the next run 8 to 15 s later.
 */
using UnityEngine;

public class PapaMovil : MonoBehaviour {

	GameObject carro;
	Vector2 destino;
	float velocity = 8;

	bool mover;

	void Start() 
	{
		destino = new Vector2(-12,  -2.38f);
		Invoke("PapaRun", Random.Range(8,16));
	}

	void PapaRun()
	{
		carro = Instantiate(Resources.Load<GameObject>("DinamicasDeJuego/Prefabs/Fase6/Mascherano/PapaMovil"));
		mover = true;

		Invoke("Sonido", 0.3f);
	}

	void Sonido()
	{
		SoundManager.PlaySFX("HornPapa", false,0);
	}

	void Update()
	{
		if (mover)
		{
			carro.transform.position = Vector3.MoveTowards(carro.transform.position, destino, velocity * Time.deltaTime);

			if (Vector2.Distance(carro.transform.position, destino) <= 0.8f)
			{
				DestroyObject(carro);
				mover = false;
				Invoke("Cd", Random.Range(8, 16));
			}
		}
	}

	void Cd()
	{
		PapaRun();
	}
}
