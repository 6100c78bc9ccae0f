/*
 * Runs a disco ball power for one player. triggerPower arms it and spends power, and the ball
 * touching the armed player starts it. From there a chain of Invoke delays moves it on: the ball
 * is hidden, a flash plays, and a disco prefab is spawned that Update slides to a fixed point.
 * Five clone balls and then the real ball are fired one after another, the counters reset and the
 * disco is destroyed a second later.
 */
using UnityEngine;

public class DiscoShot : ShootPower {

	/// <summary>
	/// powerEnabled is set by triggerPower and cleared by the starting collision, so each trigger
	/// starts at most one power. loadPower lets Update move the disco, and secondTime makes the
	/// direction flip happen only once.
	/// </summary>
	private bool powerEnabled, loadPower, secondTime;
	private float padingX,countTime;
	private Jugador jugador;
	private Aura aura;
	private CharPowerAnim charcAnim;
	private Animator animFon,animBola,animBaile;
	private int orientacion = 1;
	private AI_Noob ai;
	private Vector2 dest,dirFuerza;
	private float fixY = 0.2f;
	private Transform animBalon;
	/// <summary>
	/// cantidadBalones is the number of clones fired before the real ball; CreateBalls steps
	/// ballCount through them.
	/// </summary>
	private int cantidadBalones;
	private int ballCount;
	private GameObject disco,target,objEnemy;
	private bool toggle;
	void Awake(){
		// iv is the power cost and aura level; iy is the disco's speed in units per second in
		// Update.
		iv = 3;
		iy = 5;
		// countTime is the delay before the next CreateBalls call. It grows on each call and
		// FinishPower resets it to 0.2.
		countTime = 0.2f;
		cantidadBalones = 5;
		aura = gameObject.transform.FindChild("Aura").gameObject.GetComponent<Aura> ();
		jugador = GetComponent<Jugador> ();
		getMarcadorTiempo ();
		ball = getBall ();
		charcAnim = GameObject.FindGameObjectWithTag ("CharPowerAnim").GetComponent<CharPowerAnim> ();
		animBalon = ball.transform.FindChild ("balonPoder_1");

		// The sign of force sets the shot direction: positive x for Jugador1, negative x for the
		// other player.
		if(tag == "Jugador1"){
			target = getTarget(3);
			force = 900f;
		}else{
			target = getTarget(2);
			force = -900f;
		}
		animBaile = gameObject.GetComponent<Animator> ();
		
	}
	
    public override void triggerPower(){
		powerEnabled = true;
		// When esHuevoPascua is set, the power costs nothing and the flag is used up instead.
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
		// dest is the same point (0, 1.28) whoever triggers the power.
		dest = new Vector2 (0,1.28f);
	}

	private void SetBallAnimation(){
		animBalon.GetComponent<SpriteRenderer>().sprite = null;
		animBalon.GetComponent<AnimBalon>().stopAnimacion();
		animBalon.gameObject.SetActive (false);
	}

	private void PrepararPoder(){
		// When tiempoPartido is -1, force and orientacion flip once; secondTime keeps later powers
		// from flipping them back.
		time = marcadorTiempo.tiempoPartido;
		if(tag == "Jugador1"){
			objEnemy = getTarget(1);
		}else{
			objEnemy = getTarget(0);
		}

		// ai is only looked up for Jugador1, so only the other player's AI_Noob can try a block in
		// TestAiBlock.
		if(objEnemy && tag == "Jugador1"){
			ai = objEnemy.GetComponent<AI_Noob>();
		}

		// The ball is stopped, made weightless and hidden until EjecutarPoder puts it back at the
		// origin.
		ball.GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
		ball.GetComponent<Rigidbody2D> ().gravityScale = 0f;
		ball.SetActive (false);
		ball.GetComponent<BalonCollisiones>().setPowerDoing(true, 0.2f);
		aura.gameObject.SetActive (false);

		if(time == -1 && !secondTime){
			padingX = -padingX;
			secondTime = true;
			force = -force;
			orientacion = -orientacion;
		}				

		GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
		GetComponent<Rigidbody2D> ().gravityScale = 0f;
		// The ball is a trigger during the power; CreateBalls turns its collisions back on when it
		// fires it.
		ball.GetComponent<Collider2D> ().isTrigger = true;

		Destello ();
	}

	public void Destello(){
		
		GameObject destel = (GameObject)Instantiate( Resources.Load("Powers/Destello") );
		destel.transform.position = new Vector2(transform.position.x, transform.position.y  + fixY);
		Destroy (destel, 0.4f);
		GetComponent<Rigidbody2D> ().isKinematic = true;
		// The disco appears 0.3 s after the flash, through Music, which calls BolaDisco.
		Invoke ("Music", 0.3f);
		SoundManager.PlaySFX("PrepPower", false, 0f);

	}

	private void Music(){
		
		BolaDisco ();
		SoundManager.PlaySFX("funky", false, 0f);
	}

	void Update(){
		if(loadPower && disco){
			disco.transform.position = Vector3.MoveTowards (disco.transform.position, dest, iy * Time.deltaTime);
			// The child animators are fetched here because EjecutarPoder uses animFon and
			// animBola, and it is only called from this branch.
			animFon = disco.transform.GetChild (0).GetComponent<Animator> ();
			animBola = disco.transform.GetChild (1).GetComponent<Animator> ();
			// With iy 5 the disco moves 5 units per second and stops within 0.5 units of dest.
			// loadPower is cleared first, so EjecutarPoder runs only once.
			if (Vector2.Distance (disco.transform.position, dest) < 0.5f) {
				loadPower = false;
				EjecutarPoder ();
			}
		}
	}

	void ApplyForce(GameObject balon){
		// Random.Range with int arguments gives 100 to 449, so each ball gets a different downward
		// push next to the fixed horizontal force.
		balon.GetComponent<Rigidbody2D> ().AddForce (new Vector2 (force, -Random.Range (100, 450)));
		balon.GetComponent<BalonCollisiones>().isPower = true;
	}

	private void EjecutarPoder(){
		animFon.SetTrigger ("disco");
		animBola.SetTrigger ("disco");
		animBaile.Play ("baile");

		ball.transform.position = new Vector2 (0f, 0f);
		ball.SetActive (true);

		CreateBalls ();

	}

	private void CreateBalls(){

		// Trace: calls with ballCount 0 to 4 each spawn a clone, 5 fires the real ball, and the
		// increment to 6 ends the power. The gaps between calls are 0.2, 0.215, 0.23, 0.245 and
		// 0.26 s.
		if (ballCount == cantidadBalones) {
			ball.SetActive (true);
			ball.GetComponent<Rigidbody2D> ().gravityScale = 1;
			ball.GetComponent<Collider2D> ().isTrigger = false;
			print (" ballCount  " + ballCount);
			print (" cantidadBalones  " + cantidadBalones);
			ApplyForce (ball);

		} else if (ballCount < cantidadBalones) {
			// Clones spawn at x 0 with y between -0.08 and 1.12 and are destroyed after 1.3 s.
			GameObject clon = Instantiate(ball, new Vector2(0, -0.18f + Random.Range(0.1f, 1.3f)), Quaternion.identity) as GameObject;
			clon.name = "cloneBall";
			clon.GetComponent<Collider2D> ().isTrigger = false;
			clon.GetComponent<Rigidbody2D> ().gravityScale = 1;
			Destroy  (clon,1.3f);
			ApplyForce(clon);
		}

		ballCount ++;
		if(ballCount > cantidadBalones){
			CancelInvoke("CreateBalls");
			FinishPower();
		}else{
			Invoke ("CreateBalls", countTime);
			countTime += 0.015f;
		}

	}

	void FinishPower(){
		jugador.hasPower = false;
		jugador.doingPower = false;
		ballCount = 0;
		countTime = 0.2f;
		// The disco stays one more second after the last ball.
		Invoke ("DestruirDisco", 1);
	}

	private void DestruirDisco(){
		Destroy (disco);
	}

	void BolaDisco() {

		disco = (GameObject)Instantiate( Resources.Load("Powers/Disco") );

		loadPower = true;
		// The player falls again as soon as the disco appears, while the ball stays hidden.
		GetComponent<Rigidbody2D>().isKinematic = false;
		GetComponent<Rigidbody2D>().gravityScale = 1f;
	}

	private void TestAiBlock(){
		// Block chances by aiLevel: level 5 gives 1 in 4 and levels 6 and 7 give 1 in 3. Levels 8
		// to 10 use toggle, so a miss is always followed by a block. Levels under 5 or above 10
		// never block.
		if (ai && ai.aiLevel > 4) {
			if (ai.aiLevel == 5 && Random.Range (0, 4) == 1) {
				
				ai.CounterPower2 ();

			} else if (ai.aiLevel > 5 && ai.aiLevel < 8 && Random.Range (0, 3) == 1) {

				ai.CounterPower2 ();

			} else if (ai.aiLevel >= 8 && ai.aiLevel <= 10) {

				if (Random.Range (0, 2) == 1 && !toggle) {

					ai.CounterPower3 (11);
				} else if (!toggle) {

					toggle = true;

				} else {
					ai.CounterPower3 (11);
					toggle = false;
				}
			}
		}
	}

	void OnCollisionEnter2D(Collision2D coll){

		// Starts only when the armed player touches the ball while validGol is false. powerEnabled
		// is cleared so the same trigger cannot start twice.
		if (coll.gameObject == ball && powerEnabled && !marcadorTiempo.validGol) {		
			jugador.doingPower = true;
			SetBallAnimation ();
			PrepararPoder ();
			powerEnabled = false;
			charcAnim.AnimacionPoder(gameObject.tag, marcadorTiempo.tiempoPartido);
			TestAiBlock ();
		}

	}


}
