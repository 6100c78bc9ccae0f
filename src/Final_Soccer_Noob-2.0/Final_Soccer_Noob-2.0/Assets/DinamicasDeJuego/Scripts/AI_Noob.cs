/*
 * Drives a computer-controlled player each physics step by reading the ball's position and
 * velocity and issuing moves, jumps, kicks, punches, dashes and power triggers through the Jugador
 * component on the same object. Start takes the level from Jugador.level and PlayerPrefs, then
 * derives the reaction ranges from it. FixedUpdate acts only once start and ai are true. Timed
 * retreats set by MoveTime take priority over chasing the ball, and the stay flag idles the player
 * until Unstock clears it. Checks of the form Random.Range(aiLevel, n) == aiLevel succeed with
 * chance 1/(n-aiLevel), so higher levels act more often.
 */
using UnityEngine;
using System.Collections;

public class AI_Noob: MonoBehaviour {
	/// <summary>
	/// Ball direction flags, rewritten by statusBalon at each step.
	/// </summary>
	bool rigth;
	bool lefth;
	bool up;
	bool bot;
	bool no_move;
	public bool defensivo;
	public bool ai;
	Jugador control;
	public GameObject balon;
	GameObject porteriaD;
	GameObject porteriaI;
	float balonWidth;
	public bool move;
	float altura;
	public bool canSaltar;
	Vector3 diferencia;
	Vector3 pateaDistancia;
	/// <summary>
	/// Set by MoveTime; while either is true, FixedUpdate only walks toward a goal and returns
	/// early.
	/// </summary>
	bool auto_left;
	bool auto_rigth;
	bool fix_left;
	bool fix_rigth;
	/// <summary>
	/// While true, FixedUpdate only idles; Unstock clears it after a short delay.
	/// </summary>
	bool stay;
	bool unstock;
	float rangoPorteria;
	float rangoSalta;
	/// <summary>
	/// X threshold for the barrier check in FixedUpdate: it fires once the player is more than 1
	/// unit left of it.
	/// </summary>
	float posPorteria;
	public int PlayerDireccion;
	public int activaPower;
	float ajusteMovX;
	public bool movingAi;
	AudioSource sDash;
	AudioClip clipDash;
	public bool start;
	BarraPower barra;
	Animator amimPlayer2;
	/// <summary>
	/// When false, the barrier check in FixedUpdate may fire; it is set true on firing and cleared
	/// again 2 s later by ResVirtual.
	/// </summary>
	bool barreraVirtual;
	/// <summary>
	/// Jump lockout: 1 for 0.01 s after each salta.
	/// </summary>
	int cd;
	bool canDash = true;
	public int aiLevel = 1;
	public float rangoMove = 1f;
	float rangeLookForBall = 0.2f;

	// Use this for initialization
	void Start () {
		balon = GameObject.FindWithTag("Balon");
		control = GetComponent<Jugador> ();
		amimPlayer2 = control.GetComponent<Animator> ();
		// May be overridden just below by the TutorialFase value.
		aiLevel = control.level;
		balonWidth = 0.8f;
		rangoSalta = 1;
		rangoPorteria = 0.3f;
		porteriaI =GameObject.FindGameObjectWithTag("port1");
		porteriaD =GameObject.FindGameObjectWithTag("port2");
		sDash = GetComponent<AudioSource> ();
		clipDash = Resources.Load <AudioClip>("FinalSoccer/Sonido/dashfx");
		// With no FirstTime key or TutorialFase below 7, the level is 0 and no power is armed, so
		// the power check at the end of FixedUpdate never passes; phase 7 gives level 3; otherwise
		// a random power 1–3 is armed.
		if(!PlayerPrefs.HasKey("FirstTime") || PlayerPrefs.GetInt("TutorialFase") <7){
			aiLevel = 0;
			activaPower = 0;
		}else if(PlayerPrefs.GetInt("TutorialFase") == 7){
			aiLevel = 3;
		}else{
			activaPower =getRandomActivacion();
		}
		// Example: aiLevel 3 gives rangeLookForBall 0.6 and rangoSalta 0.9; aiLevel 0 makes both
		// 0.
		rangeLookForBall = (aiLevel*2f)/10f;
		rangoSalta = aiLevel*0.3f;
		rangoMove = 1f;
		barra = GetComponent<BarraPower> ();
		if (PlayerPrefs.GetInt ("idComputer") == 83) {
			rangoPorteria = 1.5f;
		}

		// Defaults to the left goal's x. Example: ConquistaSiguienteV1 0 gives 5.12-(0+1.8)=3.32,
		// while 4 gives 5.12-4+1.2=2.32, because the parentheses differ between the branches.
		posPorteria = porteriaI.transform.position.x;
		if (PlayerPrefs.GetInt ("ConquistaSiguienteV1") <= 11) {
			if (PlayerPrefs.GetInt ("ConquistaSiguienteV1")-PlayerPrefs.GetInt ("ConquistaActualV1") <= 3) {
				if (PlayerPrefs.GetInt ("ConquistaSiguienteV1") == 0) {
					posPorteria = (0f+ (5.12f- (PlayerPrefs.GetInt ("ConquistaSiguienteV1") + 1.8f)));

				} else {
					posPorteria = (0f+ (5.12f- PlayerPrefs.GetInt ("ConquistaSiguienteV1") + 1.2f));
				}

			}
			print ("El mono sale hasta " + posPorteria);
			barreraVirtual = false;

		} else {
			barreraVirtual = true;
		}

	}
	/// <summary>
	/// The integer overload excludes its maximum, so this returns 1, 2 or 3, matching the cases of
	/// the power switch.
	/// </summary>
	int getRandomActivacion(){
		return Random.Range (1, 4);
	}
	void defenciveRandom(){
		defensivo = !defensivo;
		// Reschedules itself 0 to 9 whole seconds later.
		Invoke ("defenciveRandom", Random.Range (0, 10));
	}
	/// <summary>
	/// PlayerDireccion is 1 when localScale.x is positive, which maps to Mover(1); any other value
	/// maps to Mover(2).
	/// </summary>
	void MoveAtras(int direccion){
		if (direccion == 1) {
			Mover (1);
		} else {
			Mover (2);
		}
		movingAi = true;
	}
	/// <summary>
	/// With rangoMove 1, a horizontal ball speed of 0.5 sets neither direction, so no_move becomes
	/// true.
	/// </summary>
	void statusBalon(){
		if (balon.GetComponent<Rigidbody2D> ().velocity.x > rangoMove) {
			rigth= true;
		} else {
			rigth = false;
		}
		if (balon.GetComponent<Rigidbody2D> ().velocity.x < -rangoMove) {
			lefth= true;
		} else {
			lefth = false;
		}
		if (!(rigth || lefth)) {
			no_move = true;
		} else {
			no_move = false;
		}
	}
	void Unstock(){
		unstock = false;
		stay = false;

	}
	void ResVirtual(){
		barreraVirtual = false;
	}
	void FixedUpdate () {
		if (!start) {
			return;
		}
		if(balon==null){
			stop ();
			return;
		}
		// Without FirstTime, a player facing left (negative scale) flips a coin at every step to
		// decide whether the AI runs.
		if (!PlayerPrefs.HasKey ("FirstTime")) {
			if (transform.localScale.x < 0) {
				if (Random.Range (0, 2) == 1) {
					ai = true;
				} else {
					amimPlayer2.SetBool ("caminando", false);
					ai = false;
				}

			} else {
				ai = true;
			}
		}
		if (!ai) {
			return;
		}
		statusBalon ();
		// Cleared at each step; Mover sets it again, and if nothing moved, stop runs near the end.
		movingAi = false;
		if (control.marcadorTiempo.validGol || !control.marcadorTiempo.canPlayPlayer) {
			stop ();
			return;
		}
		if (transform.localScale.x > 0) {
			PlayerDireccion = 1;
		} else {
			PlayerDireccion = -1;
		}

		// Heads for the right goal until it is within rangoPorteria, then sets stay; Mover(2)
		// still runs on that last step. The dash chance applies only above level 3.
		if (auto_left) {
			float distancia = porteriaD.transform.position.x - transform.position.x;
			if (distancia < rangoPorteria){
				movingAi = false;
				auto_left = false;
				stay = true;
				amimPlayer2.SetBool ("caminando", false);
			}
			Mover (2);

			if (canDash && aiLevel > 3) {
				if (Random.Range (aiLevel, 12) == aiLevel) {
					dash (PlayerDireccion * -1);
				}
			}
			return;

		} else if (auto_rigth) {
			// Mirror of the branch above for the left goal; it stops once the distance rises above
			// -rangoPorteria.
			float distancia = porteriaI.transform.position.x - transform.position.x;

			if (distancia > -rangoPorteria){
				print("stop Rigth"+distancia);
				movingAi = false;
				auto_rigth = false;
				auto_left = false;
				stay = true;
				amimPlayer2.SetBool ("caminando", false);
			}
			Mover (1);
			if (canDash) {
				if (Random.Range (aiLevel, 12) == aiLevel) {
					print ("Usa Dash2");
					dash (PlayerDireccion * -1);
				}
			}
			return;
		}
		float distanciaX = balon.transform.position.x - transform.position.x;
		float distanciaY = balon.transform.position.y - transform.position.y;
		// With the ball within 1 unit, stay ends after 0.1 s; otherwise it ends after 1 s. The
		// unstock flag keeps only the first Invoke pending.
		if (stay) {
			if (distanciaX>-1f && distanciaX < 1f) {
				if (!unstock) {
					unstock = true;
					Invoke ("Unstock", 0.1f);
				}

			}
			if (!unstock) {
				unstock = true;
				Invoke ("Unstock", 1f);
			}
		
			amimPlayer2.SetBool ("caminando", false);
			return;
		}
		// Slow ball: follow it once it is more than balonWidth (0.8) away, using Mover(1) when it
		// is left and Mover(2) when it is right.
		if (no_move) {
			if (distanciaX < -balonWidth) {
				Mover (1);
			} else if (distanciaX > balonWidth) {
				Mover (2);
			}
		} 
		else{
			// Moving ball: chase it only when it is less than rangeLookForBall above; otherwise
			// back off within 2 units and maybe dash within 1 unit.
			if (distanciaY < rangeLookForBall) {


				if (distanciaX < -balonWidth) {
					Mover (1);
				} else if (distanciaX > balonWidth) {
					Mover (2);
				}
			}else{
				if(distanciaX > -2 && distanciaX < 2){
					MoveAtras (PlayerDireccion);
				}
				if(distanciaX > -1 && distanciaX < 1 && canDash){
					if (Random.Range (aiLevel, 12) == aiLevel) {
						dash (PlayerDireccion * -1);
					}
				}
			}
		}
		// Ball within 0.8 horizontally and less than 0.8 above: kick with chance 1/(11-aiLevel),
		// and jump across if the ball is behind a left-facing player.
		if (distanciaX > -balonWidth && distanciaX < balonWidth) {

			if (distanciaY < balonWidth) {
				if (Random.Range (aiLevel, 11) == aiLevel) {
					patea ();
				}
			

				if (distanciaX > 0 && PlayerDireccion < 0) {

					salta();
					Mover (2);

				} else if (distanciaX < 0) {
					Mover (1);
				}

			}
		} else if (distanciaX < 2) {
			if (Random.Range (aiLevel*10, 111) ==aiLevel*10) {
				patea ();
			}
			if (Random.Range (aiLevel*10, 105) == aiLevel*10) {
				golpea ();
			}
		}



		//caminar
		if (distanciaX < rangoSalta && distanciaX > -rangoSalta) {
			if (distanciaY > balonWidth) {
				salta ();

			}
		}
		// Player more than 1 unit left of posPorteria and left of ball x+1: idle, then retreat
		// with auto_left for 1 s; the barrier reopens after 2 s.
		if (!barreraVirtual) {
			float distancia =posPorteria - transform.position.x;
			if (distancia > 1) {
				if (transform.position.x < (balon.transform.position.x + 1)) {
					print ("distancia Rigth "+distancia);
					stay = true;
					barreraVirtual = true;
					Invoke ("ResVirtual", 2);
					StartCoroutine (MoveTime (-1, 1));
					return;
				}
			}
		}

		if (!movingAi) {
			stop ();
		}

		// Fires when BarraPower has reached the armed power number and Jugador reports a power is
		// available but not active; it then arms a new random power.
		if (barra.numPower >= activaPower  && control.barra.hasPower &&!control.hasPower && aiLevel != 0) {
			switch (activaPower) {
			case 1:
				control.poder1.triggerPower ();
				break;
			case 2:
				control.poder2.triggerPower ();
				break;
			case 3:
				control.poder3.triggerPower ();
				break;
			}
			control.hasPower = true;
			activaPower = getRandomActivacion ();
		}
	}

	/// <summary>
	/// Clears the walking flag only when the animator is not currently in the "caminar" state.
	/// </summary>
	public void stop(){
		control.movingPlayerP2 = false;
		if (!amimPlayer2.GetCurrentAnimatorStateInfo (0).IsName ("caminar")) {
			amimPlayer2.SetBool ("caminando", false);
		}
    }

	public void Mover(int direccion){
		control.Mover (direccion);
		movingAi = true;
	}

	/// <summary>
	/// Same as Mover, plus a chance 1/(11-aiLevel) to dash backward.
	/// </summary>
	void moving(int direccion){


		control.Mover (direccion);
		movingAi = true;

		if (canDash) {
			if (Random.Range (aiLevel, 11) == aiLevel) {
				print ("Usa Dash");
				dash (PlayerDireccion * -1);
			}
		}
	}

	/// <summary>
	/// Sets a fix flag for time seconds and may dash at the start.
	/// </summary>
	public IEnumerator FixMoveTime(int direction, float time)
	{ 
		
		if (direction == -1) {
			fix_left = true;
		} else {
			fix_rigth = true;
		}
		if (canDash) {
			if (Random.Range (aiLevel, 11) == aiLevel) {
				print ("Usa Dash2");
				dash (PlayerDireccion * -1);
			}
		}
		yield return new WaitForSeconds (time);
		if (direction == -1) {
			fix_left = false;
			movingAi = false;
		} else {
			fix_rigth = false;
			movingAi = false;
		}

	}

	/// <summary>
	/// -1 sets auto_left and any other value sets auto_rigth; both are cleared after time seconds.
	/// Callers pass PlayerDireccion to back away.
	/// </summary>
	public IEnumerator MoveTime(int direction, float time)
	{ 
		if (direction == -1) {
			auto_left = true;
		} else {
			auto_rigth = true;
		}
		yield return new WaitForSeconds (time);
		if (direction == -1) {
			auto_left = false;
			movingAi = false;
		} else {
			auto_rigth = false;
			movingAi = false;
		}
	
	}

	void couldown(){
		cd = 0;
	}

	/// <summary>
	/// When there is no FirstTime key, it jumps only while facing right (positive scale).
	/// </summary>
	public void salta(){
		if (cd == 0) {
			cd = 1;
			Invoke ("couldown", 0.01f);
			if (PlayerPrefs.HasKey ("FirstTime") || transform.localScale.x > 0) {
				control.Saltar ();
			}
		}
	}
	void patea(){
		if (PlayerPrefs.HasKey ("FirstTime") || transform.localScale.x > 0) {
			control.Patear2 ();
		}

	}
	void golpea(){
		control.Punch();
	}

	/// <summary>
	/// Only when x is below 4.2. Example: velocidad 4, dir -1, deltaTime 0.02 moves 4*50/10*-1*0.02
	/// = -0.4 units along the camera's right axis; the next dash waits 0.2 s.
	/// </summary>
	void dash(int dir){
		if (transform.position.x < 4.2f) {
			sDash.clip = clipDash;
			sDash.Play ();

			control.gameObject.transform.Translate (Vector3.right * ((((control.velocidad) * 50f) / 10f) * dir) * Time.deltaTime, Camera.main.transform);
			canDash = false;
			Invoke ("RecuperarDash", 0.2f);
		}
	}
	void Bloqueo(){
		salta ();
	}

	/// <summary>
	/// Each index sets a retreat length and timed Bloqueo jumps; case 8 retreats half the time, and
	/// indexes without a case do nothing.
	/// </summary>
	public void CounterPower3(int indexPower){
		switch (indexPower) {
		case 0:
			//Pinwino Explode
			//Move hacia atras y
			StartCoroutine (MoveTime (PlayerDireccion, 2));
			Invoke ("Bloqueo", 1);
			break;
		case 1:
			//Cactus
			//Move hacia atras y
			StartCoroutine (MoveTime (PlayerDireccion, 2));

			break;
		case 2:
			//Patada de fuerza
			//Move hacia atras y
			//salta
			StartCoroutine (MoveTime (PlayerDireccion, 2));
			Invoke ("Bloqueo", 0.1f);
			Invoke ("Bloqueo", 0.15f);
			Invoke ("Bloqueo", 0.2f);
			Invoke ("Bloqueo", 0.25f);
			break;
		case 3:
			//Gallego cabeza y 
			//Move hacia atras  y salta
			StartCoroutine (MoveTime (PlayerDireccion, 2));
			Invoke ("Bloqueo", 0.8f);
			break;
		case 4:
			//Side - step
			//Move hacia atras y salta
			StartCoroutine (MoveTime (PlayerDireccion, 0.5f));
			Invoke ("Bloqueo", 0.1f);
			Invoke ("Bloqueo", 0.15f);
			Invoke ("Bloqueo", 0.2f);
			Invoke ("Bloqueo", 0.25f);
			break;
		case 5:
			//eagle
			//Move hacia atras y salta
			StartCoroutine (MoveTime (PlayerDireccion,0.7f));
			break;
		case 7:
			//Satellite
			//Move hacia atras  y bloqueo final 
			StartCoroutine (MoveTime (PlayerDireccion, 0.3f));
			Invoke ("Bloqueo", 1.5f);
			break;
		case 8:
			//prima
			//Move hacia atras  50%
			if(Random.Range (0, 2) == 1){
				StartCoroutine (MoveTime (PlayerDireccion, 0.3f));
			}
			break;
		case 11:
			//Muda
			//Move hacia atras  y salta 2 veces
			StartCoroutine (MoveTime (PlayerDireccion, 2));
			Invoke ("Bloqueo", 1.4f);
			Invoke ("Bloqueo", 2.2f);
			break;
		default:
			break;
		}
	}
	public void CounterPower2(){
		//salta
		salta();
	}

	void RecuperarDash() {
		canDash=true;
	}
}
