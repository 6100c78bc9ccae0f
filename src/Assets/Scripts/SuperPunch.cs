/*
 * Runs a punch power. triggerPower arms it, spends power and picks the enemy, and the ball
 * touching the armed player starts it. The player is halted and then given gravity back at once.
 * After a flash, a fist is spawned at a far edge and eased in Update toward a point offset from
 * target. On a hit, SuperPunchEffect calls stopPunch, which stops the movement and plays the
 * vanish animation until the fist is destroyed.
 */
using UnityEngine;

public class SuperPunch : ShootPower {
	
	private Transform animBalon;
	private bool powerEnabled, loadPower, secondTime,golpeo;
	private float padingX;
	/// <summary>
	/// enemigo is public because SuperPunchEffect reads it to knock the enemy out.
	/// </summary>
	public Jugador jugador,enemigo;
	private Aura aura, auraEnemigo;
	private CharPowerAnim charcAnim;
	private Animator animPower,animPuno;
	private GameObject sPunch,target, targetEnemy;
	private Vector2 dest;
	private Vector2 startPosition;
	private AI_Noob ai;
	private float startTime;
	/// <summary>
	/// existPunch drives the fist's movement in Update; golpeo, set by stopPunch, switches it to
	/// the vanish animation.
	/// </summary>
	public bool existPunch;
	private float fixY = 0.2f;
	private float scale = 1f;
	private float velocity = 0.3f;
	void Awake(){
		iv = 3;
		aura = gameObject.transform.FindChild("Aura").gameObject.GetComponent<Aura> ();
		jugador = GetComponent<Jugador> ();
		getMarcadorTiempo ();
		ball = getBall ();
		charcAnim = GameObject.FindGameObjectWithTag ("CharPowerAnim").GetComponent<CharPowerAnim> ();

		animBalon = ball.transform.FindChild ("balonPoder_1");
		// scale mirrors the spawn side and padingX the offset past target: 1 and 3.2 for Jugador1,
		// -1 and -3.2 for the other player.
		if (tag == "Jugador1") {
			scale = 1f;
			padingX = 3.2f;
		} else {
			scale = -1f;
			padingX = -3.2f;
		}

	}
	
    public override void triggerPower(){
		powerEnabled = true;
		if (! jugador.esHuevoPascua) {
            jugador.barra.reducirPoder(iv);
		} else
			jugador.esHuevoPascua = false;
		
		aura.gameObject.SetActive (true);
		aura.runAnimacion (iv);

		SoundManager.PlaySFX("auraStart", false, 0f);
		SoundManager.PlaySFX(aura.gameObject, "auraloop", true);

		if (jugador.noqueado) {
			jugador.Desnoqueado ();
		}

		if (tag == "Jugador1") {
			targetEnemy = getTarget (1);
		} else {
			targetEnemy = getTarget (0);
		}

		enemigo = targetEnemy.GetComponent<Jugador> ();
	}

	public void PrepararPoder(){
		time = marcadorTiempo.tiempoPartido;
		// ai is null when the enemy has no AI_Noob; OnCollisionEnter2D checks for that before
		// using it.
		ai = targetEnemy.GetComponent<AI_Noob>();
		if (tag == "Jugador1") {
			target = getTarget (3);
		}else{
			target = getTarget (2);
		}
		// When tiempoPartido is -1, scale and padingX flip once; secondTime keeps later punches
		// from flipping them back.
		if(time == -1 && !secondTime){
			scale = -scale;
			padingX = -padingX;
			secondTime = true;
		}
		dest = new Vector2 (target.transform.position.x, transform.position.y + ix);
		GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
		GetComponent<Rigidbody2D> ().gravityScale = 0f;
	}

	private void setAnimationBall(string levelAnimation){
		if (animBalon.gameObject.activeInHierarchy) {
			
			animBalon.GetComponent<SpriteRenderer>().sprite = null;
			animBalon.GetComponent<AnimBalon>().stopAnimacion();
			animBalon.gameObject.SetActive (false);
		}
	}

	public void EjecutarPoder(){
		// EjecutarPoder runs right after PrepararPoder, so the freeze ends at once and the fist
		// follows through Destello.
		jugador.doingPower = false;
		GetComponent<Rigidbody2D> ().gravityScale = 1f;

		aura.gameObject.SetActive (false);
		loadPower = false;

		jugador.hasPower = false;

		SoundManager.StopSFXObject (aura.gameObject);

		Destello ();
	}

	public void Destello(){

		GameObject destel = (GameObject)Instantiate (Resources.Load ("Powers/Destello"));
		destel.transform.position = new Vector2 (transform.position.x, transform.position.y + fixY);
		Destroy (destel, 0.4f);
		SoundManager.PlaySFX("PrepPower", false, 0f);
		// The fist appears 0.45 s after the flash.
		Invoke ("superPunch", 0.45f);
		
	}

	private void superPunch(){
		sPunch = (GameObject)Instantiate (Resources.Load ("Powers/Puno"));
		if (transform.localScale.x >= 1) {
			sPunch.transform.localScale = new Vector3 (1f, 1f, 1f);
		} else {
			sPunch.transform.localScale = new Vector3 (-1f, 1f, 1f);
		}
		if (tag == "Jugador1") {
			// SuperPunchEffect checks this name to decide which player the fist may hit.
			sPunch.name = "puno1";
		} else {
			sPunch.name = "puno2";
		}
		// The fist starts at x -11 for scale 1 or x 11 for scale -1, keeping its own y.
		sPunch.transform.position = new Vector2 (-11f* scale, sPunch.transform.position.y);
		startPosition = sPunch.transform.position;
		sPunch.GetComponent<SuperPunchEffect> ().sPunch = this;

		animPuno = sPunch.GetComponent<Animator>();
		animPuno.Play ("AnimSuperPunch");

		startTime = Time.time;
		existPunch = true;
		golpeo = false;

		// Without a hit, the fist is destroyed after 2.5 s.
		Destroy (sPunch, 2.5f);
	}

	public void stopPunch(){
		existPunch = false;
		golpeo = true;
		// A hit schedules a second Destroy 1 s out; the fist goes when the first pending delay
		// ends.
		Destroy (sPunch, 1f);
	}

	void Update(){
		if(existPunch && sPunch){
			// Lerp runs from the current position with t = elapsed time × 0.3, clamped at 1. At 1
			// s each frame covers 30% of the remaining gap, so the fist eases in.
			sPunch.transform.position = Vector3.Lerp(sPunch.transform.position, new Vector2(target.transform.position.x + padingX, sPunch.transform.position.y), (Time.time - startTime) * velocity);
		}
		if (sPunch && golpeo) {
			// Played every frame while golpeo holds and the fist still exists.
			animPuno.Play ("animDesvan");
		}

	}

	void OnCollisionEnter2D(Collision2D coll){

		if (coll.gameObject == ball && powerEnabled && !marcadorTiempo.validGol) {		
			jugador.doingPower = true;
			PrepararPoder ();
			EjecutarPoder ();
			loadPower = true;			
			powerEnabled = false;
			if (ai)
				StartCoroutine(ai.MoveTime(ai.PlayerDireccion, 2f));
			charcAnim.AnimacionPoder(gameObject.tag, marcadorTiempo.tiempoPartido);
			setAnimationBall(iv.ToString());
		}

	}


}
