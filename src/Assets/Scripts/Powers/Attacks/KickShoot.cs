/*
 * Runs a kick shot: triggerPower spends iv and shows the aura, and the next ball contact while
 * armed freezes the ball and the player and spins the ball. Update then pulls the ball to dest,
 * just below and in front of the player. Destello fires EjecutarPoder after 0.4 s, which pushes
 * the ball with the signed force plus a random vertical part and restores physics.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;
using System.Xml.Serialization;

public class KickShoot : ShootPower {

	Transform animBalon;
    /// <summary>
    /// Public, so code outside this class can read or set whether the kick is armed.
    /// </summary>
    public bool powerEnabled = false;

	bool loadPower = false;
	bool secondTime = false;
	float padingX;
	float fixY=0.2f;
	Jugador jugador;
	Aura aura;
    CharPowerAnim charcAnim;
	Vector2 dest;
	Animator animPower;
	private void Awake(){
		iv = 1;
		iy = 15;
		// Small drop below the player's position, used when computing dest.
		ix = 0.1f;
		aura = gameObject.transform.FindChild ("Aura").gameObject.GetComponent<Aura> ();
		jugador = GetComponent<Jugador> ();
		getMarcadorTiempo ();
		ball = getBall ();
		charcAnim = GameObject.FindGameObjectWithTag ("CharPowerAnim").GetComponent<CharPowerAnim> ();
		animPower = GetComponent<Animator> ();
		// The tag sets the side: Jugador1 kicks toward +x with a 0.8 offset, and the other player
		// kicks toward -x.
		if (tag == "Jugador1") {
			padingX = 0.8f;
			force = 1500;
		} else {
			padingX = -0.8f;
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

	}

	public void PrepararPoder(){
		time = marcadorTiempo.tiempoPartido;
		ball.GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
		ball.GetComponent<Rigidbody2D> ().gravityScale = 0;
		animPower.Play("Poder1");
		// Offset and force are mirrored once, the first time tiempoPartido is -1; secondTime
		// prevents repeat flips.
		if (time==-1 && !secondTime){
			padingX=-padingX;
			force=-force;
			secondTime = true;
			print ("Force " + force);
		}
		ball.GetComponent<Rigidbody2D> ().AddTorque (force);
		// For example, a player at (2,1) with padingX 0.8 gives dest (2.8, 0.9).
		dest = new Vector2 (transform.position.x + padingX, transform.position.y-ix);
		GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
		GetComponent<Rigidbody2D> ().gravityScale = 0;
		ball.GetComponent<Collider2D> ().isTrigger = true;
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

	private void EjecutarPoder(){
		
		animBalon.gameObject.SetActive (true);
		animBalon.localScale = transform.localScale;
        animBalon.GetComponent<AnimBalon>().playAnimacionName(iv.ToString());
        // The vertical part is random between 0 and force/5, for example between 0 and 300 when
        // force is 1500.
        ball.GetComponent<Rigidbody2D> ().AddForce (new Vector2 (force, UnityEngine.Random.Range(0f, force/5)));
		jugador.doingPower = false;
		GetComponent<Rigidbody2D>().gravityScale = 1;
		ball.GetComponent<Rigidbody2D> ().gravityScale = 1;
		ball.GetComponent<BalonCollisiones> ().setPowerDoing (true, iv);
		ball.GetComponent<BalonCollisiones> ().isPower = true;
		aura.gameObject.SetActive (false);
        SoundManager.StopSFXObject(aura.gameObject);
        loadPower = false;
		jugador.hasPower = false;
        SoundManager.PlaySFX("Fuego");
        // The ball has been a trigger since PrepararPoder, so it passed through the player while
        // held; it becomes solid again only after the push.
        ball.GetComponent<Collider2D> ().isTrigger = false;

    }

	private void actBallBody(){
		ball.GetComponent<Collider2D> ().isTrigger = false;
	}

		

	private void Update () {
		if (loadPower) {
			// Runs each frame between the contact and EjecutarPoder, moving the ball at iy (15)
			// units per second.
			ball.transform.position = Vector3.MoveTowards(ball.transform.position,dest, iy*Time.deltaTime);
		} 
	}
		
	void OnCollisionEnter2D(Collision2D coll) {
		if (coll.gameObject == ball && powerEnabled && !marcadorTiempo.validGol) {
			jugador.doingPower = true;
			PrepararPoder ();
			loadPower = true;
			powerEnabled = false;
			charcAnim.AnimacionPoder (this.gameObject.tag,marcadorTiempo.tiempoPartido);
			setAnimationBall (iv.ToString());
		}
	}
}
