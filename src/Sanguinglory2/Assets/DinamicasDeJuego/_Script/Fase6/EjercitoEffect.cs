/*
 * Shakes the camera every 0.2 s and damages the player while the army overlaps it. When the
 * idComputer preference is 32, it deals 25 damage per 0.1 s tick and repeats a sound every 0.5 s;
 * otherwise it deals 5 per 0.2 s. The Jugador is cached on first contact.
 */
using UnityEngine;

public class EjercitoEffect : MonoBehaviour {

	Jugador jugador;
	Shake shake;
	bool cd;
	float damage;
	float timeCd;
	void Start () {
		
		shake = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Shake>();
		InvokeRepeating("Marcha", 0.2f, 0.2f);
		if (PlayerPrefs.GetInt("idComputer") == 32)
		{
			damage = 25;
			timeCd = 0.1f;
			InvokeRepeating("SoundEffect", 0.5f, 0.5f);
		}
		else
		{
			timeCd = 0.2f;
			damage = 5;
		}
	}

	void Marcha()
	{
		shake.ShakeDamage(0.5f);
	}

	void OnTriggerStay2D(Collider2D coll)
	{
		if (coll.gameObject.tag == "Jugador1" && !cd)
		{
			if (!jugador)
			{
				jugador = coll.gameObject.GetComponent<Jugador>();
				jugador.gotDamage(damage,true);
				jugador.Sangrar();
			}
			else
			{
				jugador.gotDamage(damage,true);
				jugador.Sangrar();
			}
			cd = true;
			Invoke("Cd", timeCd);
		}
	}

	void Cd()
	{
		cd = false;
	}

	void SoundEffect()
	{
		SoundManager.PlaySFX("WarriorEffect"); 
	}
}
