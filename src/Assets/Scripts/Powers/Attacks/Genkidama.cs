/*
 * Runs a charged shot that starts on the next ball contact after triggerPower arms it, then
 * proceeds through a chain of Invoke delays. PrepararPoder freezes the ball and the player.
 * Destello flashes, and 0.4 s later PosBall places the ball beside the player. Then ActPower
 * spawns the Genkidama prefab, and one second later DescAnim fires it through EjecutarPoder.
 * Between PosBall and DescAnim, loadPower lets Update lift the ball toward dest and keep the
 * prefab on it. The fields carry state from one delayed call to the next.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;
using System.Xml.Serialization;

public class Genkidama : ShootPower {

	/// <summary>
	/// Child "balonPoder_1" of the ball; resetBall hides it before the charge starts.
	/// </summary>
	Transform animBalon;
	bool powerEnabled = false;



	bool loadPower = false;
	bool secondTime = false;
	bool fase1 = false;
	/// <summary>
	/// Horizontal offset from the player at which PosBall places the ball; Awake sets its sign from
	/// the tag, and PrepararPoder may flip it once.
	/// </summary>
	float padingX;
	Jugador jugador;
	Aura aura;
	CharPowerAnim charcAnim;
	/// <summary>
	/// Point ix units above the ball, computed in PrepararPoder, that Update moves the ball toward
	/// while loadPower is set.
	/// </summary>
	Vector2 dest;
    Vector2 dirFuerza;
    GameObject target;
	GameObject genki;
    GameObject enemy;
    AI_Noob ai;
    bool toggle = false; 

	private void Awake(){
		iv = 3;
		force = 1500;
        iy = 4;
        padingX = 0.5f;
        ix = 2.5f;
        aura = gameObject.transform.FindChild ("Aura").gameObject.GetComponent<Aura> ();
        if (!jugador){
			jugador = GetComponent<Jugador> (); 
		}
        getMarcadorTiempo ();
        ball = getBall();
		charcAnim = GameObject.FindGameObjectWithTag ("CharPowerAnim").GetComponent<CharPowerAnim> ();
		animBalon = ball.transform.FindChild ("balonPoder_1");
        enemy = getTarget(1);
        if (tag == "Jugador1"){
			padingX = 0.5f;
		}else{
			padingX = -0.5f;
		}
	}


	/// <summary>
	/// Arms the power for the next ball contact. The cost iv is taken from the bar unless
	/// esHuevoPascua is set, in which case that flag is consumed instead.
	/// </summary>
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
       ai = getTarget(1).GetComponent<AI_Noob>();
        if (tag == "Jugador1"){
			target = getTarget (1);
		}else{
			target = getTarget (0);
		}
        if (enemy)
        {
            if (tag == "Jugador1")
            {
                ai = enemy.GetComponent<AI_Noob>();
            }
        }
        ball.GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
		ball.GetComponent<Rigidbody2D> ().gravityScale = 0;
		// The side offset is mirrored only the first time tiempoPartido is -1; secondTime keeps
		// later charges from flipping it back.
		if (time==-1 && !secondTime){
			padingX=-padingX;
			secondTime = true;
		}
		dest = new Vector2 (ball.transform.position.x, ball.transform.position.y+ix);
		GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		GetComponent<Rigidbody2D> ().gravityScale = 0;
		ball.GetComponent<Collider2D> ().isTrigger = true;
		// ResetPlayer runs 0.2 s later and undoes the isKinematic that Destello sets in the same
		// collision, giving the player gravity back while the ball is still held.
		Invoke ("ResetPlayer", 0.2f);
    }


	private void ResetPlayer(){
		jugador.doingPower = false;
		GetComponent<Rigidbody2D>().gravityScale = 1;
		GetComponent<Rigidbody2D>().isKinematic = false;

	}


	private void ApplyForce(){
		// Aims from the ball to a point 0.1 to 0.5 below the target and scales by 200. For
		// example, ball (0,2), target (5,0) and offset 0.3 give dir (5,-2.3) and a force of
		// (1000,-460).
		Vector2 dir = new Vector2 (target.transform.position.x, target.transform.position.y-UnityEngine.Random.Range(0.1f,0.5f)) - new Vector2 (ball.transform.position.x, ball.transform.position.y);
        dirFuerza = dir * 200;
        // The force is applied at a world point near the target, shifted by 0.1 times time in x,
        // rather than at the ball's centre, so it also adds torque.
        ball.GetComponent<Rigidbody2D> ().AddForceAtPosition (dirFuerza, new Vector2(target.transform.position.x+0.1f*time, target.transform.position.y));
		jugador.hasPower = false;
        SoundManager.PlaySFX("poderAguila");
    }

	/// <summary>
	/// Ends the charge: fires the ball, gives it back its solid collider and gravity, and passes
	/// the power level iv to BalonCollisiones.
	/// </summary>
	public void EjecutarPoder(){
        SoundManager.StopSFXObject(aura.gameObject);
		ApplyForce ();
		ball.GetComponent<Collider2D> ().isTrigger = false;
		ball.GetComponent<Rigidbody2D> ().gravityScale = 1;
		ball.GetComponent<BalonCollisiones> ().setPowerDoing (true,iv);
		aura.gameObject.SetActive (false);
		loadPower = false;
	}


	public void Destello (){
		GameObject destello = (GameObject)Instantiate (Resources.Load ("Powers/Destello"));
		destello.transform.position = new Vector2 (transform.position.x, transform.position.y + 0.2f);
		DestroyObject (destello, 0.4f);
		GetComponent<Rigidbody2D> ().isKinematic = true;
        SoundManager.PlaySFX("PrepPower");
        Invoke ("PosBall", .4f);
	}

	private void Update () {
		if (loadPower) {
			// While charging, the player sinks toward y = -0.5 at iy/4 units per second (1 with iy
			// = 4), and the ball rises toward dest at iy (4) units per second.
			transform.position = Vector2.MoveTowards (transform.position,new Vector2(transform.position.x,-0.5f),(iy/4)*Time.deltaTime);
			ball.transform.position = Vector3.MoveTowards(ball.transform.position,dest, iy*Time.deltaTime);
			if (genki) {
				genki.transform.position = ball.transform.position;
			}
		} 
		if (fase1){
		}
	}
    
    private void resetBall() {
        if (animBalon.gameObject.activeInHierarchy) {
            animBalon.GetComponent<SpriteRenderer>().sprite = null;
            animBalon.GetComponent<AnimBalon>().stopAnimacion();
            animBalon.gameObject.SetActive(false);
        }
    }
	private void PosBall(){
        
       
        ball.GetComponent<Rigidbody2D> ().velocity = Vector2.zero;        
        // Keeps the ball's height and puts it padingX beside the player before the lift starts.
        ball.transform.position = new Vector2 (transform.position.x+padingX,ball.transform.position.y);
		loadPower = true;
		Invoke ("ActPower", .1f);
	}

	private void CreateGenki(){
		// Created 0.5 s after the collision (the 0.4 s Destello delay plus 0.1 s); DescAnim fires
		// it 1 s later.
		genki = (GameObject)Instantiate (Resources.Load ("Powers/Genkidama"));
		genki.name = "Genkidama";
		genki.transform.position = ball.transform.position;
		ball.transform.position = genki.transform.position;
		Invoke ("DescAnim",1.0f);
	}

	private void DescAnim(){
		loadPower = false;
		EjecutarPoder ();
	}
		
	private void ActPower(){
		CreateGenki ();

	}

	private void TestAiBlock(){
		if (ai){
			if (ai.aiLevel > 4){
				if (ai.aiLevel == 5 && UnityEngine.Random.Range (0, 4) == 1) {
					ai.CounterPower2 ();
				} else if (ai.aiLevel > 5 && ai.aiLevel < 8 && UnityEngine.Random.Range (0, 3) == 1) {
					ai.CounterPower2 ();
				} else if (ai.aiLevel >= 8 && ai.aiLevel <= 10) {
					if (UnityEngine.Random.Range (0, 2) == 1 && !toggle) {
						ai.CounterPower3 (0);
					} else if (!toggle) {
						toggle = true;
					} else {
						ai.CounterPower3 (0);
						toggle = false;
					}
				} else {
					ai.CounterPower2 ();
				}
			}
		}
	}
	private void OnCollisionEnter2D(Collision2D coll) {
		// Starts only on contact with the ball while armed and while marcadorTiempo.validGol is
		// false; clearing powerEnabled makes one trigger yield one shot.
		if (coll.gameObject == ball && powerEnabled && !marcadorTiempo.validGol) {
			jugador.doingPower = true;
			resetBall ();
			PrepararPoder ();
			powerEnabled = false;
			charcAnim.AnimacionPoder (this.gameObject.tag,marcadorTiempo.tiempoPartido);
			Destello ();
		}
	}
		
}
