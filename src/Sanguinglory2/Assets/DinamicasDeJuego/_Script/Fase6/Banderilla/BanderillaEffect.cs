/*
 * On trigger contact with the object tagged Jugador1, deals 50 damage with bleeding and turns off
 * its own collider and accessory sprite so it cannot hit again. It then attaches a Banderillas
 * prefab to the player's fourth child, at this object's position.
 */
using UnityEngine;

public class BanderillaEffect : MonoBehaviour {

	BoxCollider2D collider;
	public SpriteRenderer accesorio;
	Jugador jugador;
	GameObject banderilla;

	void Start () {
		jugador = GameObject.FindGameObjectWithTag("Jugador1").GetComponent<Jugador>();
		collider = gameObject.GetComponent<BoxCollider2D>();
	}

	void OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.gameObject.tag == "Jugador1")
		{
			jugador.gotDamage(50,true);
			jugador.Sangrar();
			collider.enabled = false;
			accesorio.enabled = false;
			banderilla = (GameObject)Instantiate(Resources.Load("DinamicasDeJuego/Prefabs/Fase6/Matador/Banderillas"));
			banderilla.transform.parent = jugador.transform.GetChild(3).transform;
			banderilla.transform.position = new Vector2(transform.position.x, transform.position.y);
		}
	}

}
