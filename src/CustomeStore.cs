/*
 * Runs a paged costume shop that shows three costumes at a time. Start reads the item count and
 * the saved selection from PlayerPrefs, parses the store JSON, and builds arrayItems by sorting
 * entry positions by LevelToUnlock. updateButtons then fills the three slots starting at index,
 * using that order. The arrow handlers move index in steps of three, and the slot buttons set
 * select. comprar either buys the selected costume, deducting Points and appending to the
 * comma-separated CostumesAvance list, or, if it is already owned, saves it as the chosen costume,
 * asks scene objects to refresh the player and destroys the shop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SimpleJSON;

public class CustomeStore : MonoBehaviour
{
	/// <summary>
	/// miJson is the parsed root. jSon is its "jStore" array, which every lookup method scans.
	/// </summary>
	private JSONNode miJson;
	private JSONNode jSon;
	/// <summary>
	/// Read from CostumesTotales; it sizes arrayItems and bounds paging. It must be at least
	/// jSon.Count, or orderPlayerByLevel writes past the end of arrayItems.
	/// </summary>
	private int totalItems;
	/// <summary>
	/// Display position of the first slot on the current page; Start and the arrows keep it a
	/// multiple of three.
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
	public Sprite[] sprites;
	private string[] splitArray;
	/// <summary>
	/// Maps a display position to a jStore entry position, ordered by ascending LevelToUnlock.
	/// </summary>
	private int[] arrayItems;
	/// <summary>
	/// Display position of the highlighted slot, saved as CostumeSelect when a costume is bought or
	/// chosen.
	/// </summary>
	private int select;
	private jLevelSystem levelSystem;
	public AudioClip sClick;
	public AudioClip sFlecha;
	public GameObject itemCoin1;
	public GameObject itemCoin2;
	public GameObject itemCoin3;
	private GameObject arcade;
	[Header("Idioma")]public tk2dTextMesh txtTitulo;
	[Header("Idioma")]public tk2dTextMesh txtBack;
	/// <summary>
	/// Pairs an entry's position in jStore with its unlock level so the entries can be sorted.
	/// </summary>
	public class diccionario { 
		public int id{get;set;}
		public int leveltoUnlock{get;set;}
	}

	/// <summary>
	/// Plays whatever clip is currently on the AudioSource, and only when the SoundEffects pref is
	/// 1, so callers assign the clip first.
	/// </summary>
	private void playSound(){
		if(PlayerPrefs.GetInt("SoundEffects") == 1){
			GetComponent<AudioSource>().Play ();
		}
	}

	/// <summary>
	/// Found in Start; customizePlayer is looked up only in the Game scene and home only in Home,
	/// so either may stay null.
	/// </summary>
	private CrearPersonajes customizePlayer;
	private Home home;
	private Stores store;
	private Metricas metricas;

	// Use this for initialization
	void Start ()
	{
		totalItems = PlayerPrefs.GetInt ("CostumesTotales");
		arrayItems = new int[totalItems];
		sprites = Resources.LoadAll<Sprite> ("UniformesTienda");
		string fuente = GetComponent<AllStores> ().CostumeStore ();
		miJson = JSON.Parse (fuente);
		jSon = miJson ["jStore"];

		// Must run before updateButtons, which reads arrayItems for every slot.
		orderPlayerByLevel ();
		// Computes the 1-based page holding the saved selection as ceil((CostumeSelect+1)/3). For
		// CostumeSelect 4: 5/3 = 1, and 5%3 = 2 is nonzero, so nIndex is 2 and index becomes 3, a
		// page showing positions 3 to 5. For CostumeSelect 2: 3/3 = 1 and the remainder is 0, so
		// index is 0.
		int nIndex = (PlayerPrefs.GetInt ("CostumeSelect") + 1) / 3;
		nIndex = (((PlayerPrefs.GetInt ("CostumeSelect") + 1) % 3) == 0 ? 0 : 1) + nIndex;

		index = (nIndex * 3) - 3;

		select = PlayerPrefs.GetInt ("CostumeSelect");
		updateButtons ();
		levelSystem = GameObject.FindGameObjectWithTag ("LevelSystem").GetComponent<jLevelSystem> ();

		txtTitulo.text = (string)Idioma.instance.idioma ["store"] ["costumes"];
		txtBack.text = (string)Idioma.instance.idioma ["buttons"] ["back"];

		if (Application.loadedLevelName == "Game") {
			customizePlayer = GameObject.FindGameObjectWithTag ("IniciarJuego").GetComponent<CrearPersonajes> ();
		}
		store = GameObject.FindGameObjectWithTag ("Store").GetComponent<Stores> ();
		if (Application.loadedLevelName == "Home") {
			home = GameObject.FindGameObjectWithTag ("Home").GetComponent<Home> ();
		}
		metricas = GameObject.FindGameObjectWithTag ("Metricas").GetComponent<Metricas> ();
	}

	/// <summary>
	/// Uses LINQ OrderBy, which is stable, so entries with equal LevelToUnlock keep their JSON
	/// order. The local index shadows the field and only counts write positions.
	/// </summary>
	void orderPlayerByLevel(){
		int index = 0;
		List<diccionario> array = new List<diccionario>();
		for (int i = 0; i < jSon.Count; i++) {
			diccionario dicPlayer = new diccionario ();
			dicPlayer.id = i;
			dicPlayer.leveltoUnlock = jSon [i] ["LevelToUnlock"].AsInt;
			array.Add (dicPlayer);
		}
		var sdict = array.OrderBy(i =>i.leveltoUnlock);
		foreach (var i in sdict) {
			arrayItems [index] = i.id;
			index++;
		}
	}

	/// <summary>
	/// Press handler for the left arrow: plays the arrow clip and shrinks the arrow to 90% as
	/// feedback. uIzquierda restores the size.
	/// </summary>
	public void dIzquierda ()
	{
		GetComponent<AudioSource> ().clip = sFlecha;
		playSound();
		felchaIzq.gameObject.transform.localScale = new Vector2 (0.9f, 0.9f);
	}

	public void dDerecha ()
	{
		GetComponent<AudioSource> ().clip = sFlecha;
		playSound();
		flechaDer.gameObject.transform.localScale = new Vector2 (0.9f, 0.9f);
	}

	public void uIzquierda ()
	{
		felchaIzq.gameObject.transform.localScale = new Vector2 (1f, 1f);
		// The guard keeps index from going below zero on the first page.
		if (index > 0) {
			index -= 3;
			updateButtons();
		}
	}

	public void uDerecha ()
	{
		flechaDer.gameObject.transform.localScale = new Vector2 (1f, 1f);
		// Advances only if the next page has at least one item. With totalItems 7 and index 3, 7 >
		// 6, so index becomes 6 and a single slot is shown.
		if (totalItems > index + 3) {
			index += 3;
			updateButtons();
		}
	}

	/// <summary>
	/// Splits CostumesAvance on commas and reports whether id is one of the pieces. Each call also
	/// writes the piece count to CostumesCompradas. The loop exits early by setting i to the array
	/// length.
	/// </summary>
	bool getComprados(int id){
		bool isCompared = false;
		splitArray = PlayerPrefs.GetString ("CostumesAvance").Split (',');
		if(splitArray.Length > 0){
			PlayerPrefs.SetInt ("CostumesCompradas", splitArray.Length);
		}else{
			PlayerPrefs.SetInt ("CostumesCompradas", 1);
		}
		for (int i = 0; i < splitArray.Length; i++) {
			if(id == int.Parse(splitArray[i])){
				isCompared = true;
				i = splitArray.Length;
			}
		}
		return isCompared;
	}

	/// <summary>
	/// Returns the Id field of the entry whose Id equals the argument, which is the argument itself
	/// when such an entry exists; otherwise it returns 0. For example, getId(4) gives 4 if some
	/// entry has Id 4.
	/// </summary>
	public int getId(int id){
		int precio = 0;
		for (int i = 0; i < jSon.Count; i++) {
			JSONNode temp = jSon [i];
			if(id == temp ["Id"].AsInt){
				precio = temp ["Id"].AsInt;
				i = jSon.Count;
			}
		}
		return precio;
	}

	/// <summary>
	/// Linear scan by Id that returns 0 when no entry matches; getPrecio and getNombre work the
	/// same way, returning 0 and an empty string respectively.
	/// </summary>
	public int getLevelToUnlock(int id){
		int precio = 0;
		for (int i = 0; i < jSon.Count; i++) {
			JSONNode temp = jSon [i];
			if(id == temp ["Id"].AsInt){
				precio = temp ["LevelToUnlock"].AsInt;
				i = jSon.Count;
			}
		}
		return precio;
	}
	
	public int getPrecio(int id){
		int precio = 0;
		for (int i = 0; i < jSon.Count; i++) {
			JSONNode temp = jSon [i];
			if(id == temp ["Id"].AsInt){
				precio = temp ["Precio"].AsInt;
				i = jSon.Count;
			}
		}
		return precio;
	}

	public string getNombre(int id){
		string nombre = string.Empty;
		for (int i = 0; i < jSon.Count; i++) {
			JSONNode temp = jSon [i];
			if(id == temp ["Id"].AsInt){
				nombre = temp ["Name"];
				i = jSon.Count;
			}
		}
		return nombre;
	}

	/// <summary>
	/// Refreshes the arrow visibility, the three slots and the highlight and buy button from index,
	/// select and the saved prefs.
	/// </summary>
	private void updateButtons ()
	{
		if (index == 0) {
			btnIzq.gameObject.SetActive (false);
			btnDer.gameObject.SetActive (true);
		} else {
			btnIzq.gameObject.SetActive (true);
			// Hides the right arrow once this page reaches the end. With totalItems 6 and index 3,
			// 6 >= 6 hides it.
			if (index + 3 >= totalItems) {
				btnDer.gameObject.SetActive (false);
			} else {
				btnDer.gameObject.SetActive (true);
			}
		}

		// Each slot resolves its costume as arrayItems[getId(position)] and uses that for the
		// sprite, the price, the owned check and the lock.
		if (totalItems > index) {
			s1.sprite = sprites [arrayItems[getId(index)]];
			// Slots two and three are hidden first, so the blocks below re-enable only the slots
			// that have an item.
			s2.gameObject.transform.parent.gameObject.SetActive (false);
			s3.gameObject.transform.parent.gameObject.SetActive (false);
			// On the first page, slot one's name comes from the localized store table, keyed by
			// the Name of the entry whose Id is 0. Other pages show the sorted entry's Name
			// directly.
			if (index == 0) {
				txtP1.text = (string)Idioma.instance.idioma["store"] [getNombre (index)];
				print ("Valor de Index" + index);
			} else {
				txtP1.text = getNombre (arrayItems[getId(index)]);
			}

			if (getComprados (arrayItems[getId(index)])) {
				txtPrecio1.text = (string)Idioma.instance.idioma["titles"] ["owned"];
				itemCoin1.SetActive(false);
			} else {
				txtPrecio1.text = getPrecio (arrayItems[getId(index)]).ToString ();
				itemCoin1.SetActive(true);
			}
			// The lock appears when the Master level is below the costume's unlock level, and the
			// Candado is told which level to display.
			if (PlayerPrefs.GetInt ("Master") >= getLevelToUnlock (arrayItems[getId(index)])) {
				candado1.SetActive(false);
			} else {
				candado1.SetActive(true);
				candado1.GetComponent<Candado> ().setlevelCandado (getLevelToUnlock (arrayItems[getId(index)]));
			}
		}

		if (totalItems > index + 1) {
			s2.gameObject.transform.parent.gameObject.SetActive (true);
			s2.sprite = sprites [arrayItems[getId(index + 1)]];
			s3.gameObject.transform.parent.gameObject.SetActive (false);
			txtP2.text = getNombre (arrayItems[getId(index + 1)]);
			if (getComprados (arrayItems[getId(index + 1)])) {
				txtPrecio2.text = (string)Idioma.instance.idioma["titles"] ["owned"];
				itemCoin2.SetActive(false);
			} else {
				txtPrecio2.text = getPrecio (arrayItems[getId(index + 1)]).ToString ();
				itemCoin2.SetActive(true);
			}
			if (PlayerPrefs.GetInt ("Master") >= getLevelToUnlock (arrayItems[getId(index + 1)])) {
				candado2.SetActive(false);
			} else {
				candado2.SetActive(true);
				candado2.GetComponent<Candado> ().setlevelCandado (getLevelToUnlock(arrayItems[getId(index + 1)]));
			}
		}

		if (totalItems > index + 2) {
			s3.gameObject.transform.parent.gameObject.SetActive (true);
			s3.sprite = sprites [arrayItems[getId(index + 2)]];
			txtP3.text = getNombre (arrayItems[getId(index + 2)]);
			if (getComprados (arrayItems[getId(index + 2)])) {
				txtPrecio3.text = (string)Idioma.instance.idioma["titles"] ["owned"];
				itemCoin3.SetActive(false);
			} else {
				txtPrecio3.text = getPrecio (arrayItems[getId(index + 2)]).ToString ();
				itemCoin3.SetActive(true);
			}
			if (PlayerPrefs.GetInt ("Master") >= getLevelToUnlock (arrayItems[getId(index +2)])) {
				candado3.SetActive(false);
			} else {
				candado3.SetActive(true);
				candado3.GetComponent<Candado> ().setlevelCandado (getLevelToUnlock(arrayItems[getId(index + 2)]));
			}
		}
		// The mask sits 0.1 below the highlighted sprite, at z -1.
		float yPosition = -0.1f;
		// The highlight and buy button update only when select falls on the current page. The
		// button shows an empty label with a lock if the costume is level-locked, the select label
		// if it is owned, and otherwise the price.
		if (index == select) {
			mascara1.SetActive (true);
			mascara1.transform.position = new Vector3 (s1.gameObject.transform.position.x, s1.gameObject.transform.position.y + yPosition, -1);
			if(PlayerPrefs.GetInt ("Master") < getLevelToUnlock(arrayItems[getId(index)])){
				txtBtnBuy.text = string.Empty;
				candadoBuy.SetActive(true);
				candadoBuy.GetComponent<Candado>().setlevelCandado(getLevelToUnlock(arrayItems[getId(index)]));
			}else if (getComprados (arrayItems[getId(index)])) {
				txtBtnBuy.text = (string)Idioma.instance.idioma["buttons"] ["select"];
				candadoBuy.SetActive(false);
			} else {
				txtBtnBuy.text = getPrecio (arrayItems[getId(index)]).ToString ();
				candadoBuy.SetActive (false);
			}
		} else if (index + 1 == select) {
			mascara1.SetActive (true);
			mascara1.transform.position = new Vector3 (s2.gameObject.transform.position.x, s2.gameObject.transform.position.y + yPosition, -1);
			if(PlayerPrefs.GetInt ("Master") < getLevelToUnlock(arrayItems[getId(index + 1)])){
				txtBtnBuy.text = string.Empty;
				candadoBuy.SetActive(true);
				candadoBuy.GetComponent<Candado>().setlevelCandado(getLevelToUnlock(arrayItems[getId(index + 1)]));
			}else if (getComprados (arrayItems[getId(index + 1)])) {
				txtBtnBuy.text = (string)Idioma.instance.idioma["buttons"] ["select"];
				candadoBuy.SetActive(false);
			} else {
				txtBtnBuy.text = getPrecio (arrayItems[getId(index + 1)]).ToString ();
				candadoBuy.SetActive(false);
			}
		} else if (index + 2 == select) {
			mascara1.SetActive (true);
			mascara1.transform.position = new Vector3 (s3.gameObject.transform.position.x, s3.gameObject.transform.position.y + yPosition, -1);
			if(PlayerPrefs.GetInt ("Master") < getLevelToUnlock(arrayItems[getId(index + 2)])){
				txtBtnBuy.text = string.Empty;
				candadoBuy.SetActive(true);
				candadoBuy.GetComponent<Candado>().setlevelCandado(getLevelToUnlock(arrayItems[getId(index + 2)]));
			}else if (getComprados (arrayItems[getId(index + 2)])) {
				txtBtnBuy.text = (string)Idioma.instance.idioma["buttons"] ["select"];
				candadoBuy.SetActive(false);
			} else {
				txtBtnBuy.text = getPrecio (arrayItems[getId(index + 2)]).ToString ();
				candadoBuy.SetActive(false);
			}
		} else {
			mascara1.SetActive (false);
		}
	}

	/// <summary>
	/// The three slot buttons set select to the slot's display position on this page and redraw.
	/// </summary>
	public void BtnPoder1 ()
	{
		playSound();
		select = index;
		updateButtons ();
	}

	public void BtnPoder2 ()
	{
		playSound();
		select = index + 1;
		updateButtons ();
	}

	public void BtnPoder3 ()
	{
		playSound();
		select = index + 2;
		updateButtons ();
	}

	/// <summary>
	/// Plays the click clip; the purchase itself happens in comprar.
	/// </summary>
	void dComprar ()
	{
		GetComponent<AudioSource> ().clip = sClick;
		playSound();
	}

	/// <summary>
	/// The ownership test indexes arrayItems with select directly, while the level, price and saved
	/// id go through getId(select).
	/// </summary>
	void comprar ()
	{
		if (!getComprados (arrayItems[select])) {
			// If the Master level is below the unlock level, the call does nothing.
			if (PlayerPrefs.GetInt ("Master") >= getLevelToUnlock (arrayItems[getId(select)])) {
				if (PlayerPrefs.GetInt ("Points") >= getPrecio (arrayItems[getId(select)])) {
					PlayerPrefs.SetInt ("Points", PlayerPrefs.GetInt ("Points") - getPrecio (arrayItems[getId(select)]));
					// Appends ",id" to CostumesAvance, which getComprados later splits back apart.
					PlayerPrefs.SetString ("CostumesAvance", PlayerPrefs.GetString ("CostumesAvance") + "," + arrayItems[getId(select)]);
					PlayerPrefs.SetInt ("CostumesCompradas", PlayerPrefs.GetInt ("CostumesCompradas") + 1);
					// Redraws after the append so the slot shows the owned label instead of the
					// price.
					updateButtons ();
					PlayerPrefs.SetInt ("CostumeSelected", arrayItems[getId(select)]);
					PlayerPrefs.SetInt ("CostumeSelect", select);

					levelSystem.setLevel (7, 1, 1, 3);
					StartCoroutine (metricas.Store_Purchase (getNombre (arrayItems[getId(select)]), getPrecio (arrayItems[getId(select)]).ToString ()));
					FlurryManager.logEvent ("Compro Uniforme", new Hashtable () {{"Nombre", getNombre (arrayItems[getId(select)])}});
					UnityEngine.Analytics.Analytics.CustomEvent ("Compro_Uniforme", new Dictionary<string, object> {
						{"Nombre", getNombre (arrayItems[getId(select)])}
					});
				} else {
					FlurryManager.logEvent ("Intenta comprar sin dinero");
					UnityEngine.Analytics.Analytics.CustomEvent ("Intenta_comprar_sin_dinero", new Dictionary<string, object> ());
					alertaPoints ();
				}
			}
		} else {
			PlayerPrefs.SetInt ("CostumeSelected", arrayItems[getId(select)]);
			PlayerPrefs.SetInt ("CostumeSelect", select);

			if (Application.loadedLevelName == "Arcade") {
				// The Arcade object is cached after the first successful Find.
				if (!arcade) {
					arcade = GameObject.Find ("Arcade");
				}
				if (arcade) {
					arcade.GetComponent<Arcade> ().setPlayer ();
				}
			}

			// Each listener is refreshed only if it was found, so the same method works in the
			// Game, Home, Arcade and store scenes.
			if (customizePlayer != null) {
				customizePlayer.CustomizePlayer ();
			}
			if (store != null) {
				store.LoadPlayer ();
			}
			if (Application.loadedLevelName == "Home" && home) {
				home.ModPlayer ();
			}
			// Destroys the shop's own object once the chosen costume has been applied.
			DestroyObject (this.gameObject);
		}
	}

	/// <summary>
	/// Shows a yes/no dialog. Yes instantiates the coins store prefab and sets its LogScreen
	/// screenName; no only logs analytics events.
	/// </summary>
	void alertaPoints ()
	{
		DialogManager.Instance.ShowSelectDialog ((string)Idioma.instance.idioma["alerts"] ["attention"], (string)Idioma.instance.idioma["alerts"] ["coins"], delegate(bool result) {
			if (result) {
				GameObject store = Object.Instantiate (Resources.Load ("Prefabs/CoinsStore"))as GameObject;
				store.GetComponent<LogScreen> ().screenName = "Custome Store";
				FlurryManager.logEvent ("Entra a tienda de monedas");
			} else {
				FlurryManager.logEvent ("Cancela intento de compra");
				UnityEngine.Analytics.Analytics.CustomEvent ("Denego_entrada_a_a_tienda_de_monedas", new Dictionary<string, object> ());
			}
		});
	}
}
