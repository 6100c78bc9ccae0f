/*
 * Runs a scripted move for the character that carries this script, which reads its own Jugador,
 * Rigidbody2D and AI_Noob. When this character gets close to player 1, it kicks player 1 toward x
 * = -5 and hides the ball and the second goal. It then slides in the rin prefab, locks this
 * character into a new llave instance, knocks player 1 away and restores play. Update advances the
 * sequence through the paso flags and cuadrilatero. The final steps run as an Invoke chain:
 * GolpeSanto, then Idle and RestorPj, then CanMovePlayers, then Cd, which clears every flag so the
 * move can trigger again.
 */
using UnityEngine;

public class DynamicSanto : MonoBehaviour {
	
	private GameObject jugador1;
	private GameObject balon;
	private GameObject rin;
	private GameObject porteria2;
	private GameObject llaveSanto;

	private Jugador j1;
	private Jugador j2;
	private AI_Noob ai;

	private Rigidbody2D rd1;
	private Rigidbody2D rd2;
	private bool paso1, paso2, paso3, paso4, paso5, cuadrilatero, paso6;
	private float velCaida = 5, velRin = 5;
	private bool corriendo;
	private Animator animP1;
	private Animator animP2;
	private Animator animLlave;
	
	private BalonCollisiones balonColl;

	private Vector2 destCaida, destRin;

	private float velMin, velMax, velProm, force,forceMin, forceMax, forceProm, distanceX, distanceProm;

	void Start() {

		jugador1 = GameObject.FindGameObjectWithTag("Jugador1");
		j1 = jugador1.GetComponent<Jugador>();
		rd1 = jugador1.GetComponent<Rigidbody2D>();
		animP1 = jugador1.GetComponent<Animator>();
		animP2 = this.gameObject.GetComponent<Animator>();

		j2 = GetComponent<Jugador>();
		rd2 = GetComponent<Rigidbody2D>();  
		ai = GetComponent<AI_Noob>();
		destCaida = new Vector2(-5, jugador1.transform.position.y);

		forceMin = 2000; 
		forceMax = 6000;

		velMin = 3;
		velMax = 9;

		forceProm = 4000;
		distanceProm = 4.29f;
		velProm = 6;


		balon = GameObject.FindGameObjectWithTag("Balon");
		balonColl = balon.gameObject.GetComponent<BalonCollisiones>();
		porteria2 = GameObject.FindGameObjectWithTag("port2").transform.parent.gameObject;

		rin = (GameObject)Instantiate(Resources.Load("DinamicasDeJuego/Prefabs/Fase7/Santo/rin"));
		destRin = new Vector2(5.66f, -2.291f);
	}

	void Update () {

		// Triggers only within 1.2 units of player 1, while this character can jump, no goal is
		// being validated, it has no power active and no sequence is running; the inner check also
		// requires this character's x to be at least -4.
		if(Vector2.Distance(jugador1.transform.position,this.transform.position) <= 1.2f && j2.puedeSaltar && !balonColl.marcadorTiempo.validGol && !j2.hasPower && !paso1){
		if(this.transform.position.x >= -4){
			j1.doingPower = true;
			j1.movingPlayerP1 = false;
			j1.personajes.player.start = false;
			j2.doingPower = true;
			animP1.Play("animReciviPatadaLucha");
			// Launch force and travel speed scale linearly with player 1's horizontal distance
			// from x = -5, calibrated so 4.29 units gives 4000 and 6. Example: player 1 at x =
			// 3.58 gives distance 8.58, force 8000 and speed 12, which the clamp below cuts to
			// 6000 and 9.
			distanceX = Mathf.Abs(jugador1.transform.position.x - destCaida.x);
			force = forceProm * distanceX / distanceProm;
			velCaida = velProm * distanceX / distanceProm;

			if(velCaida >= velMax){
				velCaida = velMax;
				force = forceMax;
			}

			if(velCaida <= velMin){
				velCaida = velMin;
				force = forceMin;
			}
			// Pushes player 1 only upward; the horizontal travel toward x = -5 comes from moving
			// the transform directly in the next stage.
			rd1.AddForce(new Vector2(0, force));
			animP2.Play("animPatadaLucha");
			SoundManager.PlaySFX("putazo26");
			balon.SetActive(false);
			porteria2.SetActive(false);
			cuadrilatero = true;
			paso1 = true;
			print("Paso1");
			}
		}

		if(paso1 && !paso2){
			// Keeps player 1's current y so only x is driven; the stage ends within 0.2 units of x
			// = -5.
			jugador1.transform.position = Vector3.MoveTowards(jugador1.transform.position, new Vector2(destCaida.x, jugador1.transform.position.y), velCaida * Time.deltaTime);
			if(Vector2.Distance(jugador1.transform.position, new Vector2(destCaida.x, jugador1.transform.position.y)) <= 0.2f){
				paso2 = true;
				print("paso2");
			}

		}

		if(paso2 && !paso3){
			// Faces right and runs to x = 4.3; paso4 marks this character as ready, and the next
			// step still waits for paso5 from the ring.
			this.transform.localScale = new Vector2(1, 1);
			this.transform.position = Vector3.MoveTowards(this.transform.position, new Vector2(4.3f, this.transform.position.y), velRin * Time.deltaTime);
			if(!corriendo){
				corriendo = true;
				animP2.Play("animCorriendo");
			}

			if(Vector2.Distance(this.transform.position, new Vector2(4.3f, this.transform.position.y)) <= 0.2f){
				paso3 = true;
				paso4 = true;
				print("Esperando Rin");
			}

		}
		// Runs once, since paso4 is cleared at the end. It parents this character at the origin of
		// a new llave instance and makes its body kinematic so physics does not pull it away while
		// the llave animation plays.
		if(paso4 && paso5){
			llaveSanto = (GameObject)Instantiate(Resources.Load("DinamicasDeJuego/Prefabs/Fase7/Santo/llave"));
			this.gameObject.transform.parent = llaveSanto.transform;
			this.gameObject.transform.localPosition = new Vector2(0, 0);
			animLlave = llaveSanto.GetComponent<Animator>();
			rd2.isKinematic = true;
			animLlave.enabled = true;
			paso4 = false;
			print("animacion llave");
			// LevantarP1 is empty; GolpeSanto, 1.4 s later, delivers the final blow.
			Invoke("LevantarP1", 0.8f);
			Invoke("GolpeSanto", 1.4f);
			animP2.Play("animPatadaVoladora");
		}

		// Slides the ring, started in the first stage, to x = 5.66; its arrival sets paso5, so the
		// llave step needs both the ring and this character in place.
		if(cuadrilatero){
			rin.transform.position = Vector3.MoveTowards(rin.transform.position, new Vector2(destRin.x, rin.transform.position.y), velRin * Time.deltaTime);
			if(Vector2.Distance(rin.transform.position, new Vector2(destRin.x, rin.transform.position.y)) <= 0.2f){
				cuadrilatero = false;
				paso5 = true;
				print("LLega el Cuadrilatero");
			}
		}

		// Moves the ring out to x = 10.5 at speed 7, then re-enables the goal and the ball at (0,
		// 1.15). From 5.66 that takes about 0.69 s, well before Cd clears paso6 2.2 s after
		// GolpeSanto.
		if(paso6){
			rin.transform.position = Vector3.MoveTowards(rin.transform.position, new Vector2(10.5f, rin.transform.position.y), (velRin+2) * Time.deltaTime);
			if(Vector2.Distance(rin.transform.position, new Vector2(10.5f, rin.transform.position.y)) <= 0.2f){
				paso6 = false;
				porteria2.SetActive(true);
				balon.SetActive(true);
				balon.transform.position = new Vector2(0,1.15f);
	
			}
		}
		// Pressing L pushes player 1 up and to the left with a fixed force at any time.
		if(Input.GetKeyDown("l")){
			rd1.AddForce(new Vector2(-10000, 10000));
		}
	}

	private void LevantarP1(){
	}

	/// <summary>
	/// Sets paso6 to send the ring away and starts the timers: Idle at 0.51 s and RestorPj at 0.7
	/// s, which in turn schedules CanMovePlayers and then Cd.
	/// </summary>
	void GolpeSanto(){
		print("PatadaDoble");
		rd1.isKinematic = false;
		rd1.AddForce(new Vector2(-50000, 50000));
		SoundManager.PlaySFX("putazo26");
		j1.noquear(5);
		Invoke("RestorPj", 0.7f);
		Invoke("Idle", 0.51f);
		paso6 = true;
	}

	void Idle(){
		animP2.Play("Idle");
	}

	/// <summary>
	/// Unparents this character before destroying the llave instance so it is not destroyed along
	/// with it, then faces it left and returns it to physics.
	/// </summary>
	void RestorPj(){
		print("Restaurar jugador");
		this.gameObject.transform.parent = null;
		Destroy(llaveSanto);
		this.transform.eulerAngles = new Vector3(0,0,0);
		this.transform.localScale = new Vector2(-1, 1);
		rd2.isKinematic = false;
		animP2.Play("Idle");
		Invoke("CanMovePlayers", 0.5f);
	}

	/// <summary>
	/// Gives control back to both players; the move stays blocked for one more second until Cd
	/// clears paso1.
	/// </summary>
	void CanMovePlayers(){
		j1.doingPower = false;
		j2.doingPower = false;
		j1.movingPlayerP1 = true;
		j1.personajes.player.start = true;
		Invoke("Cd", 1);
	}

	void Cd(){
		paso1 = false;
		paso2 = false;
		paso3 = false;
		paso4 = false;
		paso5 = false;
		cuadrilatero = false;
		paso6 = false;
		corriendo = false;
	}

}
