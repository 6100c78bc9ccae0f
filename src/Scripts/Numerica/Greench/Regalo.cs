/*
 * Falling gift pickup. Below y = 2 its box collider turns solid. Landing on a plataforma removes
 * its Rigidbody2D, plays the reg animation and a looping clock sound, and turns the collider back
 * into a trigger after 0.3 seconds. After 2 seconds it spawns an explosion and a ball clone, and
 * after 3 seconds it destroys itself. If Jugador1 touches it first, it is destroyed, the explosion
 * is cancelled and 10 coins are awarded.
 */
using UnityEngine;

public class Regalo : MonoBehaviour {
	
	bool choque;
	bool dest;
	bool obtenido;
	Rigidbody2D rRegalo;
	Animator animRegalo;
	GameObject explosion;
	ResultadosHome resultHome ;
	GameObject balon;
	GameObject cloneBall;
	Vector2 dirFuerza;
	Transform porteria;
	void Start () {
		rRegalo = GetComponent<Rigidbody2D> ();
		animRegalo = GetComponent<Animator> ();
		resultHome = GameObject.FindGameObjectWithTag ("TempCoins").GetComponent<ResultadosHome> ();
		porteria = GameObject.FindGameObjectWithTag ("port1").transform;
		balon = GameObject.FindGameObjectWithTag ("Balon");

	}
	void Update(){
		if (transform.position.y <= 2 && !dest) {
			gameObject.GetComponent<BoxCollider2D> ().isTrigger = false;
			dest = true;

		}
	}
	
	void Explosion(){
		explosion = (GameObject)Instantiate (Resources.Load ("Boost/Prefabs/Pared/Explosion"));
		explosion.transform.position = new Vector2 (transform.position.x,transform.position.y);
		SoundManager.StopSFXObject (gameObject);
		SoundManager.PlaySFX ("ExplosionMisil");


		cloneBall = Instantiate(balon, transform.position, Quaternion.identity) as GameObject;
		cloneBall.GetComponent<Rigidbody2D>().gravityScale = 3;
		int fuerza =  Random.Range (-150,-250);

		// The force value depends on the gift's x. For example, x = 3 falls in the 2.5 to 3.5
		// band, with values near -350 to -450. An x between -4 and 0 matches no branch and keeps
		// the default.
		if( transform.position.x<-4){
			fuerza =  Random.Range (-100,-150);
		}else
		if(transform.position.x>=0 && transform.position.x<1.8f){
			fuerza =  Random.Range (-250,-300);
		}
		else
		if(transform.position.x>=1.8f && transform.position.x<2.5f){
			fuerza =  Random.Range (-300,-350);
		}
		else
		if(transform.position.x>=2.5f && transform.position.x<3.5f){
			fuerza =  Random.Range (-350,-450);
		}
		else
		if(transform.position.x>=3.5f){
			fuerza =  Random.Range (-450,-500);
		}

		print ("rango force "+fuerza);
		Vector2 diretion = new Vector2(porteria.transform.position.x, porteria.transform.position.y+Random.Range(0.1f,1.3f)) - new Vector2(balon.transform.position.x, balon.transform.position.y);
		dirFuerza =diretion * fuerza ;
		// Pushes the ball left by fuerza and up by 800 to 899. Applying the force 0.08 left of its
		// centre also spins it.
		cloneBall.GetComponent<Rigidbody2D> ().AddForceAtPosition (new Vector2(fuerza,Random.Range(800,900)) ,new Vector2(cloneBall.transform.position.x-0.08f, cloneBall.transform.position.y));
		Destroy (cloneBall, 2.0f);
	}
	void OnTriggerEnter2D(Collider2D coll){
		if (coll.gameObject.tag == "Jugador1" && !obtenido) {
			obtenido = true;
			Object.DestroyObject (gameObject);
			CancelInvoke ("Explosion");
			SoundManager.PlaySFX ("moneda");
			resultHome.coinsWin = 10;
			resultHome.setResult (new Vector2 (transform.localPosition.x, transform.localPosition.y));
		}
	}
	void Body(){
		gameObject.GetComponent<BoxCollider2D> ().isTrigger = true;
	}
	void OnCollisionEnter2D(Collision2D coll){
		if (coll.gameObject.tag == "plataforma" && !choque) {
			print ("DEstruir");
			Destroy (rRegalo);
			// Setting dest stops Update from making the collider solid again after Body turns it
			// into a trigger.
			dest = true;
			animRegalo.Play ("reg");
			Object.DestroyObject (gameObject,3);
			Invoke ("Explosion", 2);
			Invoke ("Body", 0.3f);
			SoundManager.PlaySFX (gameObject, "reloj", true);
		}
	}
}
