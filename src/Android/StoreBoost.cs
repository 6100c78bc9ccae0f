/*
 * Builds a scrollable boost store from a JSON catalogue kept in PlayerPrefs under "Consumibles",
 * and loads defaults the first time. Start parses that catalogue and a separate price table,
 * creates one button per entry, links the Ventajas helper and may begin a step-by-step tutorial.
 * Clicking a button either moves one unit of stock into the first free, unlocked slot and records
 * the id in ventajas.lista, or opens a PopBoost purchase pop-up when stock is zero. Stock lookups
 * scan entries by Id. setStock saves at once, while useStock changes only memory until saveJson
 * runs, as it does in Game.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;

public class StoreBoost : MonoBehaviour {

	/// <summary>
	/// Horizontal gap between store buttons, used both for the container width and for each
	/// button's x step.
	/// </summary>
	private float pandingX = 20f;
	public JSONNode json;
    public JSONNode jConsumible;
    public JSONNode jsonPrecio;
    public JSONNode jConsumiblePrecio;
    public Transform contenedor;
    public Transform objSlots;
    RectTransform tamanoContenedor;


    /// <summary>
    /// Never assigned here, so every button sits at y = 0.
    /// </summary>
    float posY;
    private float scrollWith;
    PopBoost popBoost;
	/// <summary>
	/// Running x position of the next button; starts at 12 and grows by button width plus pandingX.
	/// </summary>
	float posX = 12;

	ItemInfo item;

	public GameObject scroller;

	Ventajas ventajas;

	Tutorial tutorial;

	GameObject alerta;
	GameObject objTuto;
	GameObject objVentajas;
	GameObject mano;

	/// <summary>
	/// Tutorial stage, 0 to 5. 0 means idle or finished, and uStore and Game both branch on it.
	/// </summary>
	public int steps = 0;

	public Canvas canvas;

	void Start(){

		// default consumables data
        if (!PlayerPrefs.HasKey("Consumibles"))
        {
            // Written only when the key is absent, so later stock changes saved by saveJson
            // survive restarts.
            string infoJson = "{\"data\": {\"Consumibles\":[{\"Id\":\"0\",\"Nombre\":\"portero\",\"Stock\":\"1\",\"Paquetes\":[{\"precio\": \"3500\",\"Cantidad\":\"1\"},{\"precio\":\"20250\",\"Cantidad\":\"3\"},{\"precio\":\"60000\",\"Cantidad\":\"10\"},{\"precio\": \"2000\",\"Cantidad\":\"8\"}]},{\"Id\":\"1\",\"Nombre\":\"gol extra\",\"Stock\":\"2\",\"Paquetes\":[{\"precio\":\"1000\",\"Cantidad\":\"1\"},{\"precio\":\"2700\",\"Cantidad\":\"3\"},{\"precio\":\"8000\",\"Cantidad\":\"10\"},{\"precio\":\"2000\",\"Cantidad\":\"8\"}]},{\"Id\":\"2\",\"Nombre\":\"vel power\",\"Stock\":\"0\",\"Paquetes\":[{\"precio\":\"3000\",\"Cantidad\":\"1\"},{\"precio\":\"8100\",\"Cantidad\":\"3\"},{\"precio\":\"24000\",\"Cantidad\":\"10\"},{\"precio\":\"2000\",\"Cantidad\":\"8\"}]},{\"Id\":\"3\",\"Nombre\":\"power\",\"Stock\":\"0\",\"Paquetes\":[{\"precio\":\"500\",\"Cantidad\":\"1\"},{\"precio\":\"1350\",\"Cantidad\":\"3\"},{\"precio\":\"4000\",\"Cantidad\":\"10\"},{\"precio\": \"2000\",\"Cantidad\":\"8\"}]},{\"Id\":\"4\",\"Nombre\":\"upper cut\",\"Stock\":\"0\",\"Paquetes\":[{\"precio\": \"1000\",\"Cantidad\":\"1\"},{\"precio\":\"2700\",\"Cantidad\":\"3\"},{\"precio\": \"8000\",\"Cantidad\":\"10\"},{\"precio\":\"2000\",\"Cantidad\":\"8\"}]},{\"Id\":\"5\",\"Nombre\":\"pared\",\"Stock\":\"0\",\"Paquetes\":[{\"precio\":\"2500\",\"Cantidad\":\"1\"},{\"precio\":\"6750\",\"Cantidad\":\"3\"},{\"precio\":\"20000\",\"Cantidad\":\"10\"},{\"precio\":\"2000\",\"Cantidad\":\"8\"}]},{\"Id\":\"6\",\"Nombre\":\"escudo\",\"Stock\":\"0\",\"Paquetes\":[{\"precio\":\"5000\",\"Cantidad\":\"1\"},{\"precio\":\"13500\",\"Cantidad\":\"3\"},{\"precio\":\"40000\",\"Cantidad\":\"10\"},{\"precio\":\"2000\",\"Cantidad\":\"8\"}]},{\"Id\":\"7\",\"Nombre\":\"max jump\",\"Stock\":\"0\",\"Paquetes\":[{\"precio\":\"1500\",\"Cantidad\":\"1\"},{\"precio\":\"4500\",\"Cantidad\":\"3\"},{\"precio\":\"12000\",\"Cantidad\":\"10\"},{\"precio\":\"2000\",\"Cantidad\":\"8\"}]},{\"Id\":\"8\",\"Nombre\":\"max speed\",\"Stock\":\"0\",\"Paquetes\":[{\"precio\":\"2000\",\"Cantidad\":\"1\"},{\"precio\":\"5400\",\"Cantidad\":\"3\"},{\"precio\":\"16000\",\"Cantidad\":\"10\"},{\"precio\":\"2000\",\"Cantidad\":\"8\"}]}]}}";
            PlayerPrefs.SetString("Consumibles", infoJson);
        }

        // Rebuilt from this literal on every Start and never saved. getPrecio reads it through the
        // precio1 to precio3 keys.
        string simpleDataP = "{\"data\": {\"Consumibles\":[{\"Id\":\"0\",\"precio1\":\"2500\",\"precio2\":\"6700\",\"precio3\":\"20000\"},{\"Id\":\"1\",\"precio1\":\"300\",\"precio2\":\"800\",\"precio3\":\"2400\"},{\"Id\":\"2\",\"precio1\":\"1000\",\"precio2\":\"2700\",\"precio3\":\"8000\"},{\"Id\":\"3\",\"precio1\":\"150\",\"precio2\":\"400\",\"precio3\":\"1200\"},{\"Id\":\"4\",\"precio1\":\"300\",\"precio2\":\"800\",\"precio3\":\"2400\"},{\"Id\":\"5\",\"precio1\":\"800\",\"precio2\":\"2100\",\"precio3\":\"6400\"},{\"Id\":\"6\",\"precio1\":\"1500\",\"precio2\":\"4000\",\"precio3\":\"12000\"},{\"Id\":\"7\",\"precio1\":\"500\",\"precio2\":\"1300\",\"precio3\":\"4000\"},{\"Id\":\"8\",\"precio1\":\"700\",\"precio2\":\"1800\",\"precio3\":\"5600\"}]}}";
        jsonPrecio = JSON.Parse(simpleDataP);

        jConsumiblePrecio = jsonPrecio["data"]["Consumibles"];

		// converts to JSON object
		json = JSON.Parse(PlayerPrefs.GetString("Consumibles"));
		
		// gets consumibles array
		jConsumible = json["data"]["Consumibles"];
		print("Info Json "+ jConsumible.ToString());

        // Width budget of 120 per item plus 25. With the 9 default entries: 25 + 9 × 120 = 1105.
        scrollWith = 25 + (jConsumible.Count * (100 + pandingX));
        tamanoContenedor = contenedor.GetComponent<RectTransform>();
        tamanoContenedor.sizeDelta = new Vector2(scrollWith,0);


        for (int i = 0; i < jConsumible.Count; i++) {
            AddBoost(i);  
        }

		// Reuses an existing Ventajas object if one is in the scene, otherwise instantiates the
		// prefab. The store assumes the object carries a Ventajas component.
		objVentajas = GameObject.Find("Ventajas");
		if (!objVentajas) {
			objVentajas = Instantiate(Resources.Load<GameObject>("Boost/Ventajas"));
		}
		ventajas = objVentajas.GetComponent<Ventajas>();

		objTuto = GameObject.FindGameObjectWithTag ("Tutorial");

		if (objTuto) {
			tutorial = objTuto.GetComponent<Tutorial> ();
			// Tutorial step 6 at 0 means this store tutorial has not been shown yet.
			if (tutorial.getPaso (6) == 0) {
				SendTuto ();
			}
		}
		
		// Renders the canvas through the main camera, so the world-positioned alert and hand can
		// sit among the UI.
		canvas.renderMode = RenderMode.ScreenSpaceCamera;
		canvas.worldCamera = Camera.main;
	}

	/// <summary>
	/// Advances the tutorial one stage per call. Stage 0 just steps to 1 and recurses, so the first
	/// call acts as stage 1.
	/// </summary>
	public void SendTuto(){
		if (steps == 0) {
			steps++;
			SendTuto ();
		} else if (steps == 1) {
			objTuto = GameObject.FindGameObjectWithTag ("Tutorial");
			if (objTuto) {
				tutorial = objTuto.GetComponent<Tutorial> ();

				// After the alert appears, setPaso(6) marks the tutorial as shown, so later Starts
				// skip it.
				if (tutorial.getPaso (6)==0) {
					alerta = Instantiate (Resources.Load<GameObject> ("Tutorial/TestTutoVs"));
					alerta.transform.position = new Vector3 (-2.87f, 0.84f, -9.3f);
					alerta.transform.FindChild ("txtInstruccion").GetComponent<LetraPorLetra> ().sBoost = this;
					alerta.transform.FindChild ("txtInstruccion").GetComponent<LetraPorLetra> ().RunAnimation ("select \"goal keeper\"  boost",7);
					steps++;
					tutorial.setPaso (6);

					// steps is already 2 here, so Mano points the hand at the first button.
					Mano ();
				}
			}
		} else if (steps == 2) {
			// Stages 3 to 5 use alerta without checking it; only this stage guards against a
			// missing alert.
			if (alerta) {
				alerta.transform.FindChild ("txtInstruccion").GetComponent<LetraPorLetra> ().RunAnimation ("\"boosts\" gives you\n better chances to win\nbut it is hard to\ncollect them",7);
				alerta.transform.FindChild ("txtInstruccion").GetComponent<LetraPorLetra> ().QuitHand ();
				steps++;
			}
			if (mano) {
				DestroyObject (mano);
			}
		} else if (steps == 3) {
			alerta.transform.FindChild ("txtInstruccion").GetComponent<LetraPorLetra> ().RunAnimation ("for now\nyou can select up to\n3 boost",7);
			steps++;
		} else if (steps == 4) {
			alerta.transform.FindChild ("txtInstruccion").GetComponent<LetraPorLetra> ().RunAnimation ("select \"1+ goal\" boost",7);
			steps++;
			Mano ();
		} else if (steps == 5) {
				alerta.transform.FindChild ("txtInstruccion").GetComponent<LetraPorLetra> ().RunAnimation ("well done\npress done",7);
			alerta.transform.FindChild ("txtInstruccion").GetComponent<LetraPorLetra> ().QuitHand ();
			// Resetting to 0 unblocks Game and lifts the click restrictions in uStore.
			steps = 0;
			print ("Finaliza");
			if (mano) {
				DestroyObject (mano);
			}
		}
	}

	/// <summary>
	/// Creates the pointing hand once, then places it by stage. At 2 it points at x = -3.19 (the
	/// first button), and at 5 it moves to x = -1.74.
	/// </summary>
	void Mano(){
		if (!mano) {
			mano = Instantiate (Resources.Load<GameObject> ("Tutorial/mano"));
			mano.transform.GetChild (0).gameObject.GetComponent<Animator> ().enabled = false;
			mano.transform.GetChild (0).gameObject.GetComponent<AnimMano> ().StartAnimation ();
			mano.transform.position = new Vector3 (-3.19f, -2);
			mano.transform.rotation = Quaternion.Euler (0,0,269);
		}
		if (steps == 2) {
			
			mano.transform.position = new Vector3 (-3.19f, -2);
			mano.transform.rotation = Quaternion.Euler (0, 0, 269);
		} else if (steps == 5) {
			mano.SetActive (true);
			mano.transform.position = new Vector3 (-1.74f, -2);
			mano.transform.rotation = Quaternion.Euler (0, 0, 269);
		}
	}


	void AddBoost(int id){
		print("Boost");
		// Each button is a copy of the Boost/0 prefab; the item picture comes from
		// Boost/Items/{id}.
		GameObject boost = (GameObject)Instantiate(Resources.Load	("Boost/0"));

		// assigns to boost selectabel its proper image
		boost.GetComponent<Button>().image.sprite =  Resources.Load<Sprite>("Boost/Items/"+id);

		// gives boost button proper name
		boost.name = id.ToString();
		RectTransform tamano = boost.GetComponent<RectTransform>();
		boost.transform.parent = contenedor.transform;

		// Example for a 100-wide button: first at x 12, next at 132, then 252.
		tamano.anchoredPosition = new Vector2(posX,posY);

		posX += boost.GetComponent<RectTransform>().rect.width + pandingX;

		tamano.localScale = new Vector3(1,1,1);

		// The lambda captures this button, so each listener passes its own Button to uStore.
		boost.GetComponent<Button>().onClick.AddListener(() => {uStore(boost.GetComponent<Button>()); } );

		item = boost.GetComponent<ItemInfo>();
		item.boostStore = this;
		item.id = id;
		item.txtCantidad.text = getStock(id).ToString();
        item.cantidad =getStock(id);

	}



	public void uStore(Button boton){
		print ("Click "+boton.name);
		print ("Click Spte "+steps);
		ItemInfo itemInf = boton.GetComponent<ItemInfo> ();
		int id = itemInf.id;
		
		// While the alert exists, clicks are ignored at stages 0, 1 and 4. At stage 2 only id 0
		// passes, and at stage 5 only ids 0 and 1. Stage 3 is unrestricted.
		if (alerta && steps == 0) {
			return;
		}

		if (alerta && steps == 1) {
			return;
		}

		if (alerta && (steps == 2 && id > 0)) {
			return;
		}

		if (alerta && steps == 4) {
			return;
		}

		if (alerta && (steps == 5 && id >1)) {
			return;
		}

		// A permitted click at stage 2 or 5 also advances the tutorial before the normal store
		// action runs.
		if (steps == 2) {
			SendTuto ();
		} else if (steps == 5) {
			SendTuto ();
		}

		SoundManager.PlaySFX ("playerline");

		if (getStock (id) > 0) {
			// Uses the first slot that is neither filled nor locked and returns right after. If
			// every slot is taken, nothing is used.
			foreach(Transform i in objSlots){
				Slots slots = i.gameObject.GetComponent<Slots> ();
				if (!slots.added && !slots.locked) {
					slots.image.sprite = Resources.Load<Sprite> ("Boost/Items/" + id);
					slots.added = true;
					slots.store = this;
					slots.item = itemInf;
					slots.id = id;
					// Passing -1 subtracts one unit. Default example: stock "1" for id 0 becomes
					// "0", so the next click opens the purchase pop-up.
					useStock (id, -1,itemInf);
					if (ventajas) {
						ventajas.lista.Add (id);
					}
					return;
				}
			}
		} else {
			// With no stock, the pop-up receives this store and the button so it can offer
			// packages for that id.
			GameObject objPopBoost = (GameObject)Instantiate(Resources.Load ("Boost/PopBoost"));
			objPopBoost.name = "boost";
			popBoost = objPopBoost.GetComponent<PopBoost>();
			popBoost.store = this;
			popBoost.item = boton.gameObject;
			popBoost.CargarImagenes (int.Parse(boton.name));
		}

	}

	// returns Precio for corresponding object
	// pasar index + lvl
	public int getPrecio (int id, int index) {
		// Returns 0 when no entry has the id.
		int cantidad = 0;

		for (int i = 0; i < jConsumiblePrecio.Count; i++) {
			JSONNode temp = jConsumiblePrecio[i];
			if (id == temp["Id"].AsInt) {
				// index is zero-based while the keys start at 1: getPrecio(0, 1) reads precio2,
				// which is 6700 for Id 0.
				cantidad = temp["precio"+(index+1).ToString()].AsInt; 
				// Setting i to Count ends the loop at the first matching Id. The other lookups
				// below use the same pattern.
				i = jConsumiblePrecio.Count;
			}
		}
		
		return cantidad;

	}

	public int getCantidad (int id, int index) {
		int cantidad = 0;

		for (int i = 0; i < jConsumible.Count; i++) {
			JSONNode temp = jConsumible[i];
			if (id == temp ["Id"].AsInt) {
				// Reads the package at the given position in Paquetes. For Id 0 with index 2 the
				// default is 10.
				cantidad = temp["Paquetes"][index]["Cantidad"].AsInt;
				i = jConsumible.Count;
			}
		}

		return cantidad;
	}

	// returns power name in string form by searching for its Id 
	public string getNombre (int id) {
		// Stays empty when no entry has the id.
		string nombre = string.Empty;

		for (int i = 0; i < jConsumible.Count; i++) {
			JSONNode temp = jConsumible[i];
			if (id == temp ["Id"].AsInt) {
				nombre = temp ["Nombre"].Value;
				i = jConsumible.Count;
			}
		}

		return nombre;
	}

	// add a desired quantity to a power's stock
	public void setStock (int id, int cantidad) {
		// Adds cantidad to the stored stock and persists the whole catalogue right away.
		print ("Set Id  "+id +" la cantidad "+cantidad);
		int stock = 0;

		for (int i = 0; i < jConsumible.Count; i++) {
			JSONNode item_selected = jConsumible [i];

			if (id == item_selected ["Id"].AsInt) {
				stock = item_selected ["Stock"].AsInt + cantidad;
				item_selected ["Stock"] = stock.ToString ();
				i = jConsumible.Count;
			}
		}

		saveJson ();
	}




	/// <summary>
	/// Same stock arithmetic as setStock, but without saving. It also refreshes the button's count
	/// and text.
	/// </summary>
	public void useStock (int id, int cantidad ,ItemInfo itemInf ) {
		int stock = 0;

		for (int i = 0; i < jConsumible.Count; i++) {
			JSONNode item_selected = jConsumible [i];

			if (id == item_selected ["Id"].AsInt) {
				stock = item_selected ["Stock"].AsInt + cantidad;
				item_selected ["Stock"] = stock.ToString ();
				i = jConsumible.Count;
			}
		}

		itemInf.cantidad = getStock (id);
		itemInf.txtCantidad.text = getStock (id).ToString();

		// A positive amount returns a unit to stock, so its id is removed from ventajas.lista.
		if (cantidad > 0 && ventajas) {
			ventajas.lista.Remove (id);
		}
	}

	// acces objects stock
	public int getStock (int id) {
		int cantidad = 0;

		for (int i = 0; i < jConsumible.Count; i++) {
			JSONNode temp = jConsumible[i];
			if (id == temp ["Id"].AsInt) {
				cantidad = temp ["Stock"].AsInt;
				i = jConsumible.Count;
			}
		}

		return cantidad;
	}

	void Update(){
		

		// Keyboard diagnostics: o prints the three prices and i the first three package sizes of
		// id 0, u prints stock of id 5, and p lists ventajas.lista.
		if (Input.GetKeyDown("o")) {
			print ("dato obtenido "+getPrecio(0,0));
			print ("dato obtenido1 "+getPrecio(0,1));
			print ("dato obtenido2 "+getPrecio(0,2));
		}
		if (Input.GetKeyDown("i")) {
			print ("dato obtenido "+getCantidad(0,0));
			print ("dato obtenido1 "+getCantidad(0,1));
			print ("dato obtenido2 "+getCantidad(0,2));
		}
		if (Input.GetKeyDown("u")) {
			print ("dato obtenido "+getStock(5));
		}
		if (Input.GetKeyDown ("p")) {
			foreach(int playerId in ventajas.lista){
				print ("Goles "+playerId);
			}
		}

	}

	/// <summary>
	/// Serialises the root node, which contains jConsumible, so all in-memory stock changes are
	/// stored together.
	/// </summary>
	void saveJson(){
		PlayerPrefs.SetString("Consumibles",json.ToString());
		print ("Dato guardado  "+ jConsumible.ToString ());
	}

	public void dGame(){
		SoundManager.PlaySFX ("Play");
	}

	public void Game(){
		print ("Pasos "+steps);
		// Leaving is refused while the tutorial is mid-sequence.
		if (steps != 0) {
			return;
		}
		if (tutorial) {
			if (tutorial.getPaso (6) == 0) {
				
				tutorial.setPaso (6);
			}
			if (alerta) {
				DestroyObject (alerta);
			}
		}
		// guarda en el json		
		saveJson();
    	// Saving happens before hand-off, so the stock used by filled slots is persisted before
    	// Ventajas.Temp runs.
    	ventajas.Temp();
    	gameObject.SetActive(false);
    	// Restores normal game speed as the store closes.
    	Time.timeScale = 1;
	}


}
