/*
 * Runs on a fist collider under a Jugador. While the parent is punching, a hit on either player
 * deals punch/10 × 4 damage (punch 5 gives 2). The golpe flag blocks further damage until
 * VolveGolpe clears it. Every contact with a player also pushes them horizontally. Hits feed a
 * combo counter that TerminaCombo checks every 0.4 s, and the first qualifying hit during tutorial
 * step 2 shows a tutorial popup.
 */
using UnityEngine;

public class Punch : MonoBehaviour {
	private float fuerza = 100;
	private Vector3 headDir;
	private Jugador jugador;
	bool golpe;
	float maxDamage = 4;
	int hitsCount;
	public int aux = 1;
	public int pressPunch;
	private int threshold = 5;
	bool startHits;
	GameObject txtCombo;
	public Shake shake;
	private GestorAnimaciones gestorAnimaciones;
	public Tutorial tutorial;
	public bool tuto;
	public Feet feet;
	int counter;
	// Use this for initialization
	void Start () {
		headDir = Vector3.zero;
		jugador = transform.parent.GetComponent<Jugador>();
		shake = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Shake>();
		gestorAnimaciones = GameObject.FindGameObjectWithTag("GestorAnimaciones").GetComponent<GestorAnimaciones>();
		feet = jugador.transform.FindChild("ColliderPie").GetComponent<Feet>();
		tutorial = GameObject.FindGameObjectWithTag("Tutorial").GetComponent<Tutorial>();
		// tuto is set only while tutorial step 2 is still 0, so the popup appears at most once per
		// completed step.
		if(tutorial.getPaso(2) == 0)
			tuto = true;
	}
	
	void VolveGolpe(){
		golpe = false;
	}
	
	void OnCollisionEnter2D(Collision2D coll){
		if(coll.gameObject.tag =="Jugador1" || coll.gameObject.tag == "Jugador2"){
			
			if(coll.gameObject.tag == "Jugador1" && jugador.golpeando && !golpe){
				coll.gameObject.GetComponent<Jugador>().gotDamage(jugador.punch/10f * maxDamage, true);
				Invoke("VolveGolpe", 0.1f);
				golpe = true;
				Hits();
			}
			if(coll.gameObject.tag == "Jugador2" && jugador.golpeando && !golpe){
				coll.gameObject.GetComponent<Jugador>().gotDamage(jugador.punch/10f * maxDamage, true);
				// Hits on Jugador2 keep the damage lock slightly longer (0.15 s) than hits on
				// Jugador1 (0.1 s).
				Invoke("VolveGolpe", 0.15f);
				golpe = true;	
				Hits();
				startHits = true;
				if(tuto && feet.tuto && this.gameObject.name == "bd1"){
					tuto = false;
					Invoke("ShowTutorial", 0.2f);
				}
			}
			ContactPoint2D contact = coll.contacts[0];
			headDir = coll.transform.position - transform.position;
			headDir.Normalize();
			// The y component is zeroed after normalizing, so the push is horizontal only. It is
			// weaker than fuerza when the players are at different heights.
			headDir.y = 0;
			coll.gameObject.GetComponent<Rigidbody2D>().AddForceAtPosition(headDir * fuerza, contact.point);
			headDir *= -1;
		}
	}

	void ShowTutorial(){
		GameObject ShowTuto = Instantiate<GameObject>(Resources.Load<GameObject>("Tutorial/TestTuto"));
		ShowTuto.transform.Find("txtInstruccion").GetComponent<LetraPorLetra>().RunAnimation("woow! you are a natural figther, hitting your opponent will reduce his health", 2);
		tutorial.setPaso(2);
		// Setting timeScale to 0 freezes the game until other code restores it.
		Time.timeScale = 0;
	}
	
	void Hits(){
		hitsCount++;
	}
	
	void Shake(){
		shake.ShakeHits();
	}
	
	/// <summary>
	/// TerminaCombo reschedules itself, and aux grows by one each pass. The combo holds only if
	/// hits keep pace. For example, 3 hits with aux 2 shows the combo text once and makes aux 3. If
	/// no more hits land, a later pass finds hitsCount below aux, resets it to 0 and sets aux back
	/// to 1, then 2 after the increment.
	/// </summary>
	void TerminaCombo(){	
		if(hitsCount >= aux && hitsCount > 1){
			print("Cuenta Combo");
			if(!txtCombo){
				txtCombo = (GameObject)Instantiate(Resources.Load("Experimentos/ComboHits"));
				gestorAnimaciones.Ordenar(txtCombo.gameObject);
				
				SoundManager.PlaySFX("combo", false, 0f, float.MaxValue, float.MaxValue, default(Vector3), (SoundManager.SongCallBack)null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
				Invoke("Shake", 0.2f);
			}
		}else{
			hitsCount = 0;
			aux = 1;
		}
		aux++;
		pressPunch = 0;
		// Cancelling first keeps only one pending TerminaCombo, even when checkCombo has scheduled
		// another.
		CancelInvoke("TerminaCombo");
		Invoke("TerminaCombo", 0.4f);
	}
	
	public void checkCombo(){
		// Only Jugador1 starts combo tracking. A check made while not punching clears the count at
		// once.
		if(jugador.gameObject.tag == "Jugador1"){
			if(jugador.golpeando){
				Invoke("TerminaCombo", 0.4f);
				
			}else{
				hitsCount = 0;
				aux = 1;
				print("FastReset Combo");
			}
		}
	}
}
