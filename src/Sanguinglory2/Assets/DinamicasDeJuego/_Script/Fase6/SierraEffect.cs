/*
 * Deals 5 damage with bleeding every 0.08 s of overlap with the player and each time asks
 * DynamicJson to pause the saw, so dJson must be assigned before the first contact. Contact also
 * swaps the looping saw sound for a one-shot Sierra sound and doubles the animation speed for 3 s.
 * After that, CdSound restores the speed and the loop.
 */
using UnityEngine;

public class SierraEffect : MonoBehaviour {

	Jugador jugador;
	bool cd;
	bool cdSound;
	public DynamicJson dJson;
	Animator anim;
	void Start () {
		jugador = GameObject.FindGameObjectWithTag("Jugador1").GetComponent<Jugador>();
		anim = gameObject.GetComponent<Animator>();
		SoundManager.PlaySFX(this.gameObject, "SierraLoop", true, 0, float.MaxValue, float.MaxValue);
	}

	void OnTriggerStay2D(Collider2D coll)
	{
		if (coll.gameObject.tag == "Jugador1" )
		{
			if (!cd)
			{
				cd = true;
				Invoke("Cd", 0.08f);
				jugador.gotDamage(5,true);
				jugador.Sangrar();
				dJson.Stop();
			}

			if (!cdSound)
			{
				cdSound = true;
				SoundManager.StopSFXObject(this.gameObject);
				SoundManager.PlaySFX("Sierra", false, 0);
				Invoke("CdSound", 3);
				anim.speed = 2;
			}
		}
	}

	void CdSound()
	{
		anim.speed = 1;
		cdSound = false;
		SoundManager.PlaySFX(this.gameObject, "SierraLoop",true, 0, float.MaxValue, float.MaxValue);
	}

	void Cd()
	{
		cd = false;
	}

}
