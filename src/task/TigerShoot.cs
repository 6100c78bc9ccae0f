/*
 * Tiger power for one player, following the same arm-then-touch flow as Piano. triggerPower pays
 * the cost and picks the opponent. A ball touch runs PrepararPoder, EjecutarPoder and TestAiBlock,
 * and Destello schedules Tigre, which spawns a short-lived tiger prefab beside the opponent. The
 * spawned TigerEffect gets a reference back to this object, and Aux schedules RestorePlayer, which
 * puts the opponent back at ground height with physics on.
 */
using UnityEngine;

public class TigerShoot : ShootPower
{
	Transform animBalon;
	float fixY=0.2f;
	bool powerEnabled;
	bool loadPower;
	bool secondTime;
	float padingX;
	Jugador jugador;
	Jugador enemigo;
	Aura aura;
	Aura auraEnemigo;
	CharPowerAnim charcAnim;
	Animator animPower;
	GameObject tigre;
	GameObject target;
	AI_Noob ai;
	bool toggle;


	void Awake(){
		iv = 3;
		padingX = 1;
		aura = gameObject.transform.FindChild("Aura").gameObject.GetComponent<Aura>();
		jugador = GetComponent<Jugador>();
		getMarcadorTiempo ();
		ball  = getBall ();
		charcAnim=GameObject.FindGameObjectWithTag ("CharPowerAnim").GetComponent<CharPowerAnim> ();
		animBalon = ball.transform.FindChild ("balonPoder_1");
		if(tag=="Jugador1")
			padingX = 1;	
		else
			padingX = -1;
	}

	public override void triggerPower(){

		powerEnabled = true;
		if (tag == "Jugador1") {
			target = getTarget (1);
		}
		else {
			target=getTarget(0);
		}
		enemigo = target.GetComponent<Jugador> ();
		// The opponent's aura is cached so RestorePlayer can restart it later.
		auraEnemigo=enemigo.aura.GetComponent<Aura> ();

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
	}

	public void PrepararPoder(){

		time=marcadorTiempo.tiempoPartido;
		if(target)
			ai=target.GetComponent<AI_Noob>();
		
		// When the match clock reads -1, padingX is flipped once, which moves the tiger to the
		// other side of the target.
		if(time==-1 && !secondTime)
		{
			padingX  = -padingX;
			secondTime = true;
		}

		GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
		GetComponent<Rigidbody2D> ().gravityScale = 0;
	}

	void setAnimationBall(string levelAnimation)
	{
		if(animBalon.gameObject.activeInHierarchy) {
			
			animBalon.GetComponent<SpriteRenderer>().sprite = null;
			animBalon.GetComponent<AnimBalon>().stopAnimacion();
			animBalon.gameObject.SetActive(false);
		}
	}
		
	public void EjecutarPoder(){

		jugador.doingPower = false;
		GetComponent<Rigidbody2D> ().gravityScale = 1;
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

		// The tiger appears 0.45 s later, after the 0.4 s flash.
		Invoke ("Tigre", 0.45f);
	}

	void Tigre(){
		tigre = (GameObject)Instantiate (Resources.Load ("Powers/Tigre"));
		tigre.GetComponent<TigerEffect> ().tiger = this;
		// The tiger faces the same way as this player. Any x scale below 1, not only a negative
		// one, gives a mirrored tiger.
		if (transform.localScale.x >= 1) {
			tigre.transform.localScale = new Vector3 (1, 1, 1);
		} else {
			tigre.transform.localScale = new Vector3 (-1, 1, 1);

		}
		if (tag == "Jugador1") {
			tigre.name = "tigre1";
		} else {
			tigre.name = "tigre2";
		}
		// The tiger is offset by 1.5225 toward this player's side. With padingX 1 and the target
		// at x=4 it sits at 2.4775, and with padingX -1 it sits at 5.5225.
		tigre.transform.position = new Vector2(target.transform.position.x-1.5225f*padingX, tigre.transform.position.y);

		Destroy (tigre, 0.5f);
		SoundManager.PlaySFX ("tiger_01", false, 0f, float.MaxValue, float.MaxValue, default(Vector3), null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
	}

	public void Aux(){
		Invoke ("RestorePlayer", 2.5f);
	}

	void RestorePlayer(){
		enemigo.transform.position=new Vector3 (enemigo.transform.position.x, 1.38f, enemigo.transform.position.z);
		enemigo.GetComponent<Rigidbody2D>().isKinematic = false;
		enemigo.doingPower = false;

		// An aura that is still showing is restarted at the opponent's nPoder level, together with
		// its loop sound.
		if (enemigo.aura.activeInHierarchy) {
			auraEnemigo.runAnimacion (enemigo.nPoder);
			SoundManager.PlaySFX (auraEnemigo.gameObject, "auraloop", true, 0f, float.MaxValue, float.MaxValue, null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
		}
	}
	void Update(){
		
		if (loadPower) {

		}
	}

	void TestAiBlock()
	{
		// AI levels up to 4 and above 10 never counter.
		if (ai && ai.aiLevel > 4) {
			
			// Random.Range with ints excludes the maximum, so this is a 1 in 4 chance at level 5
			// and 1 in 3 at levels 6 and 7.
			if (ai.aiLevel==5 && Random.Range (0, 4) == 1) {
				ai.CounterPower2 ();
			} else if (ai.aiLevel>5 && ai.aiLevel<8 && Random.Range (0, 3) == 1) {
				ai.CounterPower2 ();
			} else if (ai.aiLevel>=8 && ai.aiLevel<=10) {
				// At levels 8 to 10, a failed roll only sets toggle. The next call then counters
				// for sure and clears it, so two misses in a row never happen.
				if(Random.Range (0, 2) == 1 && !toggle)
				{
					ai.CounterPower3 (8);
				}else if(!toggle)
				{
					toggle=true;
				}else {
					ai.CounterPower3 (8);
					toggle=false;
				}
			}
		}
	}
	void OnCollisionEnter2D(Collision2D coll) {

		if (coll.gameObject == ball && powerEnabled && !marcadorTiempo.validGol) {
			jugador.doingPower = true;
			PrepararPoder ();
			EjecutarPoder();
			loadPower = true;
			powerEnabled = false;
			TestAiBlock ();
			charcAnim.AnimacionPoder (gameObject.tag, marcadorTiempo.tiempoPartido);
			setAnimationBall(""+iv);
		}
	}
}
