/*
 * Runs a spinning horizontal ball shot. triggerPower pays the cost, shows the aura and picks the
 * opposing target. The next ball contact while armed calls PrepararPoder, which freezes the ball
 * and the player, spins the ball and sets dest beside and above the player; Destello then
 * schedules EjecutarPoder 0.4 s later. Meanwhile loadPower lets Update carry the ball to dest.
 * EjecutarPoder launches the ball with a flat force, restores physics and may ask the opponent's
 * AI_Noob to counter.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;
using System.Xml.Serialization;

public class HeadShoot : ShootPower {

	Transform animBalon;
	bool powerEnabled = false;

	bool loadPower = false;
	bool secondTime = false;
	float padingX;
	float fixY = 0.2f;
	Jugador jugador;
	Aura aura;
	CharPowerAnim charcAnim;
	Vector2 dest;
	Animator animPower;
    AI_Noob ai;
    GameObject target;
    bool toggle = false; 


	private void Awake(){
		iv = 2;
		
		force = 1500;
		// Speed in units per second at which Update moves the ball to dest.
		iy = 15;
		padingX = 1;
		ix = 1;
		aura = gameObject.transform.FindChild ("Aura").gameObject.GetComponent<Aura> ();
        jugador = GetComponent<Jugador> ();
		getMarcadorTiempo ();
		ball = getBall ();
        charcAnim = GameObject.FindGameObjectWithTag ("CharPowerAnim").GetComponent<CharPowerAnim> ();
		animPower = GetComponent<Animator> ();

        // The tag picks the side: Jugador1 shoots toward +x, and the other player shoots toward
        // -x.
        if (tag == "Jugador1") {
			padingX = 1;
			force = 1500;
		} else {
			padingX = -1;
			force = -1500;
		}

		animBalon = ball.transform.FindChild ("balonPoder_1");
	}


	public override void triggerPower()
	{
		powerEnabled = true;
		if (!jugador.esHuevoPascua){
			jugador.barra.reducirPoder(iv); 
		}else{
			jugador.esHuevoPascua = false;
		}

		aura.gameObject.SetActive (true);
		aura.runAnimacion (iv);

        SoundManager.PlaySFX("auraStart");
        SoundManager.PlaySFX(aura.gameObject, "auraloop", true, 1.0f);
        if (jugador.noqueado){
			jugador.Desnoqueado ();
		}

        // The target is the other player, chosen by index from the tag; PrepararPoder looks up its
        // AI_Noob, if it has one.
        if (tag == "Jugador1")
        {
            target = getTarget(1);
        }
        else
        {
            target = getTarget(0);
        }
    }

	public void PrepararPoder(){
		time = marcadorTiempo.tiempoPartido;
		ball.GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
		ball.GetComponent<Rigidbody2D> ().gravityScale = 0;
		animPower.Play("Poder2");
		// Both the offset and the force are mirrored the first time tiempoPartido is -1;
		// secondTime stops a second flip.
		if (time==-1 && !secondTime){
			padingX=-padingX;
			force=-force;
			secondTime = true;
		}
		// The torque uses the same signed force, so the spin direction follows the shot direction.
		ball.GetComponent<Rigidbody2D> ().AddTorque (force);
        // With padingX 1 and ix 1, the ball is held one unit in front of and one unit above the
        // player.
        dest = new Vector2(transform.position.x+padingX, transform.position.y+ix);
        GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
		GetComponent<Rigidbody2D> ().gravityScale = 0;
		ball.GetComponent<Collider2D> ().isTrigger = true;
        if (target)
        {
            ai = target.GetComponent<AI_Noob>();
        }
        Destello ();
    }

	public void Destello (){
		GameObject destello = (GameObject)Instantiate (Resources.Load ("Powers/Destello"));
		destello.transform.position = new Vector2 (transform.position.x, transform.position.y + fixY);
		DestroyObject (destello, 0.4f);
        SoundManager.PlaySFX("PrepPower");
        Invoke ("EjecutarPoder", .4f);
	}

	private void setAnimationBall(string levelAnimation){
		if (animBalon.gameObject.activeInHierarchy) {
            animBalon.GetComponent<SpriteRenderer>().sprite = null;
            animBalon.GetComponent<AnimBalon>().stopAnimacion();
            animBalon.gameObject.SetActive(false);
        }
	}


	public void EjecutarPoder(){
		
		animBalon.gameObject.SetActive (true);
	    // Copying the player's scale mirrors the ball effect to match the player's facing.
	    animBalon.localScale = transform.localScale;
        // The effect is chosen by name from the power level, here "2".
        animBalon.GetComponent<AnimBalon>().playAnimacionName(iv.ToString());
        // A purely horizontal push of plus or minus 1500, taken from the signed force.
        ball.GetComponent<Rigidbody2D> ().AddForce (new Vector2 (force, 0));
		jugador.doingPower = false;
		GetComponent<Rigidbody2D>().gravityScale = 1;
		ball.GetComponent<Collider2D> ().isTrigger = false;
		ball.GetComponent<Rigidbody2D> ().gravityScale = 1;
		ball.GetComponent<BalonCollisiones> ().setPowerDoing (true,iv);
		ball.GetComponent<BalonCollisiones> ().isPower = true;
		aura.gameObject.SetActive (false);
		loadPower = false;
		jugador.hasPower = false;
        SoundManager.StopSFXObject(aura.gameObject);
        SoundManager.PlaySFX("poderHielo");
        if (ai)
        {
            // Levels up to 4 never counter. At levels 5 to 7 a failed roll falls through to the
            // last else, so CounterPower2 is called every time, as it is above level 10. At levels
            // 8 to 10 a failed roll only sets toggle, and the next shot with toggle set always
            // counters, so at most one shot in a row goes uncountered.
            if (ai.aiLevel > 4)
            {
                if (ai.aiLevel == 5 && UnityEngine.Random.Range(0, 4) == 1)
                {
                    ai.CounterPower2();
                }
                else if (ai.aiLevel > 5 && ai.aiLevel < 8 && UnityEngine.Random.Range(0, 3) == 1)
                {
                    ai.CounterPower2();
                }
                else if (ai.aiLevel >= 8 && ai.aiLevel <= 10)
                {
                    if (UnityEngine.Random.Range(0, 2) == 1 && !toggle)
                    {
                        ai.CounterPower2();
                    }
                    else if (!toggle)
                    {
                        toggle = true;
                    }
                    else
                    {
                        ai.CounterPower2();
                        toggle = false;
                    }
                }
                else
                {
                    ai.CounterPower2();
                }
            }
        }

    }

	private void Update () {
		if (loadPower) {
			ball.transform.position = Vector3.MoveTowards(ball.transform.position,dest, iy*Time.deltaTime);
		} 
	}

	private void OnCollisionEnter2D(Collision2D coll) {
		if (coll.gameObject == ball && powerEnabled && !marcadorTiempo.validGol) {
			jugador.doingPower = true;
			PrepararPoder ();
			// Set after PrepararPoder so that Update moves the ball each frame until EjecutarPoder
			// clears it.
			loadPower = true;
			powerEnabled = false;
			charcAnim.AnimacionPoder (this.gameObject.tag,marcadorTiempo.tiempoPartido);
			// Hides any effect still showing on the ball; EjecutarPoder turns it back on for this
			// shot.
			setAnimationBall (iv.ToString ());
		}
	}
}
