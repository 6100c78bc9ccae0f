/*
 * Measures the time since a life was lost. Perdi1 stores the current time as a string, Contar
 * turns on the check, and Update parses that string every frame to get the elapsed TimeSpan.
 */
using UnityEngine;
using System.Security.Cryptography;
using System;
using System.Text;
using System.Security;

public class VidasTime : MonoBehaviour {
	private DateTime tiempoActual;
	private TimeSpan time;
	private bool faltanVidas;
	private int vidasFaltantes;
	// Use this for initialization
	void Start () {
	
	}
	private void Perdi1(){
		PlayerPrefs.SetString("timepoPerdio",DateTime.Now.ToString());
	}
	private void Contar(){
		faltanVidas = true;
	}
	// Update is called once per frame
	void Update () {
		if(faltanVidas){
			tiempoActual = DateTime.Now;
			// Parse must read the format that ToString wrote in Perdi1, so both depend on the
			// current culture.
			time = tiempoActual - DateTime.Parse(PlayerPrefs.GetString("timepoPerdio"));

			// Minutes is only the minutes component, from 0 to 59; for example, 90 minutes elapsed
			// gives 30.
			if(time.Minutes>=30*vidasFaltantes){
				
			}
			print ("Tiempo trancurrido "+time.Seconds);
			print ("Tiempo trancurrido "+time.Minutes);
		}
	}
}
