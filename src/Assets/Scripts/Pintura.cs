/*
 * A player power with two steps. triggerPower arms it: it spends the bar (or uses up the
 * esHuevoPascua flag), starts the aura and its looping sound, and clears a knockout. The next ball
 * contact, if it isn't a valid goal, clears the ball's power animation and shows a flash. It also
 * restores the player's physics and power flags, and 0.5 s later spawns a "Pintura" object at a
 * fixed spot. That spot's x comes from the character id and the side, and its y from ix.
 */
using UnityEngine;

public class Pintura : ShootPower {

	Transform animBalon;
	bool powerEnabled = false;
	bool loadPower = false;
	bool secondTime = false;

	float padingX;
	float fixY = 0.2f;
	float fixX = 0f;
	float posCuadrox;

	Jugador jugador;
	Aura aura;
	CharPowerAnim charcAnim;
	Vector2 dirFuerza;

	void Awake(){
		// iv is both the bar cost and the aura animation level.
		iv = 3;
		aura = transform.FindChild("Aura").gameObject.GetComponent<Aura>();
		if(!jugador){
			jugador = GetComponent<Jugador>();
		}
		getMarcadorTiempo();
		ball = getBall();
		charcAnim = GameObject.FindGameObjectWithTag("CharPowerAnim").GetComponent<CharPowerAnim>();
		animBalon = ball.transform.FindChild("balonPoder_1");

		// Each known character id picks its own x base and y height; any other id uses -5.48 and
		// -1.5.
		if(jugador.prop.id == 10){
			posCuadrox = -4.38f;
			ix = 0f;
		}else if (jugador.prop.id == 48){
			posCuadrox = -3.43f;
			ix = 1.47f;
		}else if (jugador.prop.id == 65){
			posCuadrox = -4.89f;
			ix = -1.5f;
		}else{
			posCuadrox = -5.48f;
			ix = -1.5f;
		}
		// padingX mirrors the spawn x: Jugador1 keeps posCuadrox as is and the other side negates
		// it.
		if (tag == "Jugador1") {
			padingX = 1f;
		} else {
			padingX = -1f;
		}
	}

	public override void triggerPower(){
		powerEnabled = true;
		// A pending esHuevoPascua flag pays for the power instead of the bar and is used up.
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
	}

	public void PrepararPoder(){
		time = marcadorTiempo.tiempoPartido;
		// Flips the side only once, the first time the match clock reads -1.
		if(time == -1 && !secondTime){
			padingX = -padingX;
			secondTime = true;
		}
	}
	
	public void Destello(){
		GameObject destello = (GameObject) Instantiate(Resources.Load("Powers/Destello"));
		destello.transform.position = new Vector2 (transform.position.x, transform.position.y + fixY);
		Destroy(destello, 0.4f);
		GetComponent<Rigidbody2D> ().isKinematic = true;
		SoundManager.PlaySFX ("PrepPower");

		// The spawn waits 0.5 s, while EjecutarPoder runs at once.
		Invoke ("CrearPintura", 0.5f);
		EjecutarPoder ();
	}

	void ResetPlayer(){
		jugador.doingPower = false;
		GetComponent<Rigidbody2D> ().gravityScale = 1f;
		GetComponent<Rigidbody2D> ().isKinematic = false;
		jugador.hasPower = false;
	}

	public void EjecutarPoder(){
		SoundManager.StopSFXObject (aura.gameObject);
		ResetPlayer ();
		aura.gameObject.SetActive (false);
		loadPower = false;
	}

	void resetBall(){
		if (animBalon.gameObject.activeInHierarchy) {
			animBalon.GetComponent<SpriteRenderer> ().sprite = null;
			animBalon.GetComponent<AnimBalon>().stopAnimacion();
			animBalon.gameObject.SetActive(false);
		}
	}

	void CrearPintura(){
		GameObject sPintura = (GameObject) Instantiate(Resources.Load("Powers/Pintura"));
		sPintura.name = "Pintura";

		print ("posCuadrox " + posCuadrox);
		print ("pading " + padingX);
		print ("CAlculo " + posCuadrox * padingX);
		Collider2D pint = sPintura.GetComponent<BoxCollider2D> ();
		// A player facing left mirrors the paint horizontally.
		if (transform.localScale.x < 0) {
			sPintura.transform.localScale = new Vector2 (-1, 1);
			((BoxCollider2D)pint.GetComponent<Collider2D> ()).transform.position = new Vector2 (-0.5f, -0.3f);
			
		}
		// For example, id 48 on Jugador1 gives (-3.43, 1.47), and on the other side (3.43, 1.47).
		sPintura.transform.position = new Vector2 (posCuadrox * padingX, ix);
		print ("Crear pintura");

	}

	void OnCollisionEnter2D (Collision2D coll)
	{
		// Only fires while armed and not during a valid goal. powerEnabled is then cleared so that
		// one trigger gives one use.
		if(coll.gameObject == ball && powerEnabled && !marcadorTiempo.validGol){
			jugador.doingPower = true;
			resetBall();
			PrepararPoder ();
			loadPower = true;
			powerEnabled = false;
			Destello ();
			charcAnim.AnimacionPoder (gameObject.tag, 1);
		}
	}

}
