/*
 * Breaks a box in three stages as the ball hits it hard. Each collision with an object tagged
 * Balon at a relative speed above 5 raises contador and swaps the sprite. When the PlayerPrefs key
 * idComputer is 34, the stages also step through three child polygon colliders, and the last stage
 * destroys the box. Otherwise the third hit plays a sound, enables jugador and removes the box
 * shortly after.
 */
using UnityEngine;

public class CajaChucky : MonoBehaviour {

	public SpriteRenderer img;
	public PolygonCollider2D collider;
	public PolygonCollider2D coll1;
	public PolygonCollider2D coll2;
	public PolygonCollider2D coll3;
	public GameObject jugador;
	int contador;

	/// <summary>
	/// Children 0, 1 and 2 must each carry a PolygonCollider2D, and only the first is switched on
	/// here.
	/// </summary>
	void Start () {
		if(PlayerPrefs.GetInt("idComputer") == 34)
		{
			coll1 = gameObject.transform.GetChild(0).GetComponent<PolygonCollider2D>();
			coll2 = gameObject.transform.GetChild(1).GetComponent<PolygonCollider2D>();
			coll3 = gameObject.transform.GetChild(2).GetComponent<PolygonCollider2D>();
			coll1.gameObject.SetActive(true);
		}

	}

	void OnCollisionEnter2D(Collision2D coll){
		if (coll.gameObject.tag == "Balon") {
			// Softer hits are ignored and do not count toward contador.
			if(coll.relativeVelocity.magnitude>5)
			{
				print ("magnitud menor");
				contador ++;
				if(contador ==1)
				{
					if(PlayerPrefs.GetInt("idComputer") == 34)
					{
						DestroyObject(coll1.gameObject);
						coll2.gameObject.SetActive(true);
						img.sprite = Resources.Load<Sprite>("DinamicasDeJuego/Prefabs/Fase7/Klose/bota2");
					}
					else
					{
						img.sprite = Resources.Load<Sprite>("DinamicasDeJuego/Prefabs/Fase6/Chucky/02");
					}
				}
				// Checked apart from the first stage, but contador grows by one per hit, so at
				// most one stage runs per collision. From the fourth hit on, no branch matches and
				// nothing changes.
				if (contador == 2)
				{
					if(PlayerPrefs.GetInt("idComputer") == 34)
					{
						DestroyObject(coll2.gameObject);
						coll3.gameObject.SetActive(true);
						img.sprite = Resources.Load<Sprite>("DinamicasDeJuego/Prefabs/Fase7/Klose/bota3");
					}
					else
					{
						img.sprite = Resources.Load<Sprite>("DinamicasDeJuego/Prefabs/Fase6/Chucky/03");
					}
				}
				else if(contador == 3)
				{
					if(PlayerPrefs.GetInt("idComputer") == 34)
					{
						img.sprite = null;
						collider.enabled = false;
						DestroyObject(coll3.gameObject);
						DestroyObject(gameObject);
					}
					else
					{
						img.sprite = null;
						collider.enabled = false;
						SoundManager.PlaySFX("RisaChucky");
						Invoke("LiberarChucky", 0.1f);
						jugador.SetActive(true);
					}
				}
			}
		}
	}

	/// <summary>
	/// Runs 0.1 s after the third hit, after jugador has been enabled.
	/// </summary>
	void LiberarChucky()
	{
		DestroyObject (gameObject);
	}
}
