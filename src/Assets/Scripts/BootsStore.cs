/*
 * Runs a paged shop for boot items. Start reads the catalogue JSON from the AllStores component
 * and sorts item positions by unlock level into arrayItems. It then opens on the page that holds
 * the saved selection and draws it. Each page shows three slots starting at index: the arrow
 * handlers move index by three, the BtnPoder handlers move select, and each is followed by
 * updateButtons, which redraws sprites, names, prices, locks and the highlight mask. Ownership,
 * points, level and selection are read from and written to PlayerPrefs. comprar either buys the
 * highlighted item, offers the coin store when points fall short, or equips an owned item and
 * closes the shop.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using SimpleJSON;
using UnityEngine.Analytics;

public class BootsStore : MonoBehaviour {
	/// <summary>
	/// Whole parsed catalogue; after Start only its jStore array, kept in jSon, is read.
	/// </summary>
	private JSONNode miJson;
	private JSONNode jSon;
	/// <summary>
	/// Item count saved under BootsTotales; it sizes arrayItems and bounds paging, separately from
	/// jSon.Count.
	/// </summary>
	private int totalItems;

	/// <summary>
	/// Sorted-list position of the first slot on the current page; it stays a multiple of three
	/// because Start derives it from a whole page and paging changes it only by three.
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
	/// Replaced in Start by the UniformesTachones resources and indexed with values taken from
	/// arrayItems.
	/// </summary>
	public Sprite[] sprites;
	private string[] splitArray;
	/// <summary>
	/// Catalogue positions of the jSon entries in ascending LevelToUnlock order, filled by
	/// orderPlayerByLevel.
	/// </summary>
	private int[] arrayItems;
	/// <summary>
	/// Sorted-list position of the highlighted item; it can lie on a page other than the one shown
	/// and starts from the saved BootsSelect.
	/// </summary>
	private int select;
	private jLevelSystem levelSystem;
	public AudioClip sClick;
	public AudioClip sFlecha;
	public GameObject itemCoin1;
	public GameObject itemCoin2;
	public GameObject itemCoin3;

	[Header ("Idioma")]
	public tk2dTextMesh txtTitulo;
	[Header ("Idioma")]
	public tk2dTextMesh txtBack;
	private Metricas metricas;
	private CrearPersonajes customizePlayer;
	/// <summary>
	/// Plays whatever clip is currently on the AudioSource, and only when the SoundEffects
	/// preference is 1, so callers that need a given sound assign the clip first.
	/// </summary>
	private void playSound(){
		if (PlayerPrefs.GetInt ("SoundEffects") == 1) {
			GetComponent<AudioSource> ().Play ();
		}
	}
	// Use this for initialization
	void Start () {
		
		// arrayItems and jSon must be ready before orderPlayerByLevel and updateButtons read them,
		// so loading comes first.
		totalItems = PlayerPrefs.GetInt ("BootsTotales");
		arrayItems = new int[totalItems];
		sprites = Resources.LoadAll<Sprite> ("UniformesTachones");
		string strJson = this.GetComponent<AllStores> ().BootStore ();
		miJson = JSON.Parse (strJson);
		jSon = miJson ["jStore"];

		orderPlayerByLevel ();

		// The page is (BootsSelect + 1) / 3 rounded up, and index is that page's first slot. With
		// BootsSelect 4, 5 / 3 gives 1 and the remainder 2 adds one, so the page is 2 and index is
		// 3. With BootsSelect 2 the division is exact, the page is 1 and index is 0.
		int page = (PlayerPrefs.GetInt ("BootsSelect") + 1) / 3;
		page = page + (((PlayerPrefs.GetInt ("BootsSelect") + 1) % 3) != 0 ? 1 : 0);
		index = (page * 3) - 3;
		select = PlayerPrefs.GetInt ("BootsSelect");
		updateButtons ();
		levelSystem = GameObject.FindGameObjectWithTag ("LevelSystem").GetComponent<jLevelSystem> ();

		txtTitulo.text = (string)Idioma.instance.idioma ["store"] ["boots"];
		txtBack.text = (string)Idioma.instance.idioma ["buttons"] ["back"];

		// A CrearPersonajes is looked up only in the Game scene; elsewhere customizePlayer stays
		// null and comprar skips the player refresh.
		if (Application.loadedLevelName == "Game") {
			customizePlayer = GameObject.FindGameObjectWithTag ("IniciarJuego").GetComponent<CrearPersonajes> ();
		}

		metricas = GameObject.FindGameObjectWithTag("Metricas").GetComponent<Metricas>();
	}

	/// <summary>
	/// Pairs each jSon position with its LevelToUnlock, then writes the positions into arrayItems
	/// by ascending level; OrderBy keeps equal levels in catalogue order. For levels 5, 1, 3 at
	/// positions 0, 1, 2, arrayItems becomes 1, 2, 0.
	/// </summary>
	private void orderPlayerByLevel(){
		int cont = 0;



		List<diccionario> List1 = new List<diccionario> ();

		for( int i = 0; i < jSon.Count; i++ ){



			diccionario entity = new diccionario ();

			entity.id = i;
			entity.leveltoUnlock = jSon [i] ["LevelToUnlock"].AsInt;

			List1.Add (entity);

		}



		foreach (diccionario i in List1.OrderBy(i => i.leveltoUnlock)) {
			this.arrayItems [cont++] = i.id;

		}



	}

	/// <summary>
	/// Holds one catalogue position and its unlock level so orderPlayerByLevel can sort positions
	/// by level.
	/// </summary>
	public class diccionario{
		public int id {get; set;}
		public int leveltoUnlock {get; set;}
	}

	/// <summary>
	/// Press-down handler for the left arrow: plays the arrow clip and shrinks the arrow to 0.9,
	/// and the release handler restores the scale.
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
	/// Release handler: restores the arrow's scale and moves back one page unless already on the
	/// first.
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
		// Moves forward only when at least one item lies past the current page's three slots.
		if (totalItems > (index + 3)) {
			index += 3;
			updateButtons ();
		}
	}

	/// <summary>
	/// Reports whether id appears in the comma-separated BootsAvance list and, as a side effect,
	/// stores the list's entry count as BootsCompradas. Every entry must parse as an integer, since
	/// int.Parse throws on anything else.
	/// </summary>
	private bool getComprados(int id){
		bool compradas = false;
		splitArray = PlayerPrefs.GetString("BootsAvance").Split(',');
		if (splitArray.Length > 0) {
			PlayerPrefs.SetInt ("BootsCompradas",splitArray.Length);
		} else {
			PlayerPrefs.SetInt ("BootsCompradas",1);
		}
		for (int i = 0; i < splitArray.Length; i++) {
			if (id == int.Parse (splitArray [i])) {
				compradas = true;
				// Setting i to the length ends the loop after the first match.
				i = splitArray.Length;
			}	
		}
		return compradas;
	}
	/// <summary>
	/// Linear search of jSon by the Id field; it returns the matching Id, which equals the
	/// argument, or 0 when no entry has it.
	/// </summary>
	public int getId(int id){
		int j = 0;
		for (int i = 0; i < jSon.Count; i++) {
			JSONNode datos = jSon [i];
			if (id == datos ["Id"].AsInt) {
				j = datos ["Id"].AsInt;
				i = jSon.Count;
			}
		}

		return j;
	}
	/// <summary>
	/// Same search as getId but returns the entry's LevelToUnlock, or 0 when no entry matches.
	/// </summary>
	public int getLevelToUnlock(int id){
		int j = 0;
		for (int i = 0; i < jSon.Count; i++) {
			JSONNode datos = jSon [i];
			if (id == datos ["Id"].AsInt) {
				j = datos ["LevelToUnlock"].AsInt;
				i = jSon.Count;
			}
		}
		return j;
	}

	/// <summary>
	/// Same search returning the entry's Precio, or 0 when no entry matches.
	/// </summary>
	public int getPrecio(int id){
		int j = 0;
		for (int i = 0; i < jSon.Count; i++) {
			JSONNode datos = jSon [i];
			if (id == datos ["Id"].AsInt) {
				j = datos ["Precio"].AsInt;
				i = jSon.Count;
			}
		}
		return j;
	}
	/// <summary>
	/// Translates the matching entry's Name through the store language table; the result is an
	/// empty string when no entry has the Id.
	/// </summary>
	public string getNombre(int id){
		string j = string.Empty;
		for (int i = 0; i < jSon.Count; i++) {
			JSONNode datos = jSon [i];
			if (id == datos ["Id"].AsInt) {
				j = (string)Idioma.instance.idioma ["store"] [(string)datos["Name"]];
				i = jSon.Count;
			}
		}
		return j;
	}

	/// <summary>
	/// Redraws the page from index in three steps: arrow visibility, then the three slots, then the
	/// highlight and buy button. Each slot's value is arrayItems[getId(position)], which serves
	/// both as the sprite index and as the Id for the name, price, owned and lock lookups.
	/// </summary>
	private void updateButtons(){
		// The left arrow is hidden on the first page; the right arrow is hidden once this page
		// reaches the last item.
		if (index == 0) {
			btnIzq.gameObject.SetActive (false);
			btnDer.gameObject.SetActive (true);
		} else {
			btnIzq.gameObject.SetActive (true);
			if(index + 3 >= totalItems){
				btnDer.gameObject.SetActive (false);
			}else{
				btnDer.gameObject.SetActive (true);
			}
		}
		// Each filled slot hides the slots after it, and the next filled slot shows itself again,
		// so a last page shows only its items. With totalItems 7 and index 6, only slot 1 stays
		// visible.
		if (totalItems > index) {
			s1.sprite = sprites [arrayItems[getId(index)]];
			s2.gameObject.transform.parent.gameObject.SetActive (false);
			s3.gameObject.transform.parent.gameObject.SetActive (false);
			txtP1.text = getNombre (arrayItems[getId(index)]);
			if (getComprados (arrayItems[getId(index)])) {
				txtPrecio1.text = (string)Idioma.instance.idioma ["titles"] ["owned"];
				itemCoin1.SetActive (false);
			} else {
				txtPrecio1.text = getPrecio (arrayItems[getId(index)]).ToString ();
				itemCoin1.SetActive (true);
			}
			// A slot is locked while the Master level is below the item's unlock level, and the
			// lock is given that level to display.
			if (PlayerPrefs.GetInt ("Master") < getLevelToUnlock (arrayItems[getId(index)])) {
				candado1.SetActive (true);
				candado1.GetComponent<Candado> ().setlevelCandado (getLevelToUnlock (arrayItems[getId(index)]));
			} else {
				candado1.SetActive (false);
			}



		}
		if (totalItems > (index + 1)) {
			s2.gameObject.transform.parent.gameObject.SetActive (true);
			s2.sprite = sprites [arrayItems[getId(index+1)]];
			s3.gameObject.transform.parent.gameObject.SetActive (false);
			txtP2.text = getNombre (arrayItems[getId(index+1)]);
			if (getComprados (arrayItems[getId(index+1)])) {
				txtPrecio2.text = (string)Idioma.instance.idioma ["titles"] ["owned"];
				itemCoin2.SetActive (false);
			} else {
				txtPrecio2.text = getPrecio (arrayItems[getId(index+1)]).ToString ();
				itemCoin2.SetActive (true);
			}
			if (PlayerPrefs.GetInt ("Master") < getLevelToUnlock (arrayItems[getId(index+1)])) {
				candado2.SetActive (true);
				candado2.GetComponent<Candado> ().setlevelCandado (getLevelToUnlock (arrayItems[getId(index+1)]));
			} else {
				candado2.SetActive (false);
			}

		}
		if (totalItems > (index + 2)) {
			s3.gameObject.transform.parent.gameObject.SetActive (true);
			s3.sprite = sprites [arrayItems[getId(index+2)]];
			txtP3.text = getNombre (arrayItems[getId(index+2)]);
			if (getComprados (arrayItems[getId(index+2)])) {
				txtPrecio3.text = (string)Idioma.instance.idioma ["titles"] ["owned"];
				itemCoin3.SetActive (false);
			} else {
				txtPrecio3.text = getPrecio (arrayItems[getId(index+2)]).ToString ();
				itemCoin3.SetActive (true);
			}
			if (PlayerPrefs.GetInt ("Master") < getLevelToUnlock (arrayItems[getId(index+2)])) {
				candado3.SetActive (true);
				candado3.GetComponent<Candado> ().setlevelCandado (getLevelToUnlock (arrayItems[getId(index+2)]));
			} else {
				candado3.SetActive (false);
			}

		}
		// When select is on this page, the mask moves over that slot's sprite, 0.1 lower and at z
		// -1. The buy button then shows a lock with no text, the select label when owned, or the
		// price. Otherwise the mask is hidden and the button text is left unchanged.
		float offset = -.1f;
		if (index == select) {
			mascara1.SetActive (true);
			mascara1.transform.position = new Vector3 (s1.gameObject.transform.position.x,s1.gameObject.transform.position.y + offset,-1);
			if (PlayerPrefs.GetInt ("Master") < getLevelToUnlock(arrayItems[getId(index)])) {
				txtBtnBuy.text = string.Empty;
				candadoBuy.SetActive (true);
				candadoBuy.GetComponent<Candado> ().setlevelCandado (getLevelToUnlock (arrayItems[getId(index)]));
			} else if (getComprados (arrayItems[getId(index)])) {
				txtBtnBuy.text = (string)Idioma.instance.idioma ["buttons"] ["select"];
				candadoBuy.SetActive (false);
			} else {
				txtBtnBuy.text = getPrecio (arrayItems[getId(index)]).ToString ();
				candadoBuy.SetActive (false);
			}
		} else if ((index + 1) == select) {
			mascara1.SetActive (true);
			mascara1.transform.position = new Vector3 (s2.gameObject.transform.position.x,s2.gameObject.transform.position.y + offset, -1);
			if (PlayerPrefs.GetInt ("Master") < getLevelToUnlock(arrayItems[getId(index + 1)])) {
				txtBtnBuy.text = string.Empty;
				candadoBuy.SetActive (true);
				candadoBuy.GetComponent<Candado> ().setlevelCandado (getLevelToUnlock (arrayItems[getId(index + 1)]));
			} else if (getComprados (arrayItems[getId(index + 1)])) {
				txtBtnBuy.text = (string)Idioma.instance.idioma ["buttons"] ["select"];
				candadoBuy.SetActive (false);
			} else {
				txtBtnBuy.text = getPrecio (arrayItems[getId(index + 1)]).ToString ();
				candadoBuy.SetActive (false);
			}
		} else if ((index + 2) == select) {
			mascara1.SetActive (true);
			mascara1.transform.position = new Vector3 (s3.gameObject.transform.position.x,s3.gameObject.transform.position.y + offset, -1);
			if (PlayerPrefs.GetInt ("Master") < getLevelToUnlock(arrayItems[getId(index + 2)])) {
				txtBtnBuy.text = string.Empty;
				candadoBuy.SetActive (true);
				candadoBuy.GetComponent<Candado> ().setlevelCandado (getLevelToUnlock (arrayItems[getId(index + 2)]));
			} else if (getComprados (arrayItems[getId(index + 2)])) {
				txtBtnBuy.text = (string)Idioma.instance.idioma ["buttons"] ["select"];
				candadoBuy.SetActive (false);
			} else {
				txtBtnBuy.text = getPrecio (arrayItems[getId(index + 2)]).ToString ();
				candadoBuy.SetActive (false);
			}
		} else {
			mascara1.SetActive (false);
		}
	}

	/// <summary>
	/// Slot taps only move the highlight and redraw; buying and equipping happen in comprar.
	/// </summary>
	public void BtnPoder1(){
		playSound ();
		select = index;
		updateButtons ();
	}

	public void BtnPoder2(){
		playSound ();
		select = index+1;
		updateButtons ();
	}

	public void BtnPoder3(){
		playSound ();
		select = index+2;
		updateButtons ();
	}
	/// <summary>
	/// Switches the AudioSource to the click clip before playing it.
	/// </summary>
	private void dComprar() {
		GetComponent<AudioSource>().clip = sClick;
		playSound ();
	}
	/// <summary>
	/// Acts on the highlighted item. An unowned item is bought only when Master reaches its unlock
	/// level and Points cover its price, while a still-locked item gets no response. An owned item
	/// is saved as equipped, the in-game player is refreshed, and the shop object is destroyed.
	/// </summary>
	private void comprar() {
		if (!getComprados(arrayItems[select])) {
			if (PlayerPrefs.GetInt ("Master") >= getLevelToUnlock(arrayItems[getId(select)])) {
				if (PlayerPrefs.GetInt ("Points") >= getPrecio (arrayItems[getId(select)])) {
					// Payment deducts the price, appends the item to BootsAvance with a leading
					// comma, adds one to BootsCompradas, and saves the item and slot as the
					// current selection.
					PlayerPrefs.SetInt ("Points",PlayerPrefs.GetInt ("Points") - getPrecio (arrayItems[getId(select)]));

					PlayerPrefs.SetString("BootsAvance",PlayerPrefs.GetString("BootsAvance") + "," + arrayItems[getId(select)]);
					PlayerPrefs.SetInt ("BootsCompradas", PlayerPrefs.GetInt ("BootsCompradas") + 1);
					// Redraws after BootsAvance is updated, so the slot now reads as owned.
					updateButtons ();
					PlayerPrefs.SetInt ("BootsSelected", arrayItems[getId(select)]);
					PlayerPrefs.SetInt ("BootsSelect", select);
					levelSystem.setLevel (8,1,1,3);

					StartCoroutine( metricas.Store_Purchase( getNombre (arrayItems[getId(select)]),getPrecio (arrayItems[getId(select)]).ToString()));
					FlurryManager.logEvent("Compro Tachones", new Hashtable {
						{ "Nombre",getNombre (arrayItems[getId(select)]) }
					} );
					Analytics.CustomEvent("Compro_Tachones", new Dictionary<string, object>
						{
							{ "Nombre", getNombre (arrayItems[getId(select)])}
						});

				} else {
					// Short of points: the attempt is logged and the player is offered the coin
					// store.
					FlurryManager.logEvent("Intenta comprar sin dinero");
					Analytics.CustomEvent("Intenta_comprar_sin_dinero", new Dictionary<string, object>
						{
						});
					alertaPoints ();
				}
			}
		} else {
			PlayerPrefs.SetInt ("BootsSelected", arrayItems[getId(select)]);
			PlayerPrefs.SetInt ("BootsSelect", select);
			// Refreshes the character only when Start found a builder in the Game scene.
			if (customizePlayer != null) {
				customizePlayer.CustomizePlayer ();
			}
			dComprar ();
			DestroyObject (gameObject);
		}

	}



	/// <summary>
	/// Asks whether to open the coin store. Yes instantiates the CoinsStore prefab and labels it
	/// with this screen's name; no only logs the refusal.
	/// </summary>
	void alertaPoints(){
		DialogManager.Instance.ShowSelectDialog((string)Idioma.instance.idioma ["alerts"] ["attention"], (string)Idioma.instance.idioma ["alerts"] ["coins"], (bool result) => {
			if (result) {
				GameObject store = (GameObject)Instantiate(Resources.Load("Prefabs/CoinsStore"));
				store.GetComponent<LogScreen>().screenName = "Boots Store";
				FlurryManager.logEvent("Entra a tienda de monedas");
			} else {
				FlurryManager.logEvent("Cancela intento de compra");
				Analytics.CustomEvent("Denego_entrada_a_a_tienda_de_monedas", new Dictionary<string, object>
					{
					});
			}
		});
	}

}
