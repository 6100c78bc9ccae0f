/*
 * Runs a ranged power for one player. triggerPower arms it and spends power-bar charge. The ball's
 * next contact with this player freezes and hides the ball, then starts a timed chain: Destello
 * calls preHaduken after 0.4 s, and preHaduken calls haduken after 0.6 s. haduken spawns the
 * projectile as the player's child and schedules lanzarBalon at 1 s and ResetPlayers at 1.4 s. The
 * direction values padingX, fixPos and force are set from the tag on each trigger, and
 * PrepararPoder mirrors them once when the match timer reads -1.
 */
using UnityEngine;
using UnityEngine.UI;

public class Haduken : ShootPower {

	private Transform animBalon;
	/// <summary>
	/// powerEnabled is set by triggerPower and cleared on the first qualifying ball contact, so one
	/// trigger starts the sequence only once. secondTime limits the -1 mirroring to once per
	/// trigger.
	/// </summary>
	private bool powerEnabled, loadPower, secondTime, mover;
	private float fixY = 0.2f;
	/// <summary>
	/// fixPos is the horizontal offset from the player at which lanzarBalon places the ball, and
	/// its sign follows the shot direction.
	/// </summary>
	private float fixPos = 1f;
	/// <summary>
	/// padingX is the horizontal offset of the spawned projectile: +0.2 for Jugador1 and -0.2
	/// otherwise.
	/// </summary>
	private float padingX;
	private Jugador jugador, enemigo;
	private Aura aura;
	private CharPowerAnim charcAnim;
	private Animator animPower;
	private GameObject destello, target, pantallaNegra, objEnemy;
	private AI_Noob ai;
	/// <summary>
	/// toggle carries state from one TestAiBlock call to the next for AI levels 8 to 10.
	/// </summary>
	private bool toggle;
	
	// Use this for initialization
	void Awake () {
		// Caches the aura, the player, the shared ball and the CharPowerAnim once. The player
		// needs a child named Aura.
		iv = 3;
		iy = 5f;
		ix = 1f;
		aura = gameObject.transform.FindChild("Aura").gameObject.GetComponent<Aura>();
		jugador = GetComponent<Jugador>();
		getMarcadorTiempo();
		ball = getBall();
		charcAnim = GameObject.FindGameObjectWithTag("CharPowerAnim").GetComponent<CharPowerAnim>();
	}
	
	/// <summary>
	/// Runs on the ball contact. It records the match time and reads the AI only when this player
	/// is Jugador1, so ai is the opponent's AI_Noob. It then hides the ball as a kinematic,
	/// gravity-free trigger until lanzarBalon restores it.
	/// </summary>
	public void PrepararPoder(){
		time = marcadorTiempo.tiempoPartido;
		if(tag == "Jugador1"){
			objEnemy = getTarget(1);
		}else{
			objEnemy = getTarget(0);
		}

		if(objEnemy && tag == "Jugador1"){
			ai = objEnemy.GetComponent<AI_Noob>();
		}

		ball.SetActive(false);
		ball.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		ball.GetComponent<Rigidbody2D>().gravityScale = 0f;
		ball.GetComponent<Rigidbody2D>().isKinematic = true;
		// When the timer reads -1, all three direction values flip sign. For example, Jugador1's
		// force 1000 becomes -1000 and fixPos 1 becomes -1. secondTime blocks a second flip until
		// triggerPower resets it.
		if(time == -1 && !secondTime){
			padingX = -padingX;
			fixPos = -fixPos;
			force = -force;
			secondTime = true;
		}
		// The player hangs in place with no velocity or gravity, and FinishPower restores gravity
		// 1.
		GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		GetComponent<Rigidbody2D>().gravityScale = 0f;
		ball.GetComponent<Collider2D>().isTrigger = true;
	}

	/// <summary>
	/// Arms the power by setting the tag-based direction, target and enemigo, then charges the bar.
	/// The charge is iv (3), or 1 when this is Jugador2 and PlayerPrefs idComputer is 110. If
	/// esHuevoPascua is set, nothing is charged and the flag is consumed instead.
	/// </summary>
	public override void triggerPower(){
		if(tag == "Jugador1"){
			padingX = 0.2f;
			force = 1000;
			fixPos = 1f;
			target = getTarget(1);
			enemigo = target.GetComponent<Jugador>();
		}else{
			padingX = -0.2f;
			force = -1000;
			fixPos = -1;
			target = getTarget(0);
			enemigo = target.GetComponent<Jugador>();
		}

		animPower = GetComponent<Animator>();
		animBalon = ball.transform.FindChild("balonPoder_1");
		
		powerEnabled = true;
		secondTime = false;

		if(jugador.esHuevoPascua == false){
			if(jugador.tag =="Jugador2" && PlayerPrefs.GetInt("idComputer") == 110){
				jugador.barra.reducirPoder(1);
			}else{
				jugador.barra.reducirPoder(iv);
			}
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
	/// Hides the ball's balonPoder_1 child and stops its animation while the ball is parked.
	/// </summary>
	void SetBallAnimation(){
		animBalon.GetComponent<SpriteRenderer>().sprite = null;
		animBalon.GetComponent<AnimBalon>().stopAnimacion();
		animBalon.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// First step of the chain: spawns a 0.4 s flash at the player, makes the player kinematic, and
	/// calls preHaduken as the flash ends.
	/// </summary>
	public void Destello(){
		GameObject destello = (GameObject)Instantiate(Resources.Load("Powers/Destello"));
		destello.transform.position = new Vector2(transform.position.x , transform.position.y + fixY);
		DestroyObject(destello, 0.4f);
		GetComponent<Rigidbody2D>().isKinematic = true;
		Invoke("preHaduken", 0.4f);
		SoundManager.PlaySFX("PrepPower");
	}
	
	void preHaduken(){
		jugador.doingPower = true;
		animPower.Play("Hadouken");
		Invoke("haduken", 0.6f);
	}
	
	/// <summary>
	/// Places the projectile padingX beside the player. It is destroyed after 1.3 s, between the
	/// launch at 1 s and the reset at 1.4 s.
	/// </summary>
	void haduken(){
		mover = false;
		GameObject haduken = (GameObject)Instantiate(Resources.Load("Powers/Fight/Haduken/haduken"));
		haduken.transform.parent = transform;
		haduken.transform.position = new Vector2(transform.position.x + padingX, transform.localPosition.y + fixY);
		haduken.transform.localScale = new Vector2(1f, 1f);
		DestroyObject(haduken, 1.3f);
		Invoke("lanzarBalon", 1);
		Invoke("ResetPlayers", 1.4f);
	}

	/// <summary>
	/// Places the ball fixPos ahead and restores its physics. It marks the ball as a power shot on
	/// BalonCollisiones and pushes it sideways with force (±1000 before any mirroring). FinishPower
	/// then frees the player.
	/// </summary>
	void lanzarBalon(){
		ball.transform.position = new Vector2(transform.position.x + fixPos, transform.position.y + fixY);
		ball.SetActive(true);
		ball.GetComponent<Rigidbody2D>().isKinematic = false;
		GetComponent<Rigidbody2D>().gravityScale = 1f;
		ball.GetComponent<Collider2D>().isTrigger = false;
		ball.GetComponent<Rigidbody2D>().gravityScale = 1f;
		ball.GetComponent<BalonCollisiones>().setPowerDoing(true, 1f);
		ball.GetComponent<Rigidbody2D>().AddForce(new Vector2(force,0));
		print("Fuerza " + force);
		enemigo.doingPower = false;
		ball.GetComponent<BalonCollisiones>().isPower = true;
		FinishPower();
	}
	
	/// <summary>
	/// Runs 0.4 s after the launch to return the player to Idle and clear both players' doingPower
	/// flags.
	/// </summary>
	void ResetPlayers(){
		animPower.Play("Idle");
		enemigo.doingPower = false;
		jugador.doingPower = false;
	}
	
	void FinishPower(){
		
		jugador.hasPower = false;
		GetComponent<Rigidbody2D>().isKinematic = false;
		GetComponent<Rigidbody2D>().gravityScale = 1f;
	}

	/// <summary>
	/// Lets the AI opponent try a counter. Level 5 has a 1-in-4 chance (Random.Range(0,4) yields 0
	/// to 3), and levels 6 and 7 a 1-in-3 chance. Levels 8 to 10 counter on a 1-in-2 roll or on the
	/// call after a miss, so at those levels they never miss twice in a row. Other levels and a
	/// null ai do nothing.
	/// </summary>
	void TestAiBlock(){
		if(ai && ai.aiLevel > 4){
			if(ai.aiLevel == 5 && Random.Range(0,4) == 1){
				ai.CounterPower2();
			}else if(ai.aiLevel > 5 && ai.aiLevel < 8 && Random.Range(0,3) == 1){
				ai.CounterPower2();
			}else if(ai.aiLevel >= 8 && ai.aiLevel <= 10){
				if(Random.Range(0, 2) == 1 && !toggle){
					ai.CounterPower3(7);
				}else if(!toggle){
					toggle = true;
				}else{
					ai.CounterPower3(7);
					toggle = false;
				}
			}else{
				return;
			}
		}
	}

	/// <summary>
	/// Only a ball contact while armed and while validGol is false starts the power. PrepararPoder
	/// runs before TestAiBlock so that ai is already looked up.
	/// </summary>
	void OnCollisionEnter2D(Collision2D coll){
		if(coll.gameObject == ball && powerEnabled && !marcadorTiempo.validGol){
			jugador.doingPower = true;
			PrepararPoder();
			Destello();
			SetBallAnimation();
			mover = true;
			TestAiBlock ();
			aura.gameObject.SetActive(false);
			SoundManager.StopSFXObject(aura.gameObject);
			loadPower = true;
			powerEnabled = false;
			charcAnim.AnimacionPoder(gameObject.tag, marcadorTiempo.tiempoPartido);
		}
	}
}
