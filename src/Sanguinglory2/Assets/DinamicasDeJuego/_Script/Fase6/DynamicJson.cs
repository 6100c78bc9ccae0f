/*
 * Runs two hazards: a saw that sweeps along y = -2.8 between x = -7.6 and x = 7.6, and a machete
 * strike when the player comes within 1 unit. Update moves the saw while mover is false, and
 * setting mover to true halts it. On arrival, Cd reverses the saw after a 2 s pause and picks a
 * new speed, and SierraEffect calls Stop to freeze the saw for 0.5 s on each hit. The strike
 * disables AI_Noob and plays animMachetaso, enables the Machetaso collider at 0.8 s, restores the
 * AI and Idle at 1.3 s, and allows the next strike after 7 s.
 */
using UnityEngine;

public class DynamicJson : MonoBehaviour {

	Vector3 dest;
	bool mover;
	GameObject sierra;
	float velocity = 3;
	bool machetasho;
	GameObject jugador1;
	AI_Noob ai;
	Animator anim;
	BoxCollider2D collider;
	public Machetaso sMachetaso;
	SierraEffect sierraEffect;

	void Start()
	{
		sierra = (GameObject)Instantiate(Resources.Load("DinamicasDeJuego/Prefabs/Fase6/Json/Sierra"));
		sierraEffect = sierra.transform.GetChild(0).GetComponent<SierraEffect>();
		sierraEffect.dJson = this;
		if (Random.Range(0, 2) == 1)
		{
			sierra.transform.position = new Vector3(7.6f, -2.8f, -0.1f);

		}
		else
		{
			sierra.transform.position = new Vector3(-7.6f, -2.8f, -0.1f);
			
		}

		// The heading depends on which side this object stands, not where the saw spawned. If both
		// are on the same side, the saw arrives at once and Cd turns it around.
		if (gameObject.transform.position.x > 0)
		{
			dest = new Vector2(-7.6f, sierra.transform.position.y);
			sierra.transform.localScale = new Vector2(-1, 1);
		}
		else
		{
			dest = new Vector2(7.6f, sierra.transform.position.y);
			sierra.transform.localScale = new Vector2(1, 1);
			
		}

		jugador1 = GameObject.FindGameObjectWithTag("Jugador1");

		// Machetaso goes on a fixed child path (0, then 2, then 2) and builds its own trigger
		// collider in its Start.
		sMachetaso = transform.GetChild(0).transform.GetChild(2).transform.GetChild(2).gameObject.AddComponent<Machetaso>();
		print("Piesa " + transform.GetChild(0).transform.GetChild(2).transform.GetChild(2).gameObject.name);
        ai = gameObject.GetComponent<AI_Noob>();
		anim = gameObject.GetComponent<Animator>();
	}

	public void Stop()
	{
		mover = true;
		Invoke("Continue", 0.5f);
	}

	void Continue()
	{
		mover = false;
	}

	void Update()
	{
		if (!mover)
		{
			sierra.transform.position = Vector3.MoveTowards(sierra.transform.position, dest, velocity * Time.deltaTime);

			if (Vector2.Distance(sierra.transform.position, dest) <= 0.4f)
			{
				mover = true;
				Invoke("Cd", 2);
				print("Entro");
			}
		}

		if (Vector3.Distance(jugador1.transform.position, transform.position) < 1 && !machetasho)
		{
			machetasho = true;
            if (!ai)
            {
                ai = gameObject.GetComponent<AI_Noob>();
            }
			ai.enabled = false;
			Invoke("EnableCollider", 0.8f);
			Invoke("ActAi", 1.3f);
			anim.Play("animMachetaso");
			Invoke("CdMachetaso", 7);
			
			print("Start");
		}
	}

	void EnableCollider()
	{
		// The collider exists only after Machetaso's Start has run, so it is fetched here on first
		// use rather than in Start.
		if (!collider)
		{
			collider = sMachetaso.collider;
		}
			collider.enabled = true;
		
	}

	void CdMachetaso()
	{
		machetasho = false;
	}

	void ActAi()
	{
		ai.enabled = true;
		anim.Play("Idle");
	}

	void Cd()
	{
		if (sierra.gameObject.transform.position.x > 0)
		{
			sierra.transform.position = new Vector2(sierra.gameObject.transform.position.x, -2.8f);
			dest = new Vector2(-7.6f, sierra.gameObject.transform.position.y);
			sierra.transform.localScale = new Vector2(-1, 1);
		}
		else
		{
			sierra.transform.position = new Vector2(sierra.gameObject.transform.position.x, -2.8f);
			dest = new Vector2(7.6f, sierra.gameObject.transform.position.y); ;
			sierra.transform.localScale = new Vector2(1, 1);
		}
		// The integer overload excludes the maximum, so the new speed is a whole number from 3 to
		// 10.
		velocity = Random.Range(3, 11);
		mover = false;
	}
}
