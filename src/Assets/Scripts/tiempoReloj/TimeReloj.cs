using System;
using System.Text;
using System.Security;
using System.Security.Cryptography;

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Persistent life timer that gives one life for every NumMinutos elapsed since "timepoPerdio".
/// </summary>
public class TimeReloj : MonoBehaviour {

	int NumMinutos = 30; //number of minutes to restore a live;

	int NumSegundos = 60;
	int LimiteVidas = 5000;
	private DateTime tiempoActual;
	private TimeSpan time;
	private TimeSpan time24h;
	private GameObject popupRuleta;
	private bool fullLife;
	private bool executing;
	private bool test;
	private int fixRuleta;

	// Use this for initialization
	void Start () {

		NumMinutos = 30; //number of minutes to restore a live;
		
		NumSegundos = 60;
		LimiteVidas = 5000;
		if (!PlayerPrefs.HasKey ("vida")) {
			PlayerPrefs.SetInt("vida", LimiteVidas);
		}
		if (!PlayerPrefs.HasKey ("minutos")) {
			PlayerPrefs.SetInt("minutos", NumMinutos);
		}
		if (!PlayerPrefs.HasKey ("segundos")) {
			PlayerPrefs.SetInt("segundos", NumSegundos);
		}
		if(!PlayerPrefs.HasKey("timepoPerdio")){
			// Dates are written with DateTime.ToString and read back with DateTime.Parse, both in
			// the current culture.
			PlayerPrefs.SetString("timepoPerdio",DateTime.Now.ToString());
		}
		if(!PlayerPrefs.HasKey("limite_vida")){
			PlayerPrefs.SetInt("limite_vida",LimiteVidas);
		}

		restoreLifes ();
		// Keeps the timer alive across scene loads.
		DontDestroyOnLoad (this.gameObject);
	
	
}
	
	public void restoreLifes()
	{
		tiempoActual = DateTime.Now;
		time = tiempoActual - DateTime.Parse(PlayerPrefs.GetString("timepoPerdio"));
		
		// Full intervals elapsed: 95 minutes with NumMinutos 30 gives 3.
		int nMinute = (int)((time.TotalSeconds )/(NumMinutos*60f));
		if (nMinute >= 1)
		{
			// A gap this large jumps straight to LimiteVidas without moving timepoPerdio.
			if(nMinute >= LimiteVidas){
				
				PlayerPrefs.SetInt("vida",LimiteVidas);
			}else{
			// Each step adds at most one life, capped by limite_vida, and advances timepoPerdio by
			// NumMinutos. The partial interval carries over: 95 minutes gives 3 steps with 5
			// minutes left.
			for(int i = 1; i <=nMinute; i++){
				vidaAumenta();
			}
			}
		}
	}
	void OnApplicationPause(bool pauseStatus) {
		if (pauseStatus){
			print ("vida: "+PlayerPrefs.GetInt("vida")+" limite: "+PlayerPrefs.GetInt("limite_vida"));
		}else{
		}
		restoreLifes ();
	}
	private void vidaAumenta(){
		int vidas = PlayerPrefs.GetInt("vida");
		vidas++;
		
		if (vidas <= PlayerPrefs.GetInt("limite_vida")) {
			
			PlayerPrefs.SetInt("vida",vidas);
			
		}
		PlayerPrefs.SetString("timepoPerdio",DateTime.Parse(PlayerPrefs.GetString("timepoPerdio")).AddMinutes(NumMinutos).ToString());
		
	}

	private void habilitarRuleta(){
		fixRuleta = 0;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Application.loadedLevelName=="Iniciar" || Application.loadedLevelName=="Arcade" || Application.loadedLevelName=="Tournament"){
		// The roulette first appears once Siguiente reaches 4. After that it appears a day past
		// the date in "Ruleta", which must hold a parseable date. fixRuleta blocks re-entry until
		// habilitarRuleta clears it 0.3 s later.
		if(!PlayerPrefs.HasKey("ShowRuleta") && fixRuleta==0){
			if(PlayerPrefs.GetInt("Siguiente")>=4){
			fixRuleta = 1;	
				//ruleta
				PlayerPrefs.SetInt("ShowRuleta",1);
				if(popupRuleta==null){
					popupRuleta = Instantiate(Resources.Load("Ruleta")) as GameObject;
					popupRuleta.name = "Ruleta";
				
			}
				Invoke("habilitarRuleta",0.3f);		
		
			}
		
		}else{
			if(DateTime.Now > DateTime.Parse(PlayerPrefs.GetString("Ruleta")).AddDays(1) && fixRuleta==0 ){
				fixRuleta = 1;	
				if(popupRuleta==null){
					popupRuleta = Instantiate(Resources.Load("Ruleta")) as GameObject;
					popupRuleta.name = "Ruleta";
				
			}
				Invoke("habilitarRuleta",0.3f);	
			}
		}
		}
		
		// While lives are full the timestamp tracks now, so the countdown starts when a life is
		// lost.
		if(PlayerPrefs.GetInt("vida") >= PlayerPrefs.GetInt("limite_vida")){
			PlayerPrefs.SetString("timepoPerdio",DateTime.Now.ToString());
		}else{
		tiempoActual = DateTime.Now;
		time = tiempoActual - DateTime.Parse(PlayerPrefs.GetString("timepoPerdio"));
			
		// Countdown to the next life. With 40 min 15 s elapsed, minutos = 30 - 10 = 20 and
		// segundos = 60 - 15 = 45.
		int minutos = (int)(NumMinutos - (time.TotalMinutes)%NumMinutos);
			
			
		int segundos = (int)(60d - (time.TotalSeconds)%60d);
			PlayerPrefs.SetInt("minutos",minutos);
			PlayerPrefs.SetInt("segundos",segundos);
		// This runs every frame while lives are below the limit.
		restoreLifes ();
		}
	}
}
