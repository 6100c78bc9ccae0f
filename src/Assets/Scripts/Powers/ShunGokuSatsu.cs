/*
 * Runs a dash-and-combo power. After triggerPower arms it, the ball's next contact with this
 * player hides the ball and flashes, and 0.5 s later a dash starts toward a point 5 units to one
 * side. Update moves the player there at iy (8) units per second and keeps the Dash effect
 * trailing. If the player touches the opponent while colision is set, a 10-hit chain runs every
 * 0.05 s and ends by knocking the opponent out. Otherwise FueraRango ends the dash after 0.7 s.
 * Both paths finish in FinishPower.
 */
using UnityEngine;

public class ShunGokuSatsu : ShootPower {

	private Transform animBalon;
	private bool powerEnabled, loadPower, secondTime, mover, colision;
	/// <summary>
	/// rango is the dash distance. It takes its sign from the tag, as padingX, scale and force do.
	/// </summary>
	private float padingX, timeHits = 0.05f, fixY = 0.2f, rango = 3f;
	private int hits = 10;
	private Jugador jugador, enemigo;
	private Aura aura;
	private CharPowerAnim charcAnim;
	private Vector2 dest;
	private Animator animPower;
	private GameObject dash, target, pantallaNegra, objEnemy;
	private AI_Noob ai;
	private float scale = 1;
	private bool toggle;
	
	// Use this for initialization
	void Awake () {
		iv = 3;
		force = 1500f;
		iy = 8f;
		padingX = 0.4f;
		ix = 1f;
		aura = gameObject.transform.FindChild("Aura").gameObject.GetComponent<Aura>();
		jugador = GetComponent<Jugador>();
		getMarcadorTiempo();
		ball = getBall();
		charcAnim = GameObject.FindGameObjectWithTag("CharPowerAnim").GetComponent<CharPowerAnim>();
		animPower = GetComponent<Animator>();
		animBalon = ball.transform.FindChild("balonPoder_1");
		
		// The direction is fixed here once, not on each trigger: Jugador1 gets positive values and
		// any other tag negative ones.
		if(tag == "Jugador1"){
			padingX = 0.3f;
			scale = 1;
			force *= 1;
			rango = 5f;
		}else{
			padingX = -0.3f;
			scale = -1;
			force *= -1;
			rango = -5f;
		}
	}
	
	/// <summary>
	/// target and enemigo are looked up on each trigger. The bar is charged iv, or 1 for Jugador2
	/// when idComputer is 110, or not at all when esHuevoPascua is consumed.
	/// </summary>
	public override void triggerPower(){
		if(tag == "Jugador1"){
			target = getTarget(1);
			enemigo = target.GetComponent<Jugador>();
		}else{
			target = getTarget(0);
			enemigo = target.GetComponent<Jugador>();
		}
		
		powerEnabled = true;
		mover = false;
		colision = false;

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
	/// A 5-unit dash at 8 units per second takes 0.625 s, inside the 0.7 s FueraRango window.
	/// </summary>
	void Update(){
		if(dash){
			dash.transform.position = new Vector2(transform.position.x - padingX, transform.position.y + fixY);
		}
		if(mover){
			transform.position = Vector3.MoveTowards(transform.position, dest, iy * Time.deltaTime);
		}
	}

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
		
		ball.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		ball.GetComponent<Rigidbody2D>().gravityScale = 0f;
		ball.SetActive(false);
		// The hidden ball is parked at x = 5·scale (±5), y 2.5.
		ball.transform.position = new Vector2(5 * scale, 2.5f);
		// secondTime is never cleared in this class, so the four direction values are mirrored at
		// most once per component. For example, Jugador1's rango 5 becomes -5 and stays so.
		if(time == -1 && !secondTime){
			padingX = -padingX;
			scale=  -scale;
			force *= -1;
			rango = -rango;
			secondTime = true;
			print ("Force "+force);
		}
		// dest is fixed here, rango units across and fixY up from the current position, and Update
		// walks toward it.
		dest = new Vector2(transform.position.x + rango, transform.position.y + fixY);
		GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		GetComponent<Rigidbody2D>().gravityScale = 0f;
		ball.GetComponent<Collider2D>().isTrigger = true;
	}
	
	void SetBallAnimation(){
		animBalon.GetComponent<SpriteRenderer>().sprite = null;
		animBalon.GetComponent<AnimBalon>().stopAnimacion();
		animBalon.gameObject.SetActive(false);
	}

	public void Destello(){
		GameObject destello = (GameObject)Instantiate(Resources.Load("Powers/Destello"));
		destello.transform.position = new Vector2(transform.position.x, transform.position.y + fixY);
		DestroyObject(destello, 0.4f);
		GetComponent<Rigidbody2D>().isKinematic = true;
		SoundManager.PlaySFX("PrepPower");
		Invoke("ShunGoku", 0.5f);
	}
	
	/// <summary>
	/// Spawns the Dash behind the player and opens the movement and collision window. It schedules
	/// FueraRango as the miss timeout.
	/// </summary>
	void ShunGoku(){
		dash = (GameObject)Instantiate(Resources.Load("Powers/Dash"));
		dash.transform.position = new Vector2(transform.position.x - padingX , transform.position.y);
		dash.transform.localScale = new Vector2(scale , 1);
		animPower.Play("ShunGoku");
		mover = true;
		colision = true;
		Invoke("FueraRango", 0.7f);
		SoundManager.PlaySFX("AsuraS");
	}

	void FueraRango(){
		mover = false;
		colision = false;
		FinishPower ();
	}

	/// <summary>
	/// Reschedules itself every timeHits. The calls with hits 10 down to 1 each spawn a random
	/// flash near the player: x offset -0.8 to 0.6, y offset -1, 0 or 1 from the int Range,
	/// rotation 0 to 359. The eleventh call finishes the power, knocks the opponent out and plays
	/// ping1.
	/// </summary>
	void Hits(){
		
		if(hits <= 0){
			FinishPower();
			CancelInvoke("Hits");
			enemigo.noquear(0);
			SoundManager.PlaySFX("ping1");
			return;
		}
		
		GameObject destello = (GameObject)Instantiate(Resources.Load("Powers/destelloGolpe"));
		destello.transform.position = new Vector2(transform.position.x + Random.Range(-0.8f, 0.6f), transform.position.y + Random.Range(-1, 2) + fixY);
		destello.transform.eulerAngles = new Vector3(0, 0, Random.Range(0, 360));
		SoundManager.PlaySFX("hitA");
		DestroyObject(destello, 0.3f);		
		Invoke("Hits", timeHits);
		hits --;
	}

	/// <summary>
	/// Shared end of the hit and miss paths. It resets the counter and delay for the next use,
	/// clears the flags, removes the overlay and dash, and restores the player's physics. It drops
	/// the ball at x 0 at a random height from 0.5 to 2.5.
	/// </summary>
	void FinishPower(){
		hits = 10;
		timeHits = 0.05f;
		jugador.doingPower = false;
		enemigo.doingPower = false;
		jugador.hasPower = false;
		animPower.Play("Idle");
		Destroy(pantallaNegra);
		GetComponent<Rigidbody2D>().isKinematic = false;
		GetComponent<Rigidbody2D>().gravityScale = 1f;
		ball.transform.position = new Vector3( 0f, Random.Range(0.5f, 2.5f), 0);
		ball.SetActive(true);
		ball.GetComponent<Collider2D>().isTrigger = false;
		ball.GetComponent<Rigidbody2D>().gravityScale = 1f;
		if (dash){
			Destroy(dash);
		}
	}

	void TestAiBlock(){
		if(ai && ai.aiLevel > 4){
			if(ai.aiLevel == 5 && Random.Range(0,4) == 1){
				ai.CounterPower2();
			}else if(ai.aiLevel > 5 && ai.aiLevel < 8 && Random.Range(0,3) == 1){
				ai.CounterPower2();
			}else if(ai.aiLevel >= 8 && ai.aiLevel <= 10){
				if(Random.Range(0, 2) == 1 && !toggle){
					ai.CounterPower3(5);
				}else if(!toggle){
					toggle = true;
				}else{
					ai.CounterPower3(5);
					toggle = false;
				}
			}else{
				return;
			}
		}
	}
	
	void OnCollisionEnter2D(Collision2D coll){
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
			TestAiBlock();
		}

		// Opponent contact counts only during the dash window. Cancelling FueraRango keeps the
		// timeout from ending the combo early.
		if(coll.gameObject == target && colision){
			CancelInvoke("FueraRango");
			colision = false;
			mover =false;
			jugador.doingPower = true;
			enemigo.doingPower = true;
			pantallaNegra = (GameObject)Instantiate(Resources.Load("Powers/pantallaNegra"));
			Hits();
			if(dash){
				Destroy(dash);
			}
		}
	}

}
