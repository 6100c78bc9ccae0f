/*
 * Loops an army march: 6 to 10 s after start an Ejercito prefab spawns and Update moves it at 1
 * unit per second toward x = -12. Within 0.8 of that point it is destroyed, and Cd spawns the next
 * one another 6 to 10 s later; the integer Random.Range excludes its maximum.
 */
using UnityEngine;

public class ChinoWarr : MonoBehaviour {

	GameObject ejercito;
	Vector2 destino;
	float velocity = 1;

	bool mover;

	void Start()
	{
		destino = new Vector2(-12, -1.71f);
		Invoke("Guardias", Random.Range(6, 11));
	}
	void Guardias()
	{
		ejercito = Instantiate(Resources.Load<GameObject>("DinamicasDeJuego/Prefabs/Fase6/ChinoWarr/Ejercito"));
		mover = true;
	}

	void Update()
	{
		if (mover)
		{
			ejercito.transform.position = Vector3.MoveTowards(ejercito.transform.position, destino, velocity * Time.deltaTime);

			if (Vector2.Distance(ejercito.transform.position, destino) <= 0.8f)
			{
				DestroyObject(ejercito);
				mover = false;
				Invoke("Cd", Random.Range(6, 11));
			}
		}
	}

	void Cd()
	{
		Guardias();
	}
}
