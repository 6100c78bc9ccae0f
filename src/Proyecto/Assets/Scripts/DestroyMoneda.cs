/*
 * Animates a coin pop. 0.05 s after Start it moves toward one unit above origen at speed 6, and
 * after 0.3 s the speed becomes 11. Particulas turns on once the coin is within 0.2 units, and the
 * object is destroyed 1 s after Start. In one spawn out of three, Random.Range(0, 3) returns 1 and
 * the coin is shrunk by a factor of 1.1.
 */
using UnityEngine;

public class DestroyMoneda : MonoBehaviour 
{
	Vector2 dest;
	public Vector2 origen;
	private float velocity = 6.0f;
	private float incremento;
	public GameObject moneda;
	public GameObject destino;
	int start;
	int random;
	public GameObject Particulas;

	// Use this for initialization
	void Start () 
	{
		origen = new Vector2(origen.x, origen.y);
		// The target comes from the public origen field, not from the object's own position.
		dest = new Vector2(origen.x, origen.y +1);

		moneda.SetActive(false);
		Invoke("MasVelocidad", 0.3f);
		Invoke("RunAnimation", 0.05f);
		PrapareAnimation();

		random = Random.Range(0, 3);

		if(random == 1)
		{
			gameObject.transform.localScale = new Vector2(gameObject.transform.localScale.x/1.1f, gameObject.transform.localScale.y/1.1f);
		}
	}

	void MasVelocidad()
	{
		incremento = 5;
	}

	void RunAnimation()
	{
		start = 1;
	}

	void PrapareAnimation()
	{
		moneda.SetActive(true);
		DestroyObject(gameObject, 1f);
	}

	// Update is called once per frame
	void Update () 
	{
		if(moneda.activeInHierarchy && start == 1)
		{
			gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, dest, (velocity+incremento)* Time.deltaTime);

			if(Vector3.Distance(transform.position, dest) < 0.2f)
			{
				Particulas.SetActive(true);
			}
		}
	}
}
