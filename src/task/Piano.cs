/*
 * Piano power for one player. triggerPower pays the cost and arms the power. The next touch of the
 * ball, while no goal is being validated, runs PrepararPoder and EjecutarPoder, and Destello then
 * schedules CaePiano to drop a piano prefab above the opponent. The spawned PianoEffect calls back
 * PianoEffect when it lands on the opponent, who is knocked out and shrunk for 4 seconds, or
 * PlataformEffect when it hits the platform first. The tag decides the side: Jugador1 aims at
 * target 1 and the other side at target 0.
 */
using UnityEngine;

public class Piano : ShootPower
{
	Transform animBalon;
	float fixY=0.2f;
	bool powerEnabled;
	bool loadPower;
	public  bool existCar;
	bool secondTime;
	bool golpeo;
	float padingX;
	public Jugador jugador;
	public Jugador enemigo;
	Aura aura;
	Aura auraEnemigo;
	CharPowerAnim charcAnim;
	GameObject fallSound;
	GameObject crashSound;
	GameObject sPiano;
	GameObject target;
	GameObject targetEnemy;
	Vector2 dest;
	Vector2 startPosition;

	AI_Noob ai;


	//variables para efecto Scale
	float startTime;
	float scale=1;
	float velocity = 0.05f;
	PianoEffect pianoEffect;

	void Awake(){
		iv = 3;
		aura = gameObject.transform.FindChild("Aura").gameObject.GetComponent<Aura>();
		jugador = GetComponent<Jugador>();
		getMarcadorTiempo ();
		ball  = getBall ();
		charcAnim=GameObject.FindGameObjectWithTag ("CharPowerAnim").GetComponent<CharPowerAnim> ();
		animBalon = ball.transform.FindChild ("balonPoder_1");
		// Jugador1 gets scale +1 and a +3.2 offset, and the other side gets the mirrored values.
		if(tag=="Jugador1")
		{
			scale = 1;
			padingX = 3.2f;
		}
		else
		{
			scale = -1;
			padingX = -3.2f;
		}
	}
				
	public override void triggerPower(){

		powerEnabled = true;

		// An Easter egg power costs nothing once: the flag is cleared instead of the bar being
		// reduced.
		if (!jugador.esHuevoPascua) {
			jugador.barra.reducirPoder (iv);
		} else {
			jugador.esHuevoPascua = false;
		}

		aura.gameObject.SetActive (true);
		aura.runAnimacion (iv);
		SoundManager.PlaySFX ("auraStart", false, 0f, float.MaxValue, float.MaxValue, default(Vector3), null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
		SoundManager.PlaySFX (aura.gameObject, "auraloop", true, 1f, float.MaxValue, float.MaxValue, null, SoundDuckingSetting.DoNotDuck, 0f, 1f);

		if (jugador.noqueado) {
			jugador.Desnoqueado ();
		}

		if (tag == "Jugador1") {
			targetEnemy = getTarget (1);
		}
		else {
			targetEnemy=getTarget(0);
		}

		enemigo = targetEnemy.GetComponent<Jugador> ();

	}

	public void PrepararPoder(){

		time=marcadorTiempo.tiempoPartido;

		ai=targetEnemy.GetComponent<AI_Noob>();

		if (tag == "Jugador1")
			target = getTarget (3);
		else
			target = getTarget (2);
		
		// When the match clock reads -1, the side values are mirrored, and secondTime makes this
		// happen only once per instance.
		if(time==-1 && !secondTime)
		{
			scale = -scale;
			padingX = -padingX;
			secondTime=true;

		}

		dest = new Vector2(target.transform.position.x ,transform.position.y + ix);
	
		// Velocity and gravity are zeroed here, but EjecutarPoder, called right after this from
		// OnCollisionEnter2D, sets gravity back to 1.
		GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
		GetComponent<Rigidbody2D> ().gravityScale = 0;

	}

	void setAnimationBall(string levelAnimation)
	{
		// The argument is not read. The ball's power animation child is simply hidden if it is
		// showing.
		if(animBalon.gameObject.activeInHierarchy) {

			animBalon.GetComponent<SpriteRenderer>().sprite = null;
			animBalon.GetComponent<AnimBalon>().stopAnimacion();
			animBalon.gameObject.SetActive(false);
		}
	}
		
	public void EjecutarPoder(){

		jugador.doingPower = false;
		GetComponent<Rigidbody2D> ().gravityScale= 1;
		aura.gameObject.SetActive (false);
		loadPower = false;
		jugador.hasPower = false;
		SoundManager.StopSFXObject (aura.gameObject);
		Destello ();

	}

	public void Destello()
	{

		GameObject destello=(GameObject)Instantiate(Resources.Load("Powers/Destello"));
		destello.transform.position = (Vector2)transform.position ;
		Destroy (destello, 0.4f);
		destello.transform.position= new Vector2 (destello.transform.position.x, destello.transform.position.y +fixY);

		SoundManager.PlaySFX ("PrepPower", false, 0f, float.MaxValue, float.MaxValue, default(Vector3), null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
		SoundManager.PlaySFX (this.gameObject, "falling", false, 0f, 4f, float.MaxValue, null, SoundDuckingSetting.DoNotDuck, 0f, 1f);

		// The piano spawns 0.45 s later, just after the 0.4 s flash is gone.
		Invoke ("CaePiano", 0.45f);



	}

	void CaePiano()
	{
		sPiano = (GameObject)Instantiate (Resources.Load ("Powers/Piano"));
		// The piano keeps the prefab's own height and takes only the opponent's x.
		sPiano.transform.position = new Vector2(targetEnemy.transform.position.x, sPiano.transform.position.y);
		sPiano.GetComponent<PianoEffect> ().piano = this;
		// PianoEffect reads this name to decide which player's knockout area it may hit.
		if (tag == "Jugador1") {
			sPiano.name = "piano1";
		} else {
			sPiano.name = "piano2";
		}

		Destroy (sPiano, 2.5f);

	}

	public void PlataformEffect()
	{
		SoundManager.StopSFXObject (gameObject);
		SoundManager.PlaySFX (sPiano, "pianoCrash", false, 0f, float.MaxValue, float.MaxValue, null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
	}

	public void PianoEffect()
	{
		enemigo.noquear (0);
		// Halving, for example (1,1) to (0.5,0.5), keeps the sign of each axis, so facing is
		// preserved. RestorePlayer doubles it back after 4 s.
		targetEnemy.transform.localScale=new Vector2(targetEnemy.transform.localScale.x/2, targetEnemy.transform.localScale.y/2);

		Invoke ("RestorePlayer", 4);

		SoundManager.StopSFXObject (gameObject);
		SoundManager.PlaySFX (sPiano, "pianoCrash", false, 0f, float.MaxValue, float.MaxValue, null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
		Destroy (fallSound);
	}

	void RestorePlayer()
	{
		SoundManager.StopSFXObject (sPiano);
		targetEnemy.transform.localScale=new Vector2(targetEnemy.transform.localScale.x*2, targetEnemy.transform.localScale.y*2);

	}

	void Update(){


	}
						

	void OnCollisionEnter2D(Collision2D coll) {

		if (coll.gameObject == ball && powerEnabled && !marcadorTiempo.validGol) {
			jugador.doingPower = true;
			PrepararPoder ();
			EjecutarPoder();
			loadPower = true;
			powerEnabled = false;
			// Only when the opponent has an AI_Noob does it get a 0.3 s MoveTime coroutine.
			if (ai)
				StartCoroutine (ai.MoveTime (ai.PlayerDireccion, .3f));
			charcAnim.AnimacionPoder (gameObject.tag, marcadorTiempo.tiempoPartido);
			setAnimationBall(""+iv);
		}

	}
}
