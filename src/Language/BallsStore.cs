/*
 * Runs a paged ball shop. Start reads the catalogue JSON, sorts its entries by unlock level into
 * arrayItems, and opens on the page that holds the saved choice. updateButtons redraws three slots
 * from two values: index, the first list position shown, and select, the highlighted position. It
 * looks up each entry's name, price and unlock level, and checks ownership in the comma-separated
 * "BallsAvance" pref. Arrow handlers move index by three and slot buttons move select. comprar
 * either buys the highlighted ball with "Points" or, when it is already owned, saves it as the
 * choice and closes the shop.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

using SimpleJSON;
using System.Collections.Generic;

public class BallsStore : MonoBehaviour {

	private JSONNode miJson;
	private JSONNode jSon;
	/// <summary>
	/// Loop bound for paging and slot display; read from the "BallsTotales" pref, not from the JSON
	/// count.
	/// </summary>
	private int totalItems;
	/// <summary>
	/// List position of the first slot on the current page; always a multiple of three.
	/// </summary>
	private int index;
	public SpriteRenderer s1;
	public SpriteRenderer s2;
	public SpriteRenderer s3;
	public SpriteRenderer btnIzq;
	public SpriteRenderer btnDer;
	public tk2dTextMesh txtPrecio1;
	public tk2dTextMesh txtPrecio2;
	public tk2dTextMesh txtPrecio3;
	public tk2dTextMesh txtP1;
	public tk2dTextMesh txtP2;
	public tk2dTextMesh txtP3;
	public tk2dTextMesh txtBtnBuy;
	public GameObject candado1;
	public GameObject candado2;
	public GameObject candado3;
	public GameObject candadoBuy;
	public GameObject mascara1;
	public GameObject felchaIzq;
	public GameObject flechaDer;
	/// <summary>
	/// Replaced in Start by the sprites loaded from the Resources folder "Balones"; it is indexed
	/// by JSON entry position.
	/// </summary>
	public Sprite[] sprites;
	/// <summary>
	/// Scratch array that each getComprados call overwrites.
	/// </summary>
	private string[] splitArray;
	/// <summary>
	/// Maps a list position to a JSON entry position, sorted by unlock level.
	/// </summary>
	private int[] arrayItems;
	/// <summary>
	/// List position of the highlighted ball; it may lie on a page other than the one shown.
	/// </summary>
	private int select;

	private jLevelSystem levelSystem;

	public AudioClip sClick;
	public AudioClip sFlecha;
	
	public GameObject itemCoin1;
	public GameObject itemCoin2;
	public GameObject itemCoin3;



	[Header(@"Idioma")]
	public tk2dTextMesh txtTitulo;	
	[Header(@"Idioma")]
	public tk2dTextMesh txtBack;	

	/// <summary>
	/// Plays whatever clip the AudioSource currently holds, so callers that want a particular sound
	/// assign the clip first.
	/// </summary>
	void playSound(){
		if (PlayerPrefs.GetInt("SoundEffects")==1) {
			GetComponent<AudioSource>().Play();
		}

	}
	// Use this for initialization
	void Start () {
		totalItems = PlayerPrefs.GetInt ("BallsTotales");
		arrayItems = new int[totalItems];
		sprites = Resources.LoadAll<Sprite> ("Balones");

		var store = gameObject.GetComponent<AllStores> ();
		miJson = JSON.Parse ( store.BallStore() );
		jSon = miJson["jStore"];

		orderPlayerByLevel ();

		// Rounds BallsSelect+1 up to a multiple of three and subtracts three, giving the start of
		// the page that holds it. For BallsSelect=4: 5/3=1, plus 1 because 5%3≠0, gives 2;
		// 2*3-3=3. That page shows positions 3 to 5.
		index =( ((PlayerPrefs.GetInt ("BallsSelect")+1)/3 + (((PlayerPrefs.GetInt ("BallsSelect")+1)%3 != 0) ? 1 : 0)) *3)-3;

		select = PlayerPrefs.GetInt ("BallsSelect");
		updateButtons ();


		levelSystem = GameObject.FindGameObjectWithTag ("LevelSystem").GetComponent<jLevelSystem>();

		txtTitulo.text =  (string)Idioma.instance.idioma ["store"] ["balls"];
		txtBack.text =  (string)Idioma.instance.idioma ["buttons"] ["back"];

		print ("Cual tengo seleccionado "+PlayerPrefs.GetInt("BallsSelected"));

		// The ball is only looked up in the "Game" scene, so ball stays null elsewhere and comprar
		// skips it.
		if (Application.loadedLevelName == "Game") {
			ball = GameObject.FindGameObjectWithTag("Balon").GetComponent<BalonCollisiones> ();
		}
			
		if (Application.loadedLevelName == "Home") {
			if (GameObject.FindGameObjectWithTag("PlayerDetails")) {
				tip = GameObject.FindGameObjectWithTag("PlayerDetails").GetComponent<PlayerDetails>();
			}

		}

		metricas = GameObject.FindGameObjectWithTag ("Metricas").GetComponent <Metricas> ();
	
	}

	/// <summary>
	/// Fills arrayItems so that list position 0 holds the entry with the lowest unlock level. For
	/// levels [5,0,5,2] the result is [1,3,0,2]. OrderBy is stable, so ties keep their JSON order.
	/// </summary>
	void orderPlayerByLevel(){
		int xIndex = 0;
		List<diccionario> lista = new List<diccionario>(); 
		for (int i =0; i<jSon.Count; i++) {
			diccionario dDiccionario = new diccionario();
			dDiccionario.id = i;					
			dDiccionario.leveltoUnlock = jSon[i]["LevelToUnlock"].AsInt;
			lista.Add(dDiccionario);
		}

		foreach (diccionario tt in lista.OrderBy(i=>i.leveltoUnlock)) {
			arrayItems[xIndex]=tt.id;
			xIndex++;
		}	
}




	/// <summary>
	/// Pairs a JSON entry position with its unlock level so the list can be sorted by level.
	/// </summary>
	public class diccionario
	{	
		public int id { get; set; }
		public int leveltoUnlock { get; set; }
	}



	/// <summary>
	/// Press handler: it shrinks the arrow to show the press and plays the arrow sound. uIzquierda
	/// undoes the scale and does the paging.
	/// </summary>
	public void dIzquierda(){
		GetComponent<AudioSource>().clip = sFlecha;
		playSound ();
		felchaIzq.gameObject.transform.localScale = new Vector2 (0.9f, 0.9f);
	}
	public void dDerecha(){
		GetComponent<AudioSource>().clip = sFlecha;
		playSound ();
		flechaDer.gameObject.transform.localScale = new Vector2 (0.9f, 0.9f);
	}
	/// <summary>
	/// Release handler. It pages back only when not already on the first page.
	/// </summary>
	public void uIzquierda(){
		felchaIzq.gameObject.transform.localScale = new Vector2 (1f, 1f);
		if (index > 0) {
			index -= 3;
			updateButtons ();

		}
	}
	public void uDerecha(){
		flechaDer.gameObject.transform.localScale = new Vector2 (1f, 1f);
		// Pages forward only while a later page has at least one item. With totalItems=7, index
		// goes 0, 3, 6 and then stops.
		if (totalItems > (index+3)) {
			index += 3;
			updateButtons ();		
		}
	}




	/// <summary>
	/// Reads the owned list afresh on every call and stores its piece count in "BallsCompradas" as
	/// a side effect. int.Parse throws on any piece that is not a number.
	/// </summary>
	bool getComprados(int id){
		bool isComprado = false;		
		splitArray = PlayerPrefs.GetString ("BallsAvance").Split (',');
		if (splitArray.Length > 0) {	
			PlayerPrefs.SetInt ("BallsCompradas", splitArray.Length);
		} else {
			PlayerPrefs.SetInt ("BallsCompradas", 1);
		}

		for (int i = 0; i<splitArray.Length; i++) {
			if (id == int.Parse (splitArray [i])) {
				isComprado = true;
				// Setting i to the length ends the loop after the first match.
				i = splitArray.Length;
			}
		}
		return isComprado;

	}


	/// <summary>
	/// Returns its argument when some entry's "Id" equals it, and 0 otherwise. The callers use the
	/// result as a list position.
	/// </summary>
	public int getId(int id){
		int idRetorno = 0;
		for (int i = 0; i<jSon.Count; i++) {
			JSONNode xnode = jSon [i];

			if (id == xnode ["Id"].AsInt) {
				idRetorno = xnode ["Id"].AsInt;
				i = jSon.Count;
			}
		}
		return idRetorno;
	}

	/// <summary>
	/// Same linear scan by "Id" as getId. It returns 0 when no entry matches, which reads as no
	/// unlock needed.
	/// </summary>
	public int getLevelToUnlock(int id){
		int idRetorno = 0;
		for (int i = 0; i<jSon.Count; i++) {
			JSONNode xnode = jSon [i];

			if (id == xnode ["Id"].AsInt) {
				idRetorno = xnode ["LevelToUnlock"].AsInt;
				i = jSon.Count;
			}
		}
		return idRetorno;
	}

	/// <summary>
	/// Returns 0 when no entry matches.
	/// </summary>
	public int getPrecio(int id){
		int idRetorno = 0;
		for (int i = 0; i<jSon.Count; i++) {
			JSONNode xnode = jSon [i];

			if (id == xnode ["Id"].AsInt) {
				idRetorno = xnode ["Precio"].AsInt;
				i = jSon.Count;
			}
		}
		return idRetorno;
	}

	/// <summary>
	/// Returns an empty string when no entry matches.
	/// </summary>
	public string getNombre(int id){
		string idRetorno = string.Empty;
		for (int i = 0; i<jSon.Count; i++) {
			JSONNode xnode = jSon [i];

			if (id == xnode ["Id"].AsInt) {
				idRetorno = xnode ["Name"];
				i = jSon.Count;
			}
		}
		return idRetorno;
	}


	/// <summary>
	/// Rebuilds the whole page from index, select and the current prefs, so it must run after any
	/// change to those.
	/// </summary>
	void updateButtons(){
		// The left arrow hides on the first page. The right arrow hides once index+3 reaches
		// totalItems, except on the first page, where it always shows.
		if (index == 0) {
			btnIzq.gameObject.SetActive(false);
			btnDer.gameObject.SetActive(true);
		} else {
			btnIzq.gameObject.SetActive(true);	
			if ((index+3) >= totalItems) {
				btnDer.gameObject.SetActive(false);
			} else {
				btnDer.gameObject.SetActive(true);	
			}
		}
		

		if (totalItems > index) {
			
			// The sprite index is the JSON entry position, so the loaded sprite order has to
			// follow the JSON entry order.
			s1.sprite = sprites [arrayItems [getId(index)]];
			// Slots 2 and 3 are hidden first and re-shown only if their item exists, so a last
			// page with one or two items shows blanks.
			s2.gameObject.transform.parent.gameObject.SetActive (false);
			s3.gameObject.transform.parent.gameObject.SetActive (false);

			txtP1.text = getNombre(arrayItems [getId(index)]);
			if (getComprados (arrayItems [getId(index)])) {
				// An owned item shows the localized "owned" label instead of a price, and its coin
				// icon is hidden.
				txtPrecio1.text = (string)Idioma.instance.idioma ["titles"] ["owned"];
				itemCoin1.SetActive(false);
			} else {
				txtPrecio1.text = getPrecio (arrayItems [getId(index)]).ToString ();
				itemCoin1.SetActive(true);
			}

			// The item is locked while the "Master" pref is below its unlock level, and the lock
			// shows that level.
			if (PlayerPrefs.GetInt("Master") < getLevelToUnlock(arrayItems [getId(index)])) {
				candado1.SetActive(true);
				candado1.GetComponent<Candado>().setlevelCandado(getLevelToUnlock(arrayItems [getId(index)]));

			}else{
				candado1.SetActive(false);			



			}
		}
		// Slot 2 re-shows itself, since slot 1 just hid it, and keeps slot 3 hidden until the next
		// check.
		if (totalItems > (index + 1)) {
			s2.gameObject.transform.parent.gameObject.SetActive (true);
			s2.sprite = sprites [arrayItems [getId(index + 1)]];
			s3.gameObject.transform.parent.gameObject.SetActive (false);

			txtP2.text = getNombre(arrayItems [getId(index + 1)]);
			if (getComprados (arrayItems [getId(index + 1)])) {
				txtPrecio2.text = (string)Idioma.instance.idioma ["titles"] ["owned"];
				itemCoin2.SetActive(false);
			} else {
				txtPrecio2.text = getPrecio (arrayItems [getId(index + 1)]).ToString ();
				itemCoin2.SetActive(true);
			}
			if (PlayerPrefs.GetInt("Master") < getLevelToUnlock(arrayItems [getId(index+1)])) {
				candado2.SetActive(true);
				candado2.GetComponent<Candado>().setlevelCandado(getLevelToUnlock(arrayItems [getId(index+1)]));

			}else{
				candado2.SetActive(false);			



			}
		}
		if (totalItems > (index + 2)) {
			s3.gameObject.transform.parent.gameObject.SetActive (true);
			s3.sprite = sprites [arrayItems [getId(index + 2)]];

			txtP3.text = getNombre(arrayItems [getId(index + 2)]);
			if (getComprados (arrayItems [getId(index + 2)])) {
				txtPrecio3.text = (string)Idioma.instance.idioma ["titles"] ["owned"];
				itemCoin3.SetActive(false);
			} else {
				txtPrecio3.text = getPrecio (arrayItems [getId(index + 2)]).ToString ();
				itemCoin3.SetActive(true);
			}
			if (PlayerPrefs.GetInt("Master") < getLevelToUnlock(arrayItems [getId(index+2)])) {
				candado3.SetActive(true);
				candado3.GetComponent<Candado>().setlevelCandado(getLevelToUnlock(arrayItems [getId(index+2)]));
			}else{
				candado3.SetActive(false);			
			}
		}
		// The highlight mask sits 0.1 units below the slot's sprite.
		float aPosicionY = -.1f;
		if (index == select) {
			mascara1.SetActive (true);
			mascara1.transform.position = new Vector2(s1.gameObject.transform.position.x,s1.gameObject.transform.position.y + aPosicionY);

			// The buy button shows a lock for a locked item, "select" for an owned item, and
			// otherwise the price.
			if (PlayerPrefs.GetInt("Master") < getLevelToUnlock(arrayItems [getId(index)])) {
				txtBtnBuy.text = string.Empty;
				candadoBuy.SetActive(true);
				candadoBuy.GetComponent<Candado>().setlevelCandado(getLevelToUnlock(arrayItems [getId(index)]));
			}else{
				if (getComprados (arrayItems [getId(index)])) {
					txtBtnBuy.text = (string)Idioma.instance.idioma ["buttons"] ["select"];
					candadoBuy.SetActive(false);
				} else {
					txtBtnBuy.text = getPrecio (arrayItems [getId(index)]).ToString ();
					candadoBuy.SetActive(false);
				}					


			}
		} else if (index + 1 == select) {
			mascara1.SetActive (true);
			mascara1.transform.position = new Vector2(s2.gameObject.transform.position.x,s2.gameObject.transform.position.y + aPosicionY);
			if (PlayerPrefs.GetInt("Master") < getLevelToUnlock(arrayItems [getId(index+1)])) {
				txtBtnBuy.text = string.Empty;
				candadoBuy.SetActive(true);
				candadoBuy.GetComponent<Candado>().setlevelCandado(getLevelToUnlock(arrayItems [getId(index+1)]));
			}else{
				if (getComprados (arrayItems [getId(index + 1)])) {
					txtBtnBuy.text = (string)Idioma.instance.idioma ["buttons"] ["select"];
					candadoBuy.SetActive(false);
				} else {
					txtBtnBuy.text = getPrecio (arrayItems [getId(index + 1)]).ToString ();
					candadoBuy.SetActive(false);
				}
			}
		} else if (index + 2 == select) {
			mascara1.SetActive (true);
			mascara1.transform.position = new Vector2(s3.gameObject.transform.position.x,s3.gameObject.transform.position.y + aPosicionY);

			if (PlayerPrefs.GetInt("Master") < getLevelToUnlock(arrayItems [getId(index+2)])) {
				txtBtnBuy.text = string.Empty;
				candadoBuy.SetActive(true);
				candadoBuy.GetComponent<Candado>().setlevelCandado(getLevelToUnlock(arrayItems [getId(index+2)]));
			}else{
				if (getComprados (arrayItems [getId(index + 2)])) {
					txtBtnBuy.text = (string)Idioma.instance.idioma ["buttons"]["select"];
					candadoBuy.SetActive(false);
				} else {
					txtBtnBuy.text = getPrecio (arrayItems [getId(index + 2)]).ToString ();
					candadoBuy.SetActive(false);
				}
			}
		} else {
			mascara1.SetActive (false);
		}


	}


	/// <summary>
	/// Highlights a slot on the current page without buying. The sound is whichever clip was
	/// assigned last.
	/// </summary>
	public void BtnPoder1(){
		playSound ();
		select = index;
		updateButtons ();
	}

	public void BtnPoder2(){
		playSound ();
		select = index + 1;
		updateButtons ();
	}

	public void BtnPoder3(){
		playSound ();
		select = index + 2;
		updateButtons ();


	}

	/// <summary>
	/// Gives the buy button a click sound, separate from the purchase itself.
	/// </summary>
	void dComprar(){
		GetComponent<AudioSource>().clip = sClick;
		playSound ();
	}
	/// <summary>
	/// A locked, unowned item does nothing. A successful buy keeps the shop open and highlights the
	/// new ball; a later call on the now-owned item selects it and closes the shop.
	/// </summary>
	void comprar(){
		if (!getComprados (arrayItems [select])) {
			if (PlayerPrefs.GetInt("Master") >= getLevelToUnlock(arrayItems [getId(select)])) {
				if (PlayerPrefs.GetInt ("Points") >= getPrecio (arrayItems [getId(select)])) {
					// Points are deducted before the item is recorded as owned.
					PlayerPrefs.SetInt ("Points", PlayerPrefs.GetInt ("Points") - getPrecio(arrayItems [getId(select)]));

					// Appends the entry position to the comma-separated owned list that
					// getComprados parses.
					PlayerPrefs.SetString ("BallsAvance", PlayerPrefs.GetString ("BallsAvance") + "," + arrayItems [getId(select)]);
					PlayerPrefs.SetInt ("BallsCompradas", PlayerPrefs.GetInt ("BallsCompradas") + 1);
					updateButtons ();


					// "BallsSelected" stores the entry position and "BallsSelect" the list
					// position. Start uses the latter to reopen on the right page.
					PlayerPrefs.SetInt ("BallsSelected", arrayItems [getId(select)]);
					PlayerPrefs.SetInt("BallsSelect",select);
					levelSystem.setLevel (9, 1, 1, 3);

					// Purchase metrics are sent as a coroutine on this object.
					StartCoroutine(metricas.Store_Purchase(getNombre(arrayItems [getId(select)]),getPrecio (arrayItems [getId(select)]).ToString()));

					FlurryManager.logEvent ("Compro Pelota",new Hashtable{ {"Nombre",getNombre(arrayItems [getId(select)])} });
					UnityEngine.Analytics.Analytics.CustomEvent("Compro_Pelota",new Dictionary<string, object>
						{							
							{ "Nombre", getNombre(arrayItems [getId(select)]) }
						});		


				} else {			
					
					// Short on points: the code logs the attempt and offers the coin store.
					FlurryManager.logEvent ("Intenta comprar sin dinero");
					UnityEngine.Analytics.Analytics.CustomEvent("Intenta_comprar_sin_dinero",new Dictionary<string, object>{});	

					alertaPoints ();
				}
			}
		} else {
			// Selecting an owned ball saves it and refreshes whichever of the player panel or the
			// in-game ball was found.
			PlayerPrefs.SetInt ("BallsSelected", arrayItems [getId(select)]);
			PlayerPrefs.SetInt("BallsSelect",select);
			if (tip) {
				tip.uTip ();
				print ("Send tip");
			}
			if (ball != null) {
				ball.setBall ();
			}
			// Closes the shop by destroying this object.
			DestroyObject(gameObject);
		}

	}


	/// <summary>
	/// Shows a yes/no dialog. Yes opens the coin store prefab and labels its screen for logging; no
	/// logs the cancellation.
	/// </summary>
	private void alertaPoints(){
		DialogManager.Instance.ShowSelectDialog((string)Idioma.instance.idioma ["alerts"] ["attention"], (string)Idioma.instance.idioma ["alerts"] ["coins"], (result) =>
			{
				if(result) {
					var store = (GameObject)Instantiate(Resources.Load("Prefabs/CoinsStore"));
					store.GetComponent<LogScreen>().screenName = "Balls Store";
					FlurryManager.logEvent ("Entra a tienda de monedas");
				}else {
					FlurryManager.logEvent ("Cancela intento de compra");
					UnityEngine.Analytics.Analytics.CustomEvent("Denego_entrada_a_a_tienda_de_monedas",new Dictionary<string, object>{});	

				}
			});
		
	}

	/// <summary>
	/// Set only in the "Game" scene.
	/// </summary>
	private BalonCollisiones ball;
	/// <summary>
	/// Public, so it can also be assigned in the Inspector. Start fills it in the "Home" scene only
	/// when a "PlayerDetails" object exists.
	/// </summary>
	public PlayerDetails tip;


	/// <summary>
	/// Found by the "Metricas" tag in Start; comprar needs it for the purchase coroutine.
	/// </summary>
	private Metricas metricas;

}
