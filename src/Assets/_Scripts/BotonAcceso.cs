/*
 * Builds one leaderboard category button from JSON data. Categorias calls initWith with the
 * matching friends and world nodes plus a flag that picks which of the two to show. fillScores
 * writes the top three scores and the local player's score and place into text meshes, and asks
 * the NuestroFacebook component on the same object for each user's details. setearInfo then loads
 * profile pictures into the matching icon slots. Releasing the button swaps the general panel for
 * the products panel and hands it the same data.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using SimpleJSON;

public class BotonAcceso : MonoBehaviour {

	public tk2dTextMesh nombre;
	public tk2dTextMesh p1;
	public tk2dTextMesh p2;
	public tk2dTextMesh p3;
	public tk2dTextMesh p4;

	public tk2dTextMesh lug;
	public SpriteRenderer ico1;
	public SpriteRenderer ico2;
	public SpriteRenderer ico3;
	public SpriteRenderer ico4;

	public GameObject general;
	public GameObject prudctos;
	
	/// <summary>
	/// The selected node, friends or world; it has a "nombre" key and a "marcadores" array of
	/// entries that hold "id" and "puntos".
	/// </summary>
	private JSONNode catego;
	private bool mundial;
	private JSONNode friends;
	private JSONNode world;
	private NuestroFacebook face;

	/// <summary>
	/// Registers this component as the tabla of the NuestroFacebook on the same object, before any
	/// initWith call makes lookups through it.
	/// </summary>
	void Awake () {
		face = this.gameObject.GetComponent<NuestroFacebook>();

		face.tabla = this;
	}

	/// <summary>
	/// Both nodes are kept even though only one is shown, so ubut can pass them on to the products
	/// panel and switch views there.
	/// </summary>
	public void initWith(JSONNode fri, JSONNode wor, bool mun){
		mundial = mun;
		friends = fri;
		world = wor;
		if(mundial){
			catego = wor;
		}else{
			catego = fri;
		}
		// The heading is looked up in the "stats" section of the language table, keyed by the
		// category name.
		nombre.text = (string)Idioma.instance.idioma["stats"][(string)catego["nombre"]];
		fillScores ();
	}


	public class marcador{
		public int master{get; set;}
		public int goals{get; set;}
		public int damage{get; set;}
		public int wons{get; set;}
		public int kos{get; set;}
		public int winsRow{get; set;}
		public int tournamentMatchs{get; set;}
		public int arcadeMatchs{get; set;}
		public int costumes{get; set;}
		public int boots{get; set;}
		public int balls{get; set;}
		public int powers{get; set;}
		public int tournaments{get; set;}
		public int arcades{get; set;}
		public int statsUpgraded{get; set;}
		public int leagueMatchs{get; set;}
		public int survivelMatchs{get; set;}
		public int finalCupMatchs{get; set;}
		public int leagues{get; set;}
		public int finalCups{get; set;}
		public int multiplayer{get; set;}
		public int characters{get; set;}
	}

	/// <summary>
	/// Maps a stat key to an English label, for example "kos" gives "k.o.'s achieved"; any key not
	/// listed gives a row of dashes.
	/// </summary>
	private string nombreRealDeCategoria(string ca){
		if (ca == "master") {
			return "over all rank";
		}
		if (ca == "goals") {
			return "goals scored";
		}
		if (ca == "damage") {
			return "damage done";
		}
		if (ca == "wons") {
			return "matches won";
		}
		if (ca == "kos") {
			return "k.o.'s achieved";
		}
		if (ca == "winsRow") {
			return "consecutive wins";
		}
		if (ca == "tournamentMatchs") {
			return "tournament matches won";
		}
		if (ca == "arcadeMatchs") {
			return "arcade matches won";
		}
		if (ca == "costumes") {
			return "costumes purchased";
		}
		if (ca == "boots") {
			return "boots purchased";
		}
		if (ca == "balls") {
			return "balls purchased";
		}
		if (ca == "powers") {
			return "power shots purchased";
		}
		if (ca == "tournaments") {
			return "tournaments won";
		}
		if (ca == "arcades") {
			return "arcades won";
		}
		if (ca == "statsUpgraded") {
			return "skill upgrades";
		}
		if (ca == "leagueMatchs") {
			return "league matches won";
		}
		if (ca == "survivalMatchs") {
			return "survival matches won";
		}
		if (ca == "finalCupMatchs") {
			return "final cup matches won";
		}
		if (ca == "leagues") {
			return "leagues won";
		}
		if (ca == "finalCups") {
			return "final cups won";
		}
		if (ca == "multiplayer") {
			return "multiplayer matches won";
		}
		if (ca == "characters") {
			return "characters purchased";
		}
		return "------------";
	}

	/// <summary>
	/// Downloads an image; on a download error the renderer keeps its current sprite. Otherwise a
	/// sprite is cut from the 50 by 50 region at the origin, pivot centred, 100 pixels per unit.
	/// </summary>
	IEnumerator getPicture(string url, SpriteRenderer spritex){
		WWW www = new WWW(url);
		yield return www;
		if (www.error != null)
			yield break;
		Sprite sprite = new Sprite();
		sprite = Sprite.Create(www.texture, new Rect(0, 0, 50, 50), new Vector2(0.5f, 0.5f), 100);
		spritex.sprite = sprite;
		www.LoadImageIntoTexture (spritex.sprite.texture);
	
	}
	
	/// <summary>
	/// Loads the picture for a user id into every slot that holds that id: entries 0 to 2 of the
	/// list, and the fourth icon when the id is the stored FacebookID.
	/// </summary>
	public void setearInfo(string id, string name, string url){
		JSONNode ar = catego ["marcadores"];
		if(id.CompareTo((string)ar[0]["id"]) == 0){
			StartCoroutine( getPicture(url, ico1));
		}
		if(id.CompareTo((string)ar[1]["id"]) == 0){
			StartCoroutine( getPicture(url, ico2));
		}
		if(id.CompareTo((string)ar[2]["id"]) == 0){
			StartCoroutine( getPicture(url, ico3));
		}
		if(id.CompareTo(PlayerPrefs.GetString("FacebookID")) == 0){
			StartCoroutine( getPicture(url, ico4));
		}
	}

	/// <summary>
	/// Fills slots from the third down to the first, hiding a score and its icon when the list is
	/// too short. For example, with two entries p3 and ico3 are hidden and p2 and p1 get entries 1
	/// and 0.
	/// </summary>
	private void fillScores(){
		JSONNode ar = catego["marcadores"];

		if(ar.Count < 3){
			if(p3.gameObject.activeInHierarchy){
				p3.gameObject.SetActive(false);
				ico3.gameObject.SetActive(false);
			}
		}else{
			if(!p3.gameObject.activeInHierarchy){
				p3.gameObject.SetActive(true);
				ico3.gameObject.SetActive(true);
			}
			p3.text = (string)ar[2]["puntos"];
			face.getInfoFromUserCategoria((string)ar[2]["id"]);
		}

		if(ar.Count < 2){
			if(p2.gameObject.activeInHierarchy){
				p2.gameObject.SetActive(false);
				ico2.gameObject.SetActive(false);
			}
		}else{
			if(!p2.gameObject.activeInHierarchy){
				p2.gameObject.SetActive(true);
				ico2.gameObject.SetActive(true);
			}
			p2.text = (string)ar[1]["puntos"];
			face.getInfoFromUserCategoria((string)ar[1]["id"]);
		}

		if(ar.Count < 1){
			if(p1.gameObject.activeInHierarchy){
				p1.gameObject.SetActive(false);
				ico1.gameObject.SetActive(false);
			}
		}else{
			if(!p1.gameObject.activeInHierarchy){
				p1.gameObject.SetActive(true);
				ico1.gameObject.SetActive(true);
			}
			p1.text = (string)ar[0]["puntos"];
			face.getInfoFromUserCategoria((string)ar[0]["id"]);
		}

		// Default place when the player is not in the list: the entry count, or 1 for an empty
		// list.
		int lugar = ar.Count > 0 ? ar.Count : 1;

		// Linear search for the local player's id; place is the index plus one, so index 0 gives
		// "1st".
		for (int i = 0; i < ar.Count; i++) {
			if(PlayerPrefs.GetString("FacebookID").CompareTo((string)ar[i]["id"]) == 0){
				lugar = i+1;
				p4.text = (string)ar[i]["puntos"];
				face.getInfoFromUserCategoria(PlayerPrefs.GetString("FacebookID"));
				// Setting i to the count ends the loop after the first match.
				i = ar.Count;
			}
		}

		lug.text = AddOrdinal (lugar);
	}

	void playSound()
	{
		if (PlayerPrefs.GetInt("SoundEffects") == 1) {
			GetComponent<AudioSource>().Play();
		}
	}

	/// <summary>
	/// Shrinks the button to 0.9 scale while pressed and plays its sound when sound effects are on.
	/// </summary>
	public void dButton(){
		playSound();
		this.gameObject.transform.localScale = new Vector3 (0.9f,0.9f,0.0f);
	}

	public void uButton(){
		this.gameObject.transform.localScale = new Vector3 (1.0f,1.0f,0.0f);
		// The panel swap waits 0.1 seconds, so the restored scale is seen first.
		Invoke("ubut", 0.1f);
	}

	/// <summary>
	/// Hides the general panel and shows the products panel; initWith runs only when the products
	/// panel was inactive, so one already showing is not reloaded.
	/// </summary>
	private void ubut(){
		if(general.activeInHierarchy){
			general.SetActive(false);
		}
		if(!prudctos.activeInHierarchy){
			prudctos.SetActive(true);
			prudctos.GetComponent<Productos>().initWith(friends, world, mundial);
		}
	}
	
	/// <summary>
	/// Returns a number with an English ordinal suffix: 1 gives "1st", 22 gives "22nd", 11 and 112
	/// give "th" through the 11 to 13 check, and zero or negatives come back with no suffix.
	/// </summary>
	public string AddOrdinal(int num)
	{
		if( num <= 0 ) return num.ToString();
		
		switch(num % 100)
		{
		case 11:
		case 12:
		case 13:
			return num + "th";
		}
		
		switch(num % 10)
		{
		case 1:
			return num + "st";
		case 2:
			return num + "nd";
		case 3:
			return num + "rd";
		default:
			return num + "th";
		}
	}

	/// <summary>
	/// Restores the placeholder photo and dash texts, so data from an earlier page or tab is not
	/// seen while new data loads.
	/// </summary>
	public void resetBoton(){
		ico1.sprite = Resources.Load<Sprite>("Leaderboards/foto");
		ico2.sprite = Resources.Load<Sprite>("Leaderboards/foto");
		ico3.sprite = Resources.Load<Sprite>("Leaderboards/foto");
		ico4.sprite = Resources.Load<Sprite>("Leaderboards/foto");


		p1.text =  "-------";
		p2.text =  "-------";
		p3.text =  "-------";
		p4.text = "-------";
		lug.text =  "-------";
		nombre.text = "----------------";


	}
	// Update is called once per frame
	void Update () {
	
	}
}
