/*
 * Cycles a ghost overlay on this player. Start spawns a fantasma child with its collider off, and
 * Aparecer and Desaparecer alternate through Invoke, switching jugador.inmune on and off. Update
 * fades the sprite alpha in or out at 0.8 per second, so a full fade takes about 1.25 s. Visible
 * phases last 10 s and hidden gaps 4 to 8 s, and the first appearance comes after 6 to 10 s.
 */
using UnityEngine;

public class DynamicGhost : MonoBehaviour {

	GameObject fantasma;
	SpriteRenderer rFantasma;
	bool anim;
	float velocity = 0.8f;
    public Jugador jugador;
	PolygonCollider2D collider;

	void Start () {
		fantasma = Instantiate(Resources.Load<GameObject>("DinamicasDeJuego/Prefabs/Fase6/Ghost/fantasma"));
		fantasma.transform.parent = transform;
		fantasma.transform.position = new Vector2(transform.position.x - 0.1f, transform.position.y + 0.4f);
		rFantasma = fantasma.GetComponent<SpriteRenderer>();
		collider = fantasma.GetComponent<PolygonCollider2D>();
		collider.enabled = false;
		Invoke("Aparecer", Random.Range(6,11));
        jugador = gameObject.GetComponent<Jugador>();
	}
	

	void Update () {
		if (anim)
		{
			if (rFantasma.color.a <= 1)
			{
				rFantasma.color = new Color(1, 1, 1, rFantasma.color.a + velocity * Time.deltaTime);
				// The collider switches on only once alpha has reached 1, about 1.25 s into a
				// fade-in that starts from 0.
				if(rFantasma.color.a >= 1)
				{
					collider.enabled = true;
				}
			}
		}
		else if (!anim)
		{
			if (rFantasma.color.a >= 0)
			{
				rFantasma.color = new Color(1, 1, 1, rFantasma.color.a - velocity * Time.deltaTime);
				if (rFantasma.color.a <= 1)
				{
					collider.enabled = false;
				}
			}
		}
	}

	void Aparecer()
	{
		anim = true;
		Invoke("Desaparecer", 10);
		SoundManager.PlaySFX("GhostSoundEffect", false, 0);
        jugador.inmune = true;
	}

	void Desaparecer()
	{
		anim = false;
		Invoke("Aparecer", Random.Range(4,9));
        jugador.inmune = false;
	}
}
