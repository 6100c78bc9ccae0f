/*
 * Runs a snake power that drains the opposing player. triggerPower arms it, spends power and
 * caches the enemy, and the ball touching the armed player starts it. Update pulls the ball to a
 * point beside and above the player. After a flash, a snake is attached to the enemy, which is
 * held and hit six times by Dracula before Invoke timers free it and remove the snake.
 */
using UnityEngine;

public class SnakeShoot : ShootPower {

	private Transform animBalon;
	private bool powerEnabled, loadPower, secondTime;
	private float padingX;
	private Jugador jugador,enemigo;
	private Aura aura;
	private CharPowerAnim charcAnim;
	private Vector2 dest;
	private Animator animPower;
	private float fixY = 0.2f;
	private GameObject snake,targetEnemy;
	/// <summary>
	/// hits is the number of Dracula calls left; SnakeEffect counts it down and FinishPower
	/// restores it to 6.
	/// </summary>
	private int hits = 6;
	void Awake(){

		iv = 2;
		force = 1000f;
		// iy is the ball's speed in units per second while loadPower holds; padingX and ix offset
		// dest from the player.
		iy = 15f;
		padingX = 1f;
		ix = 1f;

		aura = gameObject.transform.FindChild("Aura").gameObject.GetComponent<Aura> ();
		jugador = GetComponent<Jugador> ();
		getMarcadorTiempo ();
		ball = getBall ();

		charcAnim = GameObject.FindGameObjectWithTag ("CharPowerAnim").GetComponent<CharPowerAnim> ();

		animPower = GetComponent<Animator> ();
		// Jugador1 aims toward positive x, the other player toward negative x.
		if (tag == "Jugador1") {
			padingX = 1f;
			force = 1000f;
		} else {
			padingX = -1f;
			force = -1000f;
		}
		animBalon = ball.transform.FindChild ("balonPoder_1");

	}
	
    public override void triggerPower(){

		powerEnabled = true;
		if (!jugador.esHuevoPascua) {
            // The cost passed here is 3, and the aura level is also 3 rather than iv.
            jugador.barra.reducirPoder(3);
		} else
			jugador.esHuevoPascua = false;

		aura.gameObject.SetActive (true);
		aura.runAnimacion (3);

		SoundManager.PlaySFX("auraStart", false, 0f);
		SoundManager.PlaySFX(aura.gameObject, "auraloop", true);

		if (jugador.noqueado) {
			jugador.Desnoqueado ();
		}

		// The enemy is picked here, so Snake and EjecutarPoder depend on triggerPower having run
		// first.
		if (tag == "Jugador1") {
			targetEnemy = getTarget (1);
		} else {
			targetEnemy = getTarget (0);
		}

		enemigo = targetEnemy.GetComponent<Jugador> ();
	}

	public void PrepararPoder(){
		time = marcadorTiempo.tiempoPartido;
		ball.GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
		ball.GetComponent<Rigidbody2D> ().gravityScale = 0f;

		// When tiempoPartido is -1, the offset and force flip once; secondTime keeps later uses
		// from flipping them back.
		if(time == -1 && !secondTime){
			padingX = -padingX;
			force = -force;
			secondTime = true;
		}				
					
		// Example: Jugador1 at (2, -1) with padingX 1 and ix 1 gives dest (3, 0).
		dest = new Vector2 (transform.position.x + padingX, transform.position.y + ix);
		GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
		GetComponent<Rigidbody2D> ().gravityScale = 0f;
		ball.GetComponent<Collider2D> ().isTrigger = true;
		Destello ();
	}

	public void Destello(){
		
		GameObject destel = (GameObject)Instantiate( Resources.Load("Powers/Destello") );
		destel.transform.position = new Vector2(transform.position.x, transform.position.y + fixY);
		Destroy (destel, 0.4f);
		GetComponent<Rigidbody2D> ().isKinematic = true; 
		SoundManager.PlaySFX("PrepPower", false, 0f);

		Invoke ("Snake", 0.4f);
	}

	public void Snake(){
		snake = (GameObject)Instantiate( Resources.Load("Powers/Snake") );
		snake.transform.position = new Vector2(targetEnemy.transform.position.x, targetEnemy.transform.position.y + 0.5f);
		// Parenting keeps the snake on the enemy as it moves.
		snake.transform.parent = targetEnemy.transform;



		// The x scale depends on the enemy's facing and the snake's current sign. With a positive
		// starting scale, an enemy facing +x gets -1 and any other enemy gets 1.
		if (targetEnemy.transform.localScale.x > 0) {
			if(snake.transform.localScale.x > 0){
				snake.transform.localScale = new Vector2 (-1f, 1f);
			}else
				snake.transform.localScale = new Vector2 (1f, 1f);
		} else {
			if(snake.transform.localScale.x > 0){
				snake.transform.localScale = new Vector2 (1f, 1f);
			}else
				snake.transform.localScale = new Vector2 (-1f, 1f);
		}
		
		EjecutarPoder ();
	}
	
	private void setAnimationBall(string levelAnimation){
		if (animBalon.gameObject.activeInHierarchy) {
			
			animBalon.GetComponent<SpriteRenderer>().sprite = null;
			animBalon.GetComponent<AnimBalon>().stopAnimacion();
			animBalon.gameObject.SetActive (false);
		}
	}

	public void EjecutarPoder(){
		enemigo.doingPower = true;
		enemigo.animator.SetTrigger ("snake");

		// The caster is released and the ball gets collisions and gravity back, while the enemy
		// stays held by doingPower.
		jugador.doingPower = false;
		GetComponent<Rigidbody2D> ().gravityScale = 1f;
		GetComponent<Rigidbody2D> ().isKinematic = false;
		ball.GetComponent<Collider2D> ().isTrigger = false;
		ball.GetComponent<Rigidbody2D> ().gravityScale = 1f;
		aura.gameObject.SetActive (false);
		loadPower = false;

		jugador.hasPower = false;

		SoundManager.StopSFXObject (aura.gameObject);
		// Timeline from here: the drain starts at 0.4 s and the sound plays at 0.6 s. The snake is
		// removed and the enemy freed at 2.4 s.
		Invoke("FinishPower", 2.4f);
		Invoke ("SnakeEffect", 0.4f);
		Invoke ("sonido", 0.6f);
	}

	private void sonido() {
		SoundManager.PlaySFX("apachurrar", false, 0f);
	}

	private void SnakeEffect(){
		// With hits at 6, Dracula runs at 0.4, 0.65 … 1.65 s, six times in all; the seventh call
		// finds 0 and stops.
		if (hits <= 0) {
			CancelInvoke("SnakeEffect");
			return;
		}
		enemigo.Dracula (20f);

		Invoke ("SnakeEffect", 0.25f);
		hits --;
	}

	void FinishPower(){
		Destroy (snake);
		enemigo.doingPower = false;
		hits = 6;
	}

	void Update(){
		if(loadPower){
			ball.transform.position = Vector3.MoveTowards(ball.transform.position, dest, iy * Time.deltaTime);
		}
	}

	void OnCollisionEnter2D(Collision2D coll){

		if (coll.gameObject == ball && powerEnabled && !marcadorTiempo.validGol) {			
			jugador.doingPower = true;
			PrepararPoder ();
			// loadPower is set after PrepararPoder has computed dest, so Update pulls the ball
			// toward that point until EjecutarPoder clears it.
			loadPower = true;			
			powerEnabled = false;
			charcAnim.AnimacionPoder(gameObject.tag, marcadorTiempo.tiempoPartido);
			setAnimationBall(iv.ToString());
		}

	}


}
