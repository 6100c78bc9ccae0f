/*
 * Tracks win and loss counts per player id in a JSON array saved under the PlayerPrefs key
 * "jGames". Awake seeds the key if needed and parses it. In the Home scene, Update waits until
 * prop.id is nonzero and then runs Iniciar once. Iniciar registers the id if it is missing and
 * shows its counts. setEstadistica clears the flag and the id, so the display refreshes once a new
 * id is set.
 */
using UnityEngine;
using SimpleJSON;

public class jGames : MonoBehaviour {

	private JSONNode json;
	private JSONNode players;
	JSONNode nuevoNodo;
	public PropiedadesJugador prop;
	/// <summary>
	/// Makes Iniciar run only once for each nonzero prop.id; cleared by setEstadistica.
	/// </summary>
	private bool iniciar;
	public tk2dTextMesh txtPartidosG;
	public tk2dTextMesh txtPartidosL;

	void Awake()
	{
		if (!PlayerPrefs.HasKey ("jGames")) {
			string jsonA = "{\"data\": " +
				"{\"jGames\":" +
					"[{\"Id\":\"0\",\"Ganados\":\"0\",\"Perdidos\":\"0\"}}" +
				"]}";	
			PlayerPrefs.SetString ("jGames", jsonA);
		}
		//Setteando el json del avance
		json = JSON.Parse (PlayerPrefs.GetString ("jGames"));
		players = json ["data"] ["jGames"];
	}
		
	void Iniciar () {
		if (Application.loadedLevelName == "Home") {
			if(!getOwnedId(prop.id)){
				addId(prop.id);
			}
			// The {0:000} format pads to three digits, so 7 wins shows as "007".
			txtPartidosG.text = string.Format("{0:000}", getGanados(prop.id));
			txtPartidosL.text = string.Format("{0:000}", getPerdidos(prop.id));
		}
	}

	public void setEstadistica(){
		iniciar = false;
		prop.id = 0;
	}

	void Update () {
		if (Application.loadedLevelName == "Home") {
			if(prop.id!=0 && !iniciar)
			{
				iniciar = true;
				Iniciar();
			}
		}
	}

	/// <summary>
	/// Appends a record with both counts at 0 and saves. There is no duplicate check, so Iniciar
	/// calls getOwnedId first.
	/// </summary>
	public void addId(int id){
		string add = "{\"data\": [" +
			"{\"Id\":\"" + id + 
				"\",\"Ganados\":\"0\",\"Perdidos\":\"0\"}]}";
		nuevoNodo = JSON.Parse (add);
		PatchGamesId (nuevoNodo);
	}

	private void PatchGamesId(JSONNode gameID){
		foreach(JSONNode temp in gameID["data"].Childs) {
			players.Add (temp);
		}
		json ["data"] ["jGames"] = players;
		PlayerPrefs.SetString ("jGames", json.ToString ());
	}

	/// <summary>
	/// Adds one to Ganados of the first record with this id, stored back as a string. An unknown id
	/// changes nothing, but the document is still saved.
	/// </summary>
	public void setGanados(int id){
		for (int i = 0; i < players.Count; i++) {
			JSONNode temp0 = players[i];
			if(id == temp0["Id"].AsInt){
				temp0["Ganados"] = (temp0["Ganados"].AsInt + 1).ToString();
				i = players.Count;
			}
		}
		saveJson ();
	}

	public void setPerdidos(int id){
		for (int i = 0; i < players.Count; i++) {
			JSONNode temp0 = players[i];
			if(id == temp0["Id"].AsInt){
				temp0["Perdidos"] = (temp0["Perdidos"].AsInt + 1).ToString();
				i = players.Count;
			}
		}
		saveJson ();
	}
	
	/// <summary>
	/// Returns 0 for an id with no record, the same as for a stored zero.
	/// </summary>
	public int getGanados(int id){
		int ganados = 0;
		for (int i = 0; i < players.Count; i++) {
			JSONNode temp0 = players[i];
			if(id == temp0["Id"].AsInt){
				ganados = temp0["Ganados"].AsInt;
				i = players.Count;
			}
		}
		return ganados;
	}

	public int getPerdidos(int id){
		int perdidos = 0;
		for (int i = 0; i < players.Count; i++) {
			JSONNode temp0 = players[i];
			if(id == temp0["Id"].AsInt){
				perdidos = temp0["Perdidos"].AsInt;
				i = players.Count;
			}
		}
		return perdidos;
	}

	public bool getOwnedId(int id){
		bool esta = false;
		for (int i = 0; i < players.Count; i++) {
			JSONNode temp0 = players[i];
			if(id == temp0["Id"].AsInt){
				esta = true;
				i = players.Count;
			}
		}
		return esta;
	}
	
	private void saveJson(){
		PlayerPrefs.SetString ("jGames", json.ToString ());
	}
}
