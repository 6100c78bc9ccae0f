/*
 * Runs a screen-flash combo power. triggerPower arms it, and the ball's next contact with this
 * player hides the ball and starts Destello. After 0.4 s, orochiDestello covers the screen with an
 * opaque overlay, locks both players with doingPower, and moves the player toward y -0.5. 0.4 s
 * later, Hits starts a 15-hit chain on the opponent every 0.08 s. The last call knocks the
 * opponent out, and FinishPower restores both players and the ball.
 */
using UnityEngine;

public class OrochiPower : ShootPower {

	private Transform animBalon;
	private bool powerEnabled, loadPower, secondTime, mover, colision;
	/// <summary>
	/// timeHits is the delay between combo hits. hits counts down from 15, and FinishPower resets
	/// it.
	/// </summary>
	private float padingX, timeHits = 0.08f, fixY = 0.2f;
	private int hits = 15;
	private Jugador jugador, enemigo;
	private Aura aura;
	private CharPowerAnim charcAnim;
	private Animator animPower, animGolpes;
	private GameObject destello, target, pantallaNegra;
	private SpriteRenderer sDestello ,sPantalla;
	private AI_Noob ai;
	
	// Use this for initialization
	void Awake () {
		iv = 3;
		padingX = 1f;
		iy = 5f;
		ix = 1f;
		aura = gameObject.transform.FindChild("Aura").gameObject.GetComponent<Aura>();
		jugador = GetComponent<Jugador>();
		getMarcadorTiempo();
		ball = getBall();
		charcAnim = GameObject.FindGameObjectWithTag("CharPowerAnim").GetComponent<CharPowerAnim>();
	}
	
	public void PrepararPoder(){
		time = marcadorTiempo.tiempoPartido;
		// The AI is read from target index 1 whatever this player's tag is.
		ai = getTarget(1).GetComponent<AI_Noob>();
		ball.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		ball.GetComponent<Rigidbody2D>().gravityScale = 0f;
		ball.SetActive(false);
		// The ball is parked at x = 5·padingX, which is ±5 before the mirroring below, and stays
		// hidden until FinishPower.
		ball.transform.position = new Vector2(5 * padingX, 2.5f);
		// secondTime is never cleared here, so padingX is mirrored at most once per component.
		// Since triggerPower resets padingX each time, later uses keep the unmirrored sign.
		if(time == -1 && !secondTime){
			padingX = -padingX;
			secondTime = true;
		}
		GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		GetComponent<Rigidbody2D>().gravityScale = 0f;
		ball.GetComponent<Collider2D>().isTrigger = true;
	}
	
	/// <summary>
	/// Charges the full iv (3) unless esHuevoPascua is set, in which case the flag is consumed
	/// instead.
	/// </summary>
	public override void triggerPower(){
		if(tag == "Jugador1"){
			padingX = 1f;
			force = 1500;
			target = getTarget(1);
			enemigo = target.GetComponent<Jugador>();
		}else{
			padingX = -1f;
			force = -1500;
			target = getTarget(0);
			enemigo = target.GetComponent<Jugador>();
		}
		
		animPower = GetComponent<Animator>();
		animGolpes = enemigo.GetComponent<Animator>();
		animBalon = ball.transform.FindChild("balonPoder_1");
		
		powerEnabled = true;

		if(jugador.esHuevoPascua == false){
				jugador.barra.reducirPoder(iv);
		}else{
				jugador.esHuevoPascua = false;
		}
		aura.gameObject.SetActive(true);
		aura.runAnimacion(iv);
		SoundManager.PlaySFX("auraStart");
		SoundManager.PlaySFX(aura.gameObject, "auraloop", true);

		if(jugador.noqueado)jugador.Desnoqueado();
	}

	/// <summary>
	/// While mover is set, the player keeps its x and moves toward y -0.5 at iy (5) units per
	/// second.
	/// </summary>
	void Update(){
		if(mover){
			transform.position = Vector2.MoveTowards(transform.position, new Vector2(transform.position.x, -0.5f), iy * Time.deltaTime);
		}
	}

	void SetBallAnimation(){
		animBalon.GetComponent<SpriteRenderer>().sprite = null;
		animBalon.GetComponent<AnimBalon>().stopAnimacion();
		animBalon.gameObject.SetActive(false);
	}
	
	public void Destello(){
		GameObject destello = (GameObject)Instantiate(Resources.Load("Powers/Destello"));
		destello.transform.position = new Vector2(transform.position.x , transform.position.y + fixY);
		DestroyObject(destello, 0.4f);
		GetComponent<Rigidbody2D>().isKinematic = true;
		SoundManager.PlaySFX("PrepPower");
		Invoke("orochiDestello", 0.4f);
	}
	
	void orochiDestello(){

		pantallaNegra = (GameObject)Instantiate(Resources.Load("Powers/pantallaNegra"));
		sPantalla = pantallaNegra.GetComponent<SpriteRenderer>();
		// The overlay is made opaque white and drawn at sorting order 2.
		sPantalla.color = new Color(1, 1, 1, 1f);
		sPantalla.sortingOrder = 2;
		SoundManager.PlaySFX("Oroc");
		Invoke("Hits", 0.4f);
		jugador.doingPower = true;
		enemigo.doingPower = true;
		animPower.Play("poderOrochi");
		mover = true;
		GameObject destello = (GameObject)Instantiate(Resources.Load("Powers/OroDestello"));
		// OroDestello takes the player's x but keeps the prefab's own y, and lasts 1.833 s.
		destello.transform.position = new Vector2(transform.position.x, destello.transform.position.y);
		DestroyObject(destello, 1.833f);
	}
	
	/// <summary>
	/// Reschedules itself every 0.08 s. The calls with hits 15 down to 1 spawn a tinted flash
	/// around the opponent and play Golpeado, about 1.2 s in all. The sixteenth call ends the
	/// power, knocks the opponent out and stops the movement.
	/// </summary>
	void Hits(){
		
		if(hits <= 0){
			FinishPower();
			CancelInvoke("Hits");
			enemigo.noquear(0);
			mover = false;
			return;
		}
		
		GameObject destello = (GameObject)Instantiate(Resources.Load("Powers/destelloGolpe"));
		sDestello = destello.GetComponent<SpriteRenderer>();
		sDestello.color = new Color(0.9372549f, 0.92156863f, 0.9764706f, 1);
		destello.transform.position = new Vector2(enemigo.transform.position.x + Random.Range(-0.8f, 0.6f), enemigo.transform.position.y + Random.Range(-1, 2) + fixY);
		destello.transform.eulerAngles = new Vector3(0, 0, Random.Range(0, 360));
		animGolpes.Play("Golpeado");
		DestroyObject(destello, 0.3f);
		Invoke("Hits", timeHits);
		hits --;
	}
	
	/// <summary>
	/// Returns both animators to Idle, resets hits, clears the flags and removes the overlay. It
	/// restores the player's physics and drops the ball at x 0 at a random height from 0.5 to 2.5.
	/// </summary>
	void FinishPower(){
		hits = 15;
		jugador.doingPower = false;
		enemigo.doingPower = false;
		jugador.hasPower = false;
		animPower.Play("Idle");
		animGolpes.Play("Idle");
		Destroy(pantallaNegra);
		GetComponent<Rigidbody2D>().isKinematic = false;
		GetComponent<Rigidbody2D>().gravityScale = 1f;
		ball.transform.position = new Vector3( 0f, Random.Range(0.5f, 2.5f), 0);
		ball.SetActive(true);
		ball.GetComponent<Collider2D>().isTrigger = false;
		ball.GetComponent<Rigidbody2D>().gravityScale = 1f;
	}
	
	void OnCollisionEnter2D(Collision2D coll){
		// Starts only on a ball contact while armed and with no valid goal. Clearing powerEnabled
		// makes one trigger yield one sequence.
		if(coll.gameObject == ball && powerEnabled && !marcadorTiempo.validGol){
			jugador.doingPower = true;
			PrepararPoder();
			Destello();
			SetBallAnimation();
			aura.gameObject.SetActive(false);
			SoundManager.StopSFXObject(aura.gameObject);
			loadPower = true;
			powerEnabled = false;
			charcAnim.AnimacionPoder(gameObject.tag, marcadorTiempo.tiempoPartido);
		}
	}

}
