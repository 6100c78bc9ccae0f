/*
 * Helpers for a ball store: checking whether a ball id is among the comma-separated ids saved
 * under BallsAvance, reading an item's price from a JSON store string, and testing whether stored
 * points cover a price. An affordable price only sets temp, while a short balance opens a prompt
 * offering the coin store.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System;
using System.Collections.Generic;

public class Tips : MonoBehaviour {

	public AllStores allStores;

	SimpleJSON.JSONNode miJson,jSon;
	int id;

	string[] splitArray;

	public bool temp;

	// Use this for initialization
	void Awake () {
		allStores = GameObject.FindGameObjectWithTag("Stores").GetComponent<AllStores>();
	}
	
	/*Es necistador de si un balon esta comprado o no*/
	public bool balonesComprados(int id){
		
		bool comprado = false;

		// Every entry must be an integer for int.Parse; for example "3,7" marks ids 3 and 7 as
		// bought and stores 2 under BallsCompradas.
		splitArray = PlayerPrefs.GetString("BallsAvance").Split(',');
		
		if(splitArray.Length > 0)
			PlayerPrefs.SetInt("BallsCompradas", splitArray.Length);
		else
			PlayerPrefs.SetInt("BallsCompradas", 1);
		
		for(int i=0; i < splitArray.Length; i ++){
			
			if(id == int.Parse(splitArray[i])){

				comprado = true;
				
				// Moving the index to the end stops the loop at the first match.
				i = splitArray.Length;
			}
		}
		
		return comprado;
	}
	
	/*Obtiene los puntos que cuesta el item segun su id*/
	public int Precio(string store, int id){
		
		// Expects a jStore array of objects with Id and Precio fields; an id with no match returns
		// 0.
		miJson = 	SimpleJSON.JSON.Parse(store);
		jSon =      miJson["jStore"];
		
		int precio = 0;
		
		for(int i = 0; i < jSon.Count; i++){
			
			SimpleJSON.JSONNode jStore =    jSon[i];
			
			if(id == jStore["Id"].AsInt){
				
				precio =      	jStore["Precio"].AsInt;
				
				i = jSon.Count;
			}
		}
		
		return precio;
	}
	
	public void ComprarCunsumible(int precio){
		if(PlayerPrefs.GetInt("Points") >= precio){
				
			// Only records that the balance is enough; no points are deducted here.
			temp = true;

		}else{

			alertaPoints();
	
		}   
	}
	
	void alertaPoints(){
		DialogManager.Instance.ShowSelectDialog(Idioma.instance.idioma["alerts"]["attention"], Idioma.instance.idioma["alerts"]["coins"], (bool result) => {
			
			if (result) {
				
				GameObject popgo =      (GameObject)Instantiate(Resources.Load("Prefabs/CoinsStore"));
				popgo.GetComponent<LogScreen>().screenName = "Balls Store";
				FlurryManager.logEvent("Entra a tienda de monedas");

			}else{
				FlurryManager.logEvent("Cancela intento de compra");
				var purchaseP = new Dictionary<string, object>();
				Analytics.CustomEvent("Denego_entrada_a_a_tienda_de_monedas", purchaseP);
			}
		});
	}
}
