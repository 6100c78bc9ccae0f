/*
 * Drives a block-unlock menu whose buttons are named "1" or "2". Pressing a button shrinks it and
 * plays a sound; releasing restores its size and acts on its number. Option 1 passes a package
 * number, chosen from the parent object's name, to GestorDeCompras. Option 2 spends stored points:
 * it sets that block's PlayerPrefs flag, logs the purchase to Flurry and Unity Analytics, calls
 * Blockes.Verificar and then deducts the price. When points fall short, a dialog offers to open
 * the coin store instead.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections;
using System.Collections.Generic;


public class PurchaseBloques : MonoBehaviour {
	
	GestorDeCompras compras;

	int index;
	
	/// <summary>
	/// Point cost of one unlock through option 2, checked against and subtracted from the "Points"
	/// PlayerPrefs value.
	/// </summary>
	int precio = 12000;

	public Blockes bloques;
	
	public GameObject opcion1, opcion2, opcion3;
	
	// Use this for initialization
	void Start () {
		// Needs an object tagged "Compras" in the scene, since the lookup result is used without a
		// null check.
		compras = GameObject.FindGameObjectWithTag("Compras").GetComponent<GestorDeCompras>();

		opcion1.transform.localPosition = new Vector3(-2.24f, 1.15f, -3);
		opcion2.transform.localPosition = new Vector3(-0.07f, 1.15f, -3);
		
		opcion3.SetActive(true);
	}
	
	public void dPress(tk2dUIItem boton){
		
		SoundManager.PlaySFX("playerline");
		
		// Shrinks by 0.1 on press; uPress adds the same 0.1 back, so the two calls must stay
		// paired to keep the button's size.
		boton.transform.localScale = new Vector2(boton.transform.localScale.x - 0.1f, boton.transform.localScale.y - 0.1f);
	}
	
	public void uPress(tk2dUIItem boton){
		
		boton.transform.localScale = new Vector2(boton.transform.localScale.x + 0.1f, boton.transform.localScale.y + 0.1f);
		
		// Button names must parse as integers or int.Parse throws; numbers other than 1 and 2
		// match no case and do nothing.
		index = int.Parse(boton.name);
		
		switch(index)
		{
		
			case 1:
				// The parent's name picks the package: Bloque2 maps to 8 and each later block adds
				// one, up to Bloque7 at 13; any other name buys nothing.
				switch(gameObject.transform.parent.name)
				{
					case "Bloque2":
						compras.ComprarPaquete(8);
						break;
				
					case "Bloque3":
						compras.ComprarPaquete(9);
						break;
					
					case "Bloque4":
						compras.ComprarPaquete(10);
						break;
					
					case "Bloque5":
						compras.ComprarPaquete(11);
						break;
					
					case "Bloque6":
						compras.ComprarPaquete(12);
						break;
					
					case "Bloque7":
						compras.ComprarPaquete(13);
						break;
				}
				
				break;
				
			case 2:
				
				// Example: 15000 stored points passes this check and leaves 3000 after the
				// deduction below.
				if(PlayerPrefs.GetInt("Points") >= precio)
				{
					switch(gameObject.transform.parent.name)
					{
						case "Bloque2":
							PlayerPrefs.SetInt("bloque2", 1);
							FlurryManager.logEvent ("Compro bloque satisfactorio", new Hashtable {{"bloque", "2"}});

							var purchaseP2 = new Dictionary<string, object> {{"bloque",2}};
							Analytics.CustomEvent ("Compro bloque satisfactorio", purchaseP2);
							break;
						case "Bloque3":
							PlayerPrefs.SetInt("bloque3", 1);
							FlurryManager.logEvent ("Compro bloque satisfactorio", new Hashtable {{"bloque", "3"}});
							
							var purchaseP3 = new Dictionary<string, object> {{"bloque",3}};
							Analytics.CustomEvent ("Compro bloque satisfactorio", purchaseP3);
							break;
						
						case "Bloque4":
							PlayerPrefs.SetInt("bloque4", 1);
							FlurryManager.logEvent ("Compro bloque satisfactorio", new Hashtable {{"bloque", "4"}});
							
							var purchaseP4 = new Dictionary<string, object> {{"bloque",4}};
							Analytics.CustomEvent ("Compro bloque satisfactorio", purchaseP4);
							break;
						
						case "Bloque5":
							PlayerPrefs.SetInt("bloque5", 1);
							FlurryManager.logEvent ("Compro bloque satisfactorio", new Hashtable {{"bloque", "5"}});
							
							var purchaseP5 = new Dictionary<string, object> {{"bloque",5}};
							Analytics.CustomEvent ("Compro bloque satisfactorio", purchaseP5);
							break;
						
						case "Bloque6":
							PlayerPrefs.SetInt("bloque6", 1);
							FlurryManager.logEvent ("Compro bloque satisfactorio", new Hashtable {{"bloque", "6"}});

							var purchaseP6 = new Dictionary<string, object> {{"bloque",6}};
							Analytics.CustomEvent ("Compro bloque satisfactorio", purchaseP6);
							break;
						
						case "Bloque7":
							PlayerPrefs.SetInt("bloque7", 1);
							FlurryManager.logEvent ("Compro bloque satisfactorio", new Hashtable {{"bloque", "7"}});

							var purchaseP7 = new Dictionary<string, object> {{"bloque",7}};
							Analytics.CustomEvent ("Compro bloque satisfactorio", purchaseP7);
							break;
						
					}
					
					// Runs for any parent name, matched or not, and the points are deducted only
					// after this call.
					bloques.Verificar();
					
					PlayerPrefs.SetInt("Points", PlayerPrefs.GetInt("Points") - precio);
					
				}else{
	            	
					alertaPoints();
					
				}    
				
				break;
		}
	}
	
	void alertaPoints(){
		
		// Yes instantiates the CoinsStore prefab from Resources and labels its log screen as the
		// character store; no logs the refusal to Flurry and Analytics with an empty parameter
		// set.
		DialogManager.Instance.ShowSelectDialog(Idioma.instance.idioma["alerts"]["attention"], Idioma.instance.idioma["alerts"]["coins"], (bool result) => {
		
			if (result) {

				GameObject popgo =      (GameObject)Instantiate(Resources.Load("Prefabs/CoinsStore"));
				popgo.GetComponent<LogScreen>().screenName = "Character Store";
				FlurryManager.logEvent("Entra a tienda de monedas");

			}else{
				FlurryManager.logEvent("Cancela intento de compra");
				var purchaseP = new Dictionary<string, object>();
				Analytics.CustomEvent("Denego_entrada_a_a_tienda_de_monedas", purchaseP);
			}
		});
	}
	
	public void Cerrar(){
		// Only deactivates the menu object; it is not destroyed.
		gameObject.SetActive(false);
	}
}
