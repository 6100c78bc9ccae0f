/*
 * A car power. triggerPower spends the bar (or the esHuevoPascua flag), starts the aura, clears a
 * knockout and picks the enemy via getTarget. The next ball contact, if it isn't a valid goal,
 * zeroes the player's velocity, ends the aura, shows a flash, and starts the enemy's AI_Noob
 * MoveTime if present. 0.45 s after the flash, a car spawns at one edge and slides across in
 * Update. The car's CarEffect calls stopCar when it hits, which gives the enemy the impulse
 * material for 5 s until RestoreEnemy puts back matMono, the locked angle and zero rotation.
 */
using UnityEngine;

public class SuperCar : ShootPower {

	Transform animBalon;
	bool powerEnabled = false;
	bool loadPower = false;
	bool secondTime = false;
	bool golpeo = false;

	float padingX;
	float fixY = 0.2f;
	float scale = 1;

	float velocity = 0.05f;

	public Jugador jugador;

	public Jugador enemigo;

	Aura aura;
	Aura auraEnemigo;
	CharPowerAnim charcAnim;
	GameObject sCar;
	GameObject target;

	GameObject targetEnemy;

	Vector2 dest;
	Vector2 startPosition;

	AI_Noob ai;

	float startTime;

	public bool existCar;

	void Awake(){
		iv = 3;
		aura = transform.FindChild("Aura").gameObject.GetComponent<Aura>();
		jugador = GetComponent<Jugador>();
		getMarcadorTiempo();
		ball = getBall();
		charcAnim = GameObject.FindGameObjectWithTag("CharPowerAnim").GetComponent<CharPowerAnim>();
		animBalon = ball.transform.FindChild("balonPoder_1");
		// Jugador1 uses scale 1 and starts the car on the left; the other side mirrors both
		// values.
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
		if(!jugador.esHuevoPascua){
			jugador.barra.reducirPoder(iv);
		}else{
			jugador.esHuevoPascua = false;
		}
		aura.gameObject.SetActive (true);
		aura.runAnimacion(iv);

		SoundManager.PlaySFX ("auraStart");
		SoundManager.PlaySFX (aura.gameObject, "auraloop", true);

		if(jugador.noqueado){
			jugador.Desnoqueado();
		}

		if (tag == "Jugador1") {
			// enemigo must be set here, because stopCar and RestoreEnemy use it and targetEnemy.
			targetEnemy = getTarget(1);
		} else {
			targetEnemy = getTarget(0);
		}
		enemigo = targetEnemy.GetComponent<Jugador>();


	}
	
	public void PrepararPoder(){
		time = marcadorTiempo.tiempoPartido;
		// ai stays null when the enemy has no AI_Noob, and OnCollisionEnter2D checks for that.
		ai = targetEnemy.GetComponent<AI_Noob>();
		if (tag == "Jugador1") {
			target = getTarget (3);
		} else {
			target = getTarget (2);
		}

		// The side flips only once, the first time the match clock reads -1, so the car then runs
		// the other way.
		if(time == -1 && !secondTime){
			scale = -scale;
			padingX = -padingX;
			secondTime = true;
		}
		dest = new Vector2 (target.transform.position.x, transform.position.y + ix);

		GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
		GetComponent<Rigidbody2D> ().gravityScale = 0f;

	}

	void setAnimationBall(string levelAnimation){
		if (animBalon.gameObject.activeInHierarchy) {
			animBalon.GetComponent<SpriteRenderer> ().sprite = null;
			animBalon.GetComponent<AnimBalon>().stopAnimacion();
			animBalon.gameObject.SetActive(false);
		}
	}

	public void EjecutarPoder(){
		jugador.doingPower = false;
		GetComponent<Rigidbody2D> ().gravityScale = 1f;
		aura.gameObject.SetActive (false);
		loadPower = false;
		jugador.hasPower = false;
		SoundManager.StopSFXObject (aura.gameObject);
		Destello ();
	}

	public void Destello(){
		GameObject destello = (GameObject)Instantiate(Resources.Load("Powers/Destello"));
		destello.transform.position = new Vector2(transform.position.x, transform.position.y + fixY);
		Destroy(destello, 0.4f);
		SoundManager.PlaySFX ("PrepPower");
		// The car appears 0.45 s after the flash.
		Invoke ("superPunch", 0.45f);
	}

	void superPunch(){
		sCar = (GameObject)Instantiate(Resources.Load("Powers/Carro"));

		// The car faces the same way as the player, judged by an x scale of at least 1.
		if(transform.localScale.x >= 1){
			sCar.transform.localScale = new Vector3(1, 1, 1);
		}else{
			sCar.transform.localScale = new Vector3(-1, 1, 1);
		}
		if(tag == "Jugador1"){
			sCar.name = "car1";
		}else{
			sCar.name = "car2";
		}
		// Starts at x -11·scale. Jugador1 goes from -11 toward 13 and the other side from 11
		// toward -13.
		sCar.transform.position = new Vector2(-11 * scale, sCar.transform.position.y);
		startPosition = sCar.transform.position;
		sCar.GetComponent<CarEffect>().sCar = this;
		startTime = Time.time;
		existCar = true;
		golpeo = false;
		// This 2.5 s removal and the 2 s one in stopCar are both pending; whichever falls due
		// first removes the car.
		Destroy(sCar, 2.5f);
	}
	
	public void stopCar(){
		golpeo = true;
		Destroy(sCar, 2f);
		enemigo.doingPower = true;
		// The impulse material goes on both the enemy's child 3 circle collider and its box
		// collider. RestoreEnemy swaps it back 5 s later.
		targetEnemy.transform.GetChild (3).GetComponent<CircleCollider2D> ().sharedMaterial = enemigo.matImpulso;
		targetEnemy.GetComponent<BoxCollider2D> ().sharedMaterial = enemigo.matImpulso;

		Invoke ("RestoreEnemy", 5f);
	}

	void RestoreEnemy(){
		// existCar stays true until here, but Update also checks sCar, which reads false once the
		// car is destroyed.
		existCar = false;
		enemigo.doingPower = false;
		targetEnemy.transform.GetChild (3).GetComponent<CircleCollider2D> ().sharedMaterial = enemigo.matMono;
		targetEnemy.GetComponent<BoxCollider2D> ().sharedMaterial = enemigo.matMono;
		targetEnemy.GetComponent<Rigidbody2D> ().fixedAngle = true;
		// Undoes the spin that CarEffect allowed by unlocking the angle.
		targetEnemy.transform.rotation = Quaternion.identity;
	}

	void Update(){
		
		if(existCar && sCar){
			// Lerps from the current position with t = 0.05 per second since spawn. For example, t
			// is 0.1 after 2 s, so each frame moves a growing share of the remaining distance.
			sCar.transform.position = Vector3.Lerp(sCar.transform.position, new Vector2(13 * scale, sCar.transform.position.y), ((Time.time - startTime) * velocity));
		}
	}

	void OnCollisionEnter2D (Collision2D coll)
	{
		if(coll.gameObject == ball && powerEnabled && !marcadorTiempo.validGol){
			jugador.doingPower = true;
			PrepararPoder ();
			EjecutarPoder();
			loadPower = true;
			powerEnabled = false;

			// Only enemies with an AI_Noob get the 2-unit MoveTime in their current
			// PlayerDireccion.
			if (ai)
				StartCoroutine (ai.MoveTime(ai.PlayerDireccion, 2));
			charcAnim.AnimacionPoder (gameObject.tag, marcadorTiempo.tiempoPartido);
			setAnimationBall(iv.ToString());
		}
	}
}
