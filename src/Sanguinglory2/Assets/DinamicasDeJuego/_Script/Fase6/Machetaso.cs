/*
 * Adds and sets up a disabled trigger BoxCollider2D on its object. Once DynamicJson enables the
 * collider and the player touches it, the player is knocked out, the collider turns itself off,
 * and further knockouts are blocked for 7 s.
 */
using UnityEngine;

public class Machetaso : MonoBehaviour {

	public BoxCollider2D collider;
	bool cd;
	Jugador jugador;

	void Start () {
		gameObject.AddComponent<BoxCollider2D>();
		collider = gameObject.GetComponent<BoxCollider2D>();
		collider.size = new Vector2(0.1061865f, 0.4810104f);
		collider.offset = new Vector2(-0.007208175f, -0.04324908f);
		collider.isTrigger = true;
		collider.enabled = false;
		jugador = GameObject.FindGameObjectWithTag("Jugador1").GetComponent<Jugador>();
	}

	void OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.gameObject.tag == "Jugador1" && !cd)
		{
			jugador.noquear(0);
			cd = true;
			Invoke("Cd", 7);
			collider.enabled = false;
		}
	}

	void Cd()
	{
		cd = false;
	}
}
