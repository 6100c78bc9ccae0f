/*
 * Keeps per-id progress records (goals, goal difference, hits, KOs, stars, wins, extra) as a JSON
 * array saved under the PlayerPrefs key "Avance". It also loads the "Jugadores" list from the
 * DefaultConquista resource. Start seeds the key if it is absent and parses it once into json and
 * avance, so every getter and writer works on that in-memory array. addAvance appends a record and
 * setValores overwrites one, and each then writes the whole document back. Callers must run after
 * Start, because avance and jsonConq are null before it.
 */
using UnityEngine;
using SimpleJSON;

public class jConquista : MonoBehaviour {

	/// <summary>
	/// Whole parsed document; saveJson serializes this, so edits made to entries reached through
	/// avance are stored through it.
	/// </summary>
	private JSONNode json;
	private JSONNode avance;
	JSONNode nuevoNodo;
	/// <summary>
	/// The "Jugadores" array from the resource; getId reads it by position.
	/// </summary>
	public JSONNode jsonConq;
	
	void Start()
	{
		// Kept across scene loads, so the parsed progress is read from PlayerPrefs only once.
		DontDestroyOnLoad(this.gameObject);
		// First run: seeds one record with Id 0 and every value 0, so lookups always have an array
		// to scan.
		if (!PlayerPrefs.HasKey ("Avance")) {
			string jsonA = "{\"data\": " +
				"{\"Avance\":" +
				"[{\"Id\":\"0\",\"MaxGol\":\"0\",\"MinGol\":\"0\",\"MaxDif\":\"0\",\"MaxHits\":\"0\",\"MaxKO\":\"0\",\"Stars\":\"0\",\"Won\":\"0\",\"Extra\":\"0\"}}" +
				"]}";	
			PlayerPrefs.SetString ("Avance", jsonA);
		}
		//Setteando el json del avance
		json = JSON.Parse (PlayerPrefs.GetString ("Avance"));
		avance = json ["data"] ["Avance"];
		//Sacando la info de los personajes
		TextAsset asset = Resources.Load ("DefaultConquista") as TextAsset;
		JSONNode jsonConq2 = JSON.Parse (asset.text);
		jsonConq = jsonConq2 ["Jugadores"];
	}

	/// <summary>
	/// Wraps one record as {"data":[record]}, with every value stored as a string, and hands it to
	/// PatchAvance. There is no check for an existing Id: calling it twice with id 7 leaves two
	/// records, and every lookup stops at the first one.
	/// </summary>
	public void addAvance(int id, int maxGol, int minGol, int maxDif, int maxHits, int maxKO, int stars, int won, int extra){
		string add = "{\"data\": [" +
			"{\"Id\":\"" + id + 
				"\",\"MaxGol\":\"" + maxGol + 
				"\",\"MinGol\":\"" + minGol + 
				"\",\"MaxDif\":\"" + maxDif + 
				"\",\"MaxHits\":\"" + maxHits +
				"\",\"MaxKO\":\"" + maxKO +
				"\",\"Stars\":\"" + stars + 
				"\",\"Won\":\"" + won +
				"\",\"Extra\":\"" + extra + "\"}]}";
		nuevoNodo = JSON.Parse (add);
		PatchAvance (nuevoNodo);
	}

	/// <summary>
	/// Overwrites all eight fields of the first record whose Id matches, and setting i to Count
	/// ends the loop. An unknown id changes nothing, but the document is still saved.
	/// </summary>
	public void setValores(int id, int maxGol, int minGol, int maxDif, int maxHits, int maxKO, int stars, int won, int extra){
		for (int i = 0; i < avance.Count; i++) {
			JSONNode temp0 = avance[i];
			if(id == temp0["Id"].AsInt){
				temp0["MaxGol"] = maxGol.ToString();
				temp0["MinGol"] = minGol.ToString();
				temp0["MaxDif"] = maxDif.ToString();
				temp0["MaxHits"] = maxHits.ToString();
				temp0["MaxKO"] = maxKO.ToString();
				temp0["Stars"] = stars.ToString();
				temp0["Won"] = won.ToString();
				temp0["Extra"] = extra.ToString();
				i = avance.Count;
			}
		}
		saveJson ();
		
	}

	/// <summary>
	/// Returns 0 when no record has the id, as every getter below does. A stored 0 and a missing
	/// record look the same, so use existId to tell them apart.
	/// </summary>
	public int getMaxGol(int id){
		int ganados = 0;
		for (int i = 0; i < avance.Count; i++) {
			JSONNode temp0 = avance[i];
			if(id == temp0["Id"].AsInt){
				ganados = temp0["MaxGol"].AsInt;
				i = avance.Count;
			}
		}
		return ganados;
	}

	public int getMinGol(int id){
		int ganados = 0;
		for (int i = 0; i < avance.Count; i++) {
			JSONNode temp0 = avance[i];
			if(id == temp0["Id"].AsInt){
				ganados = temp0["MinGol"].AsInt;
				i = avance.Count;
			}
		}
		return ganados;
	}

	public int getMaxDif(int id){
		int ganados = 0;
		for (int i = 0; i < avance.Count; i++) {
			JSONNode temp0 = avance[i];
			if(id == temp0["Id"].AsInt){
				ganados = temp0["MaxDif"].AsInt;
				i = avance.Count;
			}
		}
		return ganados;
	}

	public int getMaxHits(int id){
		int ganados = 0;
		for (int i = 0; i < avance.Count; i++) {
			JSONNode temp0 = avance[i];
			if(id == temp0["Id"].AsInt){
				ganados = temp0["MaxHits"].AsInt;
				i = avance.Count;
			}
		}
		return ganados;
	}

	public int getMaxKO(int id){
		int ganados = 0;
		for (int i = 0; i < avance.Count; i++) {
			JSONNode temp0 = avance[i];
			if(id == temp0["Id"].AsInt){
				ganados = temp0["MaxKO"].AsInt;
				i = avance.Count;
			}
		}
		return ganados;
	}

	public int getWon(int id){
		int ganados = 0;
		for (int i = 0; i < avance.Count; i++) {
			JSONNode temp0 = avance[i];
			if(id == temp0["Id"].AsInt){
				ganados = temp0["Won"].AsInt;
				i = avance.Count;
			}
		}
		return ganados;
	}

	public int getExtra(int id){
		int ganados = 0;
		for (int i = 0; i < avance.Count; i++) {
			JSONNode temp0 = avance[i];
			if(id == temp0["Id"].AsInt){
				ganados = temp0["Extra"].AsInt;
				i = avance.Count;
			}
		}
		return ganados;
	}

	/// <summary>
	/// Appends each child of data, writes the array back into json and saves at once.
	/// </summary>
	private void PatchAvance(JSONNode gameID){
		foreach(JSONNode temp in gameID["data"].Childs) {
			avance.Add (temp);
		}
		json ["data"] ["Avance"] = avance;
		PlayerPrefs.SetString ("Avance", json.ToString ());
	}

	public bool existId(int id){
		bool tieneId = false;
		for (int i = 0; i < avance.Count; i++) {
			JSONNode temp0 = avance[i];
			if(id == temp0["Id"].AsInt){
				tieneId = true;
				i = avance.Count;
			}
		}
		return tieneId;
	}

	public int getStars(int id){
		int ganados = 0;
		for (int i = 0; i < avance.Count; i++) {
			JSONNode temp0 = avance[i];
			if(id == temp0["Id"].AsInt){
				ganados = temp0["Stars"].AsInt;
				i = avance.Count;
			}
		}
		return ganados;
	}

	/// <summary>
	/// The argument is a position in Jugadores, not an Id: getId(2) returns the Id field of the
	/// third entry.
	/// </summary>
	public int getId(int id){
		int realId = 0;
		realId = jsonConq [id]["Id"].AsInt;
		return realId;
	}

	private void saveJson(){
		PlayerPrefs.SetString ("Avance", json.ToString ());
		// Logs the full document on every save.
		print("Json conquista valores " + json.ToString());
	}
	

	/// <summary>
	/// Pressing N writes a fixed record for id 7: it is appended the first time and overwritten on
	/// later presses.
	/// </summary>
	void Update () {
		if (Input.GetKeyDown ("n")) {
			if(!existId(7))
			{
				addAvance(7, 19, 0, 19, 19, 19, 3, 1, 0);
			}else
			if(existId(7))
			{
				setValores(7, 19, 0, 19, 19, 19, 3, 1, 0);
			}
		}
	}

}
