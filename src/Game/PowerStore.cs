/*
 * Runs a paged store of powers shown three at a time. Start parses the store JSON, sorts its
 * entries by unlock level into arrayItems and opens the page that holds the saved selection. The
 * arrow methods move index by three and the BtnPoder methods set select; each then calls
 * updateButtons, which redraws sprites, names, prices, owned labels, locks and the buy button from
 * PlayerPrefs. comprar either spends Points on the selected power and records it in the comma list
 * under PowersAvance, or, if the power is already owned, saves it as the chosen power, notifies
 * the player, results or arcade objects and destroys the store.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SimpleJSON;

public class PowerStore : MonoBehaviour {
	private JSONNode miJson;
	/// <summary>
	/// Array of store entries, each read through its Id, LevelToUnlock, Precio and Name fields.
	/// </summary>
	private JSONNode jSon;
	private int totalItems;
	/// <summary>
	/// Absolute sorted position of the first slot on the visible page. It is always a multiple of
	/// three, because Start sets it to one and the arrows step by three.
	/// </summary>
	private int index;
	public SpriteRenderer s1, s2, s3;
	public SpriteRenderer btnIzq, btnDer;
	public tk2dTextMesh txtPrecio1;
	public tk2dTextMesh txtPrecio2;
	public tk2dTextMesh txtPrecio3;
	public tk2dTextMesh txtP1, txtP2, txtP3;
	public tk2dTextMesh txtBtnBuy;
	public GameObject candado1, candado2, candado3, candadoBuy;
	public GameObject mascara1;
	public GameObject felchaIzq, flechaDer;
	public Sprite[] sprites;
	private string[] splitArray;
	/// <summary>
	/// Maps a sorted position to the position of an entry in jSon, in ascending LevelToUnlock
	/// order. It is sized from PowersTotales, so it needs room for every store entry.
	/// </summary>
	private int[] arrayItems;
	/// <summary>
	/// Absolute sorted position of the highlighted power, not an offset within the page.
	/// </summary>
	private int select;
	private jLevelSystem levelSystem;
	public AudioClip sClick, sFlecha;

	public GameObject itemCoin1, itemCoin2, itemCoin3;
	private GameObject arcade;
	[Header("Idioma")]public tk2dTextMesh txtTitulo, txtBack;
	/// <summary>
	/// Only looked up in the Game scene, so it stays null elsewhere; comprar checks it before use.
	/// </summary>
	private Jugador changePower;
	private Metricas metricas;

	/// <summary>
	/// Plays whatever clip is currently on the AudioSource, and only when SoundEffects is 1.
	/// Callers that need a specific clip set it first.
	/// </summary>
	private void playSound(){
		if(PlayerPrefs.GetInt("SoundEffects")==1){
			GetComponent<AudioSource>().Play();
		}
	}
	
	void Start(){
		totalItems = PlayerPrefs.GetInt("PowersTotales");
		arrayItems = new int[totalItems];

		sprites = Resources.LoadAll<Sprite>("Home/Poderes");

		string temp = GetComponent<AllStores>().PowerStore();
		miJson = JSON.Parse(temp);
		jSon = miJson["jStore"];
		orderPlayerByLevel();
		int d = PlayerPrefs.GetInt("PowerSelect")+1;
		// Rounds PowerSelect+1 up to whole pages of three. Example: PowerSelect 4 gives d 5; 5/3
		// is 1, plus 1 for the remainder, so position is 2 and index 3 opens the page holding
		// positions 3 to 5.
		int position = d/3+(((PlayerPrefs.GetInt("PowerSelect")+1)%3 != 0)?1:0);
		index = position*3-3;
		// select must be set before updateButtons so the mask lands on the saved power.
		select = PlayerPrefs.GetInt("PowerSelect");
		updateButtons();
		levelSystem = GameObject.FindGameObjectWithTag("LevelSystem").GetComponent<jLevelSystem>();

		txtTitulo.text = (string)Idioma.instance.idioma["store"]["shots"];
		txtBack.text = (string)Idioma.instance.idioma["buttons"]["back"];
		if(Application.loadedLevelName == "Game"){
			changePower= GameObject.FindGameObjectWithTag("Jugador1").GetComponent<Jugador>();
		}
		metricas = GameObject.FindGameObjectWithTag("Metricas").GetComponent<Metricas>();
	}

	/// <summary>
	/// Builds (position, unlock level) pairs and writes the positions into arrayItems in ascending
	/// level order. OrderBy is stable, so entries with equal levels keep their JSON order; for
	/// example, levels 5, 1, 5 give arrayItems 1, 0, 2.
	/// </summary>
	private void orderPlayerByLevel(){
		int ind = 0;
		List<diccionario> temp = new List<diccionario>();
		for (int i = 0; i < jSon.Count; i++) {
			diccionario aux = new diccionario();
			aux.id = i;
			aux.leveltoUnlock = jSon[i]["LevelToUnlock"].AsInt;
			temp.Add(aux);
		}
		foreach (diccionario ite in temp.OrderBy (i => i.leveltoUnlock )) {
			arrayItems[ind] = ite.id;
			ind++;
		}
	}

	/// <summary>
	/// Plays the arrow clip and shrinks the left arrow. uIzquierda restores the scale and does the
	/// paging.
	/// </summary>
	public void dIzquierda(){
		GetComponent<AudioSource>().clip=sFlecha;
		playSound();
		felchaIzq.gameObject.transform.localScale = new Vector2(0.9f,0.9f);
	}

	public void dDerecha(){
		GetComponent<AudioSource>().clip=sFlecha;
		playSound();
		flechaDer.gameObject.transform.localScale = new Vector2(0.9f,0.9f);
	}
	
	public void uIzquierda(){
		felchaIzq.gameObject.transform.localScale = new Vector2(1f,1f);
		// Steps back one page unless already on the first.
		if(index>0){
			index-=3;
			updateButtons();
		}
	}
	
	public void uDerecha(){
		flechaDer.gameObject.transform.localScale = new Vector2(1f,1f);
		// Pages forward only if an item exists past the current page. With 7 items, index 3 can
		// move to 6, but index 6 cannot move.
		if(totalItems>index+3){
			index+=3;
			updateButtons();
		}
	}

	/// <summary>
	/// Parses the comma list under PowersAvance and reports whether id is in it. As a side effect,
	/// every call rewrites PowersCompradas with the list length.
	/// </summary>
	private bool getComprados(int id){
		bool flag=false;
		splitArray = PlayerPrefs.GetString("PowersAvance").Split(',');

		if (splitArray.Length > 0) {
			PlayerPrefs.SetInt ("PowersCompradas", splitArray.Length);
		}
		else{
			PlayerPrefs.SetInt ("PowersCompradas", 1);
		}

		for (int i = 0; i < splitArray.Length; i++) {
			if (id == int.Parse (splitArray [i])) {
				flag = true;
				// Setting i past the end stops the loop at the first match; the lookups below use
				// the same pattern.
				i=splitArray.Length;
			}
		}
		return flag;
	}

	/// <summary>
	/// Returns id itself when some entry has that Id, otherwise 0. updateButtons and comprar use
	/// the result as an index into arrayItems.
	/// </summary>
	public int getId(int id){
		int temp=0;
		for (int i = 0; i < jSon.Count; i++) {
			JSONNode node = jSon [i];
			if(id==node["Id"].AsInt){
				temp=node["Id"].AsInt;
				i=jSon.Count;
			}
		}
		return temp;
	}

	/// <summary>
	/// Scans linearly by the Id field and returns 0 when no entry matches. Callers pass values
	/// taken from arrayItems, which holds positions in jSon.
	/// </summary>
	public int getLevelToUnlock(int id){
		int temp=0;
		for (int i = 0; i < jSon.Count; i++) {
			JSONNode node = jSon [i];
			if(id==node["Id"].AsInt){
				temp=node["LevelToUnlock"].AsInt;
				i=jSon.Count;
			}
		}
		return temp;
	}
	
	public int getPrecio(int id){
		int temp=0;
		for (int i = 0; i < jSon.Count; i++) {
			JSONNode node = jSon [i];
			if(id==node["Id"].AsInt){
				temp=node["Precio"].AsInt;
				i=jSon.Count;
			}
		}
		return temp;
	}
	
	/// <summary>
	/// Uses the entry's Name as a key into the store section of the language table, and returns an
	/// empty string when no entry matches.
	/// </summary>
	public string getNombre(int id){
		string temp=string.Empty;
		for (int i = 0; i < jSon.Count; i++) {
			JSONNode node = jSon [i];
			if(id==node["Id"].AsInt){
				temp=(string)Idioma.instance.idioma["store"][(string)node["Name"]];
				i=jSon.Count;
			}
		}
		return temp;
	}

	/// <summary>
	/// Redraws the page in a fixed order: arrow visibility, then up to three slots, then the
	/// highlight mask and buy button for select.
	/// </summary>
	private void updateButtons(){
		if(index ==0){
			// On the first page the right arrow is shown even when every item fits on it.
			btnIzq.gameObject.SetActive(false);
			btnDer.gameObject.SetActive(true);
		}
		else{
			btnIzq.gameObject.SetActive(true);
			if(index+3>=totalItems){
				btnDer.gameObject.SetActive(false);
			}
			else{
				btnDer.gameObject.SetActive(true);
			}
		}

		if(totalItems>index){
			s1.sprite = sprites[arrayItems[getId(index)]];
			// Slots two and three are hidden here and shown again below only when their item
			// exists. A last page with one or two items therefore leaves the extra slots hidden.
			s2.gameObject.transform.parent.gameObject.SetActive(false);
			s3.gameObject.transform.parent.gameObject.SetActive(false);

			txtP1.text = getNombre(arrayItems[getId(index)]);
			if(getComprados(arrayItems[getId(index)])){
				txtPrecio1.text = (string)Idioma.instance.idioma["titles"]["owned"];
				itemCoin1.SetActive(false);
			}
			else{
				txtPrecio1.text = ""+getPrecio(arrayItems[getId(index)]);
				itemCoin1.SetActive(true);
			}
			
			// A slot is unlocked once Master reaches the entry's LevelToUnlock; otherwise the lock
			// displays that level.
			if(PlayerPrefs.GetInt("Master") >= getLevelToUnlock(arrayItems[getId(index)])){
				candado1.SetActive(false);
			}
			else{
				candado1.SetActive(true);
				candado1.GetComponent<Candado>().setlevelCandado(getLevelToUnlock(arrayItems[getId(index)]));
			}
		}
		if(totalItems>index+1){
			s2.gameObject.transform.parent.gameObject.SetActive(true);
			s2.sprite = sprites[arrayItems[getId(index+1)]];
			s3.gameObject.transform.parent.gameObject.SetActive(false);
			
			
			txtP2.text = getNombre(arrayItems[getId(index+1)]);
			if(getComprados(arrayItems[getId(index+1)])){
				txtPrecio2.text = (string)Idioma.instance.idioma["titles"]["owned"];
				itemCoin2.SetActive(false);
			}
			else{
				txtPrecio2.text = ""+getPrecio(arrayItems[getId(index+1)]);
				itemCoin2.SetActive(true);
			}
			
			if(PlayerPrefs.GetInt("Master") >= getLevelToUnlock(arrayItems[getId(index+1)])){
				candado2.SetActive(false);
			}
			else{
				candado2.SetActive(true);
				candado2.GetComponent<Candado>().setlevelCandado(getLevelToUnlock(arrayItems[getId(index+1)]));
			} 
		}
		if(totalItems>index+2){
			s3.gameObject.transform.parent.gameObject.SetActive(true);
			s3.sprite = sprites[arrayItems[getId(index+2)]];
			txtP3.text = getNombre(arrayItems[getId(index+2)]);
			if(getComprados(arrayItems[getId(index+2)])){
				txtPrecio3.text = (string)Idioma.instance.idioma["titles"]["owned"];
				itemCoin3.SetActive(false);
			}
			else{
				txtPrecio3.text = ""+getPrecio(arrayItems[getId(index+2)]);
				itemCoin3.SetActive(true);
			}
			
			if(PlayerPrefs.GetInt("Master") >= getLevelToUnlock(arrayItems[getId(index+2)])){
				candado3.SetActive(false);
			}
			else{
				candado3.SetActive(true);
				candado3.GetComponent<Candado>().setlevelCandado(getLevelToUnlock(arrayItems[getId(index+2)]));
			}
		}
		// Places the mask slightly below the selected slot, at z -1.
		float scale = -0.1f;
		if(index==select){
			mascara1.SetActive(true);
			mascara1.transform.position = new Vector3(s1.gameObject.transform.position.x,s1.gameObject.transform.position.y+scale,-1);
			// Buy button states in priority order: a locked power shows only the lock, an owned
			// one shows the select label, and any other shows its price.
			if(PlayerPrefs.GetInt("Master") < getLevelToUnlock(arrayItems[getId(index)]) ){
				txtBtnBuy.text = string.Empty;
				candadoBuy.SetActive(true);
				candadoBuy.GetComponent<Candado>().setlevelCandado(getLevelToUnlock(arrayItems[getId(index)]));
			}
			else if( getComprados(arrayItems[getId(index)]) ){
				txtBtnBuy.text = (string)Idioma.instance.idioma["buttons"]["select"];
				candadoBuy.SetActive(false);
			}
			else{
				txtBtnBuy.text = ""+getPrecio(arrayItems[getId(index)]);
				candadoBuy.SetActive(false);
			}
		}
		else if(index+1==select){
			mascara1.SetActive(true);
			mascara1.transform.position = new Vector3(s2.gameObject.transform.position.x,s2.gameObject.transform.position.y+scale,-1);
			if(PlayerPrefs.GetInt("Master") < getLevelToUnlock(arrayItems[getId(index+1)]) ){
				txtBtnBuy.text = string.Empty;
				candadoBuy.SetActive(true);
				candadoBuy.GetComponent<Candado>().setlevelCandado(getLevelToUnlock(arrayItems[getId(index+1)]));
			}
			else if( getComprados(arrayItems[getId(index+1)]) ){
				txtBtnBuy.text = (string)Idioma.instance.idioma["buttons"]["select"];
				candadoBuy.SetActive(false);
			}
			else{
				txtBtnBuy.text = ""+getPrecio(arrayItems[getId(index+1)]);
				candadoBuy.SetActive(false);
			}
		}
		else if(index+2==select){
			mascara1.SetActive(true);
			mascara1.transform.position = new Vector3(s3.gameObject.transform.position.x,s3.gameObject.transform.position.y+scale,-1);
			if(PlayerPrefs.GetInt("Master") < getLevelToUnlock(arrayItems[getId(index+2)]) ){
				txtBtnBuy.text = string.Empty;
				candadoBuy.SetActive(true);
				candadoBuy.GetComponent<Candado>().setlevelCandado(getLevelToUnlock(arrayItems[getId(index+2)]));
			}
			else if( getComprados(arrayItems[getId(index+2)]) ){
				txtBtnBuy.text = (string)Idioma.instance.idioma["buttons"]["select"];
				candadoBuy.SetActive(false);
			}
			else{
				txtBtnBuy.text = ""+getPrecio(arrayItems[getId(index+2)]);
				candadoBuy.SetActive(false);
			}
		}
		else{
			// When select is on another page, no mask is shown.
			mascara1.SetActive(false);
		}

	}
	
	/// <summary>
	/// Stores the absolute position, index plus the slot offset, so the selection survives paging.
	/// </summary>
	public void BtnPoder1(){
		playSound();
		select = index;
		updateButtons();
	}
	
	public void BtnPoder2(){
		playSound();
		select = index+1;
		updateButtons();
	}
	
	public void BtnPoder3(){
		playSound();
		select = index+2;
		updateButtons();
	}

	//btnBuy
	private void dComprar(){
		// Sets the click clip and plays it.
		GetComponent<AudioSource>().clip=sClick;
		playSound();
	}
	/// <summary>
	/// Acts on the highlighted power. If it is not owned and the level is too low, nothing happens.
	/// If it is affordable, Points are deducted, the id is appended to PowersAvance, it becomes the
	/// chosen power and the purchase is logged. If it is unaffordable, the attempt is logged and
	/// the coin store is offered. If it is already owned, it is selected and the store closes.
	/// </summary>
	private void comprar(){
		if(getComprados(arrayItems[select])==false){
			if(PlayerPrefs.GetInt("Master") >= getLevelToUnlock(arrayItems[getId(select)])){
				if(PlayerPrefs.GetInt("Points") >= getPrecio(arrayItems[getId(select)])){
					PlayerPrefs.SetInt("Points",PlayerPrefs.GetInt("Points") - getPrecio(arrayItems[getId(select)]));
					// Appended with a leading comma, matching the separator getComprados splits
					// on.
					PlayerPrefs.SetString("PowersAvance",PlayerPrefs.GetString("PowersAvance") + ","+arrayItems[getId(select)]);
					PlayerPrefs.SetInt("PowersCompradas", PlayerPrefs.GetInt("PowersCompradas") + 1);
					// Runs after PowersAvance is extended, so the slot and buy button show the
					// power as owned.
					updateButtons();
					PlayerPrefs.SetInt("PowerSelected",arrayItems[getId(select)]);
					PlayerPrefs.SetInt("PowerSelect",select);
					levelSystem.setLevel(10,1,1,3);
					StartCoroutine(metricas.Store_Purchase(getNombre(arrayItems[getId(select)]),getPrecio(arrayItems[getId(select)]).ToString()));
					FlurryManager.logEvent("Compro Poder", new System.Collections.Hashtable{{"Nombre", getNombre(arrayItems[getId(select)])}});
					Analytics.CustomEvent("Compro_Poder", new Dictionary<string, object>{{"Nombre", getNombre(arrayItems[getId(select)])}});
				}
				else{
					FlurryManager.logEvent("Intenta comprar sin dinero");
					Analytics.CustomEvent("Intenta_comprar_sin_dinero", new Dictionary<string, object>());
					alertaPoints();
				}
			}
		}
		else{ 
			// PowerSelected stores the entry, and PowerSelect stores the sorted position that
			// Start uses to reopen the right page.
			PlayerPrefs.SetInt("PowerSelected",arrayItems[getId(select)]);
			PlayerPrefs.SetInt("PowerSelect",select);
			if(changePower!=null){
				changePower.assingPowers();
			}
			if(Application.loadedLevelName == "Game"){
				GameObject temp = GameObject.FindGameObjectWithTag("Resultados");
				if(temp){
					temp.GetComponent<Resultados>().setPower();
				}
			}
			if(Application.loadedLevelName == "Arcade"){
				// The Arcade object is looked up once and then kept in the field.
				if(!arcade){
					arcade = GameObject.Find("Arcade");
				}
				if(arcade){
					arcade.GetComponent<Arcade>().setPower();
				}
			}
			// Destroys the store's own object last, after the player, results and arcade objects
			// have been updated.
			DestroyObject(gameObject);
		}
	}

	private void alertaPoints(){
		// Asks whether to open the coin store. Accepting instantiates the CoinsStore prefab and
		// sets its screenName to this store; declining only logs.
		DialogManager.Instance.ShowSelectDialog( (string)Idioma.instance.idioma["alerts"]["attention"], (string)Idioma.instance.idioma["alerts"]["coins"], delegate(bool result){
			if(result){
				GameObject store = (GameObject)Instantiate(Resources.Load("Prefabs/CoinsStore"));
				store.GetComponent<LogScreen>().screenName = "Power Store";
				FlurryManager.logEvent("Entra a tienda de monedas");
			}
			else{
				FlurryManager.logEvent("Cancela intento de compra");
				Analytics.CustomEvent("Denego_entrada_a_a_tienda_de_monedas", new Dictionary<string, object>());
			}
		});
	}
	/// <summary>
	/// Sort pair used by orderPlayerByLevel: id is the position in jSon, and leveltoUnlock is the
	/// sort value.
	/// </summary>
	public class diccionario {
		public int id {
			set;
			get;
		}
		public int leveltoUnlock {
			set;
			get;
		}
	}
}
