/*
 * Reacts when a trigger collider under a player object touches another player and, 0.1 s later,
 * calls uppercut methods on both players' Jugador components. The owner's Jugador comes from the
 * parent and the victim's from the collider that was hit. The upper flag stops a second hit from
 * being scheduled until UpperCut clears it. The PlayerPrefs keys ActBoostKO and Pascua3 choose
 * which branch applies.
 */
using UnityEngine;

public class CollisionKO : MonoBehaviour
{

    Jugador player;
    Jugador enemy;
    bool upper;
    bool pascua;
    GameObject objJugador;
	
	void Start(){
		objJugador = transform.parent.gameObject;
		player = objJugador.GetComponent<Jugador>();
	}
	
    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Jugador2" && PlayerPrefs.GetInt("ActBoostKO") == 1 && PlayerPrefs.GetInt("Pascua3")==0)
        {

            if (!upper)
            {
                Invoke("UpperCut", .1f);
                upper = true;
                pascua = false;
                enemy = coll.gameObject.GetComponent<Jugador>();
            }

        }
        else if (coll.gameObject.tag == "Jugador2" && PlayerPrefs.GetInt("Pascua3") == 1)
        {
            // Clearing Pascua3 here means the pascua variant applies to one uppercut only. Later
            // hits fall back to the first branch, which sets pascua back to false.
            PlayerPrefs.SetInt("Pascua3", 0);
            pascua = true;
            if (!upper)
            {
                Invoke("UpperCut", .1f);
                upper = true;

                enemy = coll.gameObject.GetComponent<Jugador>();
            }
        }
		else if(objJugador && objJugador.tag == "Jugador2" && player.boxeador && !upper && coll.gameObject.tag == "Jugador1")
		{
			Invoke("UpperCutBoxeador", 0.1f);
			enemy = coll.gameObject.GetComponent<Jugador> ();
			enemy.boxeador = false;
			upper = true;
		}
    }
	
	void UpperCutBoxeador ()
	{
		player.animUpper ();
		enemy.punchBoxeador ();
	}
	
    void UpperCut()
    {

        player.animUpper();
        enemy.animUpperCut(pascua);
        upper = false;
    }
}
