/*
 * Burns the player on contact: while the object tagged Jugador1 overlaps this trigger and is not
 * knocked out, each enter and stay call applies Dracula(0.5f). Each call also makes sure one
 * MeQuemo flame effect exists under the player, destroyed after 1 s. On stay, the noise and
 * vibration are throttled by the cd flag, which Cd clears 0.5 s after it is set.
 */
using UnityEngine;

public class DiabloEffect : MonoBehaviour {

	Jugador jugador;
	GameObject jugador1;
	bool cd;
    bool cdFlame;
    Animator anim;
    GameObject flame;

	void Start () {
		jugador = GameObject.FindGameObjectWithTag("Jugador1").GetComponent<Jugador>();
	}

	void OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.gameObject.tag == "Jugador1" && !jugador.noqueado )
		{
			jugador.Dracula(0.5f);

            // flame reads as null once its 1 s destroy completes, which is what allows a fresh
            // flame to spawn; vibration needs the Vibrar preference set to 1.
            if (flame == null)
            {
                flame = (GameObject)Instantiate(Resources.Load("DinamicasDeJuego/Prefabs/Fase6/Diablo/MeQuemo"));
                flame.transform.parent = jugador.transform;
                flame.transform.localPosition = new Vector2(0,-0.18f);
                DestroyObject(flame, 1);
                if (PlayerPrefs.GetInt("Vibrar") == 1)
                {
                    Handheld.Vibrate();

                }
            }
            
		
		}
	}

	void OnTriggerStay2D(Collider2D coll)
	{
		if (coll.gameObject.tag == "Jugador1"  && !jugador.noqueado)
		{
            jugador.Dracula(0.5f);
			
			// Limits the Noqueo sound and vibration to once per 0.5 s, while Dracula still runs on
			// every stay call.
			if (!cd)
			{
                cd = true;
                Invoke("Cd", 0.5f);
                SoundManager.PlaySFX(SoundManager.LoadFromGroup("Noqueo"), false, 0);
                if (PlayerPrefs.GetInt("Vibrar") == 1)
                {
                    Handheld.Vibrate();

                }
			}
            if (flame == null)
            {
                flame = (GameObject)Instantiate(Resources.Load("DinamicasDeJuego/Prefabs/Fase6/Diablo/MeQuemo"));
                flame.transform.parent = jugador.transform;
                flame.transform.localPosition = new Vector2(0, -0.18f);
                DestroyObject(flame, 1);
            }
		}
	}

	void Cd()
	{
		cd = false;
	}
}
