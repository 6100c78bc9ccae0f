/*
 * Spawns and drives opponent-specific stage props chosen by the "idComputer" pref. A setup method
 * per opponent loads prefabs from Resources and re-reads id. CambioCancha later mirrors those
 * props and swaps the active goal according to id, Update runs the bullet loop for id 62, and
 * ResetGame destroys the props and stops the life drain. Timed behaviour runs through Invoke,
 * InvokeRepeating and a coroutine, so much of it continues after the triggering call returns.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Unicos : MonoBehaviour {
	GameObject barril;
	GameObject murcielagos;
	GameObject canasta;
	GameObject hongo;
	public GameObject ataud;
	public GameObject portIzq;
	public GameObject portDer;
	public GameObject bloques;
	public CrearPersonajes personajes;
	public MarcadorTiempo marcador;
	AroBasket aroBasquet;
	public bool stopBlood  = false;
	Animator bloodAnimation;
	int id;
	/// <summary>
	/// Life removed per drain tick; DraculaSinAtaud lowers it to 5.
	/// </summary>
	float daño = 14;
	bool canShoot;
	// Use this for initialization
	void Awake () {
		id = PlayerPrefs.GetInt ("idComputer");
	}

	void Start () {
		if (id == 68) {
			stopBlood = false;
		}
	}
	
	/// <summary>
	/// Moves each opponent's prop to the other half when sides change; ids without a branch do
	/// nothing. Each branch uses props made by the matching setup method, so those must have run
	/// first; only ataud is null-checked.
	/// </summary>
	public void CambioCancha()
	{
		if (id == 10) {
			barril.transform.position = new Vector2 (-barril.transform.position.x, barril.transform.position.y);
			barril.transform.GetChild (1).transform.localScale = new Vector2 (-1.0f, 1.0f);
			portIzq.SetActive (false);
			barril.tag = "port1";
			portDer.SetActive (true);
		} else if (id == 68) {
			if(ataud != null)
			{
				ataud.transform.position = new Vector2 (-ataud.transform.position.x, ataud.transform.position.y);
				ataud.transform.localScale = new Vector2 (1, 1);
			}
			stopBlood = true;
		} else if (id == 48) {
			aroBasquet.SetPorteriar ();
			canasta.transform.position = new Vector2 (-canasta.transform.position.x, canasta.transform.position.y);
			canasta.transform.localScale = new Vector2 (-canasta.transform.localScale.x, canasta.transform.localScale.y);
			canasta.tag = "port1";
			portIzq.SetActive (false);
			portDer.SetActive (true);
		} else if (id == 65) {
			barril.transform.position = new Vector2 (-6.482f, -2.420f);
			barril.transform.rotation = Quaternion.Euler(0, 180, 90);
			portIzq.SetActive (false);
			barril.tag = "port1";
			portDer.SetActive (true);
			// Random.Range with ints excludes the upper bound, so the mushrooms come after 5 to 9
			// and then 13 to 19 seconds.
			Invoke("Hongo",Random.Range(5,10));
			Invoke("Hongo",Random.Range(13,20));
		}
	}




	public void Chavo()
	{
		id = PlayerPrefs.GetInt ("idComputer");
		barril = Instantiate(Resources.Load("Unicos/Chavo/barril")) as GameObject;
		portDer.SetActive (false);
	}

	public void Luigui()
	{
		id = PlayerPrefs.GetInt ("idComputer");
		// The first shot becomes allowed 3 to 9 seconds later.
		Invoke ("StartShoot", Random.Range (3, 10));
		bloques = Instantiate(Resources.Load("Unicos/Luigui/bloques")) as GameObject;
	}

	void StartShoot()
	{
		canShoot = true;
	}

	void createLuiguiBullets()
	{
		GameObject bala = Instantiate (Resources.Load ("Unicos/Luigui/bala")) as GameObject;
		// Random.Range(0, 2) yields 0 or 1, so each side gets about half of the bullets.
		if (Random.Range (0, 2) == 1) {
			bala.transform.position = new Vector3 (-8, Random.Range (-3.0f, 0.0f));
		}else{
			bala.transform.position = new Vector3 (8, Random.Range (-3.0f, 0.0f));
		}
	}

	public void Mario()
	{
		id = PlayerPrefs.GetInt ("idComputer");
		barril = Instantiate(Resources.Load("Unicos/Mario/Tubo")) as GameObject;
		portDer.SetActive (false);
		Invoke ("Hongo",Random.Range (5, 10));
		Invoke ("Hongo",Random.Range (13, 20));
	}

	public void Hongo(){
		int lado=0;
		if(id == 65){
			hongo = Instantiate(Resources.Load("Unicos/Mario/hongo")) as GameObject;
			hongo.transform.position = new Vector2 (0,Random.Range(0.5f,2.5f));
		}else{
			hongo = Instantiate(Resources.Load("Unicos/Luigui/hongo2")) as GameObject;
		}
		// Spawned as a trigger so it does not collide during its first 0.3 seconds; collHongo then
		// restores collisions on the mushroom held in hongo.
		hongo.GetComponent<Collider2D> ().isTrigger = true;
		Invoke ("collHongo",0.3f);
		if(Random.Range(0,2) == 1){
			lado=1;
		}else{
			lado=-1;

		}
		if(id == 65){
			hongo.GetComponent<Rigidbody2D>().AddForce(new Vector2(100*lado,0));
		}else{
			hongo.GetComponent<Rigidbody2D>().AddForce(new Vector2(70*lado,150));
		}
	}
	void collHongo(){
		hongo.GetComponent<Collider2D> ().isTrigger = false;
	}

	public void Dracula()
	{
		id = PlayerPrefs.GetInt ("idComputer");
		ataud = Instantiate (Resources.Load ("Unicos/Dracula/ataud")) as GameObject;
		GameObject pantalla = Instantiate (Resources.Load ("Unicos/Dracula/Pantalla")) as GameObject;
		bloodAnimation = pantalla.GetComponent<Animator> ();
		// With the 1 second initial delay of InvokeRepeating, the first drain comes 2.5 seconds
		// after this call, then one per second.
		Invoke ("ChuparVida", 1.5f);
	}

	void ChuparVida()
	{
		InvokeRepeating ("QuitarVida", 1.0f, 1.0f);
	}

	void QuitarVida()
	{
		print ("Valor de sangre " + stopBlood + " valor " + personajes.p1.noqueado);
		// Drains only while stopBlood is false and player one is not knocked out. StopBlood leaves
		// the repetition running, so these checks are what halt it, whereas CancelDraculaBlood
		// stops the ticks themselves.
		if (stopBlood == false && personajes.p1.noqueado == false) {
			personajes.jugador1.GetComponent<Jugador> ().Dracula (daño);
			SoundManager.PlaySFX ("blood");
			bloodAnimation.Play ("BloodScreen");
		}
	}

	public void StopBlood()
	{
		print ("Parar Blood");
		stopBlood = true;
	}

	public void DraculaSinAtaud()
	{
		murcielagos = Instantiate (Resources.Load ("Unicos/Dracula/Murcielagos")) as GameObject;
		// Reads ataud, so Dracula must have run first.
		murcielagos.transform.position = new Vector2 (ataud.transform.position.x, murcielagos.transform.position.y);
		personajes.ApareceDracula ();
		daño = 5.0f;
	}

	public void CancelDraculaBlood()
	{
		CancelInvoke ("QuitarVida");
		print ("Cancel dracula");
		stopBlood = true;

	}

	public void Jordan()
	{
		id = PlayerPrefs.GetInt ("idComputer");
		canasta = Instantiate (Resources.Load ("Unicos/Jordan/Aro")) as GameObject;
		aroBasquet = canasta.GetComponent<AroBasket> ();
		portDer.SetActive (false);
	}

	/// <summary>
	/// Cancels the drain but leaves stopBlood and daño as they are.
	/// </summary>
	public void ResetGame()
	{
		if(barril){
			Destroy (barril);
		}
		if(bloques){
			Destroy (bloques);
		}
		if(ataud){
			Destroy (ataud);
		}
		print ("reset dracula");
		CancelInvoke ("QuitarVida");
		if (canasta) {
			Destroy (canasta);
		}

	}

	void Update()
	{
		// Pressing T spawns a coin reward; Random.Range(1, 4) picks 1 to 3, mapping to 100, 150 or
		// 200 coins.
		if (Input.GetKeyDown ("t")) {
			int monedas=100;
			switch (Random.Range(1,4))
			{
			case 1:
				monedas=100;
				break;
			case 2:
				monedas=150;
				break;
			case 3:
				monedas=200;
				break;
			}


			GameObject premio=Instantiate(Resources.Load("Prefabs/coinReward")) as GameObject;
			premio.GetComponent<CoinsReward>().iniciar(monedas);
		}

		if (id == 62) {
			// canShoot is cleared before the reload starts, so at most one bullet comes per cycle;
			// when the scoreboard does not allow play, the cycle still restarts without firing.
			if (canShoot) {
				if(marcador.canPlayPlayer){
					createLuiguiBullets ();
				}
				canShoot = false;
				StartCoroutine (Reload());
			}
		}
	}

	IEnumerator Reload()
	{
		// The next shot waits a random 2 to 3.5 seconds, since the float overload includes
		// fractional delays.
		yield return new WaitForSeconds (Random.Range (2f, 3.5f));
		canShoot = true;
	}
}
