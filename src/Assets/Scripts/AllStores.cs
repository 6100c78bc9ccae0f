/*
 * Returns fixed JSON catalogues as strings for four stores and keeps a list of consumables saved
 * in PlayerPrefs under "Consumibles". jConsumible must run before the other consumable methods. It
 * writes a default list if none is stored, parses the stored text into json and caches its
 * "data"/"Consumibles" array in consumible. setCantidad, getId and addConsumible read or change
 * that cached array. The ones that change it write the whole json tree back at once. The catalogue
 * methods use none of this state.
 */
using UnityEngine;
using SimpleJSON;
public class AllStores : MonoBehaviour {
	/// <summary>
	/// json is the parsed root of the stored consumables, consumible is the array inside it, and
	/// nuevoNodo keeps the last entry parsed by addConsumible.
	/// </summary>
	private JSONNode json;
	private JSONNode consumible;
	private JSONNode nuevoNodo;

	/// <summary>
	/// Each catalogue entry holds Id, Name, Precio and LevelToUnlock as quoted strings. The literal
	/// is returned unparsed, so parsing and number conversion are left to the caller.
	/// </summary>
	public string BallStore(){
		string json = "{\"jStore\": [{\"Id\":\"0\",\"Name\":\"star\",\"Precio\":\"0\",\"LevelToUnlock\":\"0\"},{\"Id\":\"1\",\"Name\":\"berlin\",\"Precio\":\"3000\",\"LevelToUnlock\":\"7\"},{\"Id\":\"2\",\"Name\":\"brazoo\",\"Precio\":\"3000\",\"LevelToUnlock\":\"35\"},{\"Id\":\"3\",\"Name\":\"jaulino\",\"Precio\":\"3000\",\"LevelToUnlock\":\"55\"},{\"Id\":\"4\",\"Name\":\"modelti\",\"Precio\":\"3000\",\"LevelToUnlock\":\"75\"},{\"Id\":\"5\",\"Name\":\"oriental\",\"Precio\":\"3000\",\"LevelToUnlock\":\"95\"},{\"Id\":\"6\",\"Name\":\"tango\",\"Precio\":\"3000\",\"LevelToUnlock\":\"115\"},{\"Id\":\"7\",\"Name\":\"dragon\",\"Precio\":\"3000\",\"LevelToUnlock\":\"120\"},{\"Id\":\"8\",\"Name\":\"beach\",\"Precio\":\"3000\",\"LevelToUnlock\":\"2\"},{\"Id\":\"9\",\"Name\":\"nations\",\"Precio\":\"3000\",\"LevelToUnlock\":\"70\"},{\"Id\":\"10\",\"Name\":\"pool ball\",\"Precio\":\"3000\",\"LevelToUnlock\":\"25\"},{\"Id\":\"11\",\"Name\":\"champions\",\"Precio\":\"3000\",\"LevelToUnlock\":\"65\"},{\"Id\":\"12\",\"Name\":\"basket\",\"Precio\":\"3000\",\"LevelToUnlock\":\"40\"},{\"Id\":\"13\",\"Name\":\"saiyajin\",\"Precio\":\"3000\",\"LevelToUnlock\":\"45\"},{\"Id\":\"14\",\"Name\":\"pokebola\",\"Precio\":\"3000\",\"LevelToUnlock\":\"130\"},{\"Id\":\"15\",\"Name\":\"voley\",\"Precio\":\"3000\",\"LevelToUnlock\":\"150\"},{\"Id\":\"16\",\"Name\":\"boliche\",\"Precio\":\"3000\",\"LevelToUnlock\":\"8\"}}]";
		return json;
	}
	public string CostumeStore(){
		string json = "{\"jStore\": [{\"Id\":\"0\",\"Name\":\"default\",\"Precio\":\"0\",\"LevelToUnlock\":\"0\"},{\"Id\":\"1\",\"Name\":\"spiderman\",\"Precio\":\"10000\",\"LevelToUnlock\":\"30\"},{\"Id\":\"2\",\"Name\":\"superman\",\"Precio\":\"10000\",\"LevelToUnlock\":\"50\"},{\"Id\":\"3\",\"Name\":\"goku\",\"Precio\":\"10000\",\"LevelToUnlock\":\"125\"},{\"Id\":\"4\",\"Name\":\"barca\",\"Precio\":\"10000\",\"LevelToUnlock\":\"165\"},{\"Id\":\"5\",\"Name\":\"real\",\"Precio\":\"10000\",\"LevelToUnlock\":\"205\"},{\"Id\":\"6\",\"Name\":\"corintio\",\"Precio\":\"10000\",\"LevelToUnlock\":\"120\"},{\"Id\":\"7\",\"Name\":\"blues\",\"Precio\":\"10000\",\"LevelToUnlock\":\"180\"},{\"Id\":\"8\",\"Name\":\"aguilas\",\"Precio\":\"10000\",\"LevelToUnlock\":\"75\"},{\"Id\":\"9\",\"Name\":\"boca\",\"Precio\":\"10000\",\"LevelToUnlock\":\"35\"},{\"Id\":\"10\",\"Name\":\"galaxy\",\"Precio\":\"10000\",\"LevelToUnlock\":\"85\"},{\"Id\":\"11\",\"Name\":\"portoç\",\"Precio\":\"10000\",\"LevelToUnlock\":\"40\"},{\"Id\":\"12\",\"Name\":\"paris\",\"Precio\":\"10000\",\"LevelToUnlock\":\"110\"},{\"Id\":\"13\",\"Name\":\"interino\",\"Precio\":\"10000\",\"LevelToUnlock\":\"115\"},{\"Id\":\"14\",\"Name\":\"chiva\",\"Precio\":\"10000\",\"LevelToUnlock\":\"100\"},{\"Id\":\"15\",\"Name\":\"man u\",\"Precio\":\"10000\",\"LevelToUnlock\":\"200\"}}]";
		return json;
	}
	public string PowerStore(){
		string json = "{\"jStore\": [{\"Id\":\"0\",\"Name\":\"phoenix\",\"Precio\":\"0\",\"LevelToUnlock\":\"0\"},{\"Id\":\"1\",\"Name\":\"mole\",\"Precio\":\"10000\",\"LevelToUnlock\":\"18\"},{\"Id\":\"2\",\"Name\":\"meteor\",\"Precio\":\"25000\",\"LevelToUnlock\":\"100\"},{\"Id\":\"3\",\"Name\":\"portal\",\"Precio\":\"20000\",\"LevelToUnlock\":\"150\"},{\"Id\":\"4\",\"Name\":\"fireFist\",\"Precio\":\"15000\",\"LevelToUnlock\":\"160\"},{\"Id\":\"5\",\"Name\":\"shun goku\",\"Precio\":\"30000\",\"LevelToUnlock\":\"170\"},{\"Id\":\"6\",\"Name\":\"orochi\",\"Precio\":\"30000\",\"LevelToUnlock\":\"185\"},{\"Id\":\"7\",\"Name\":\"hadouken\",\"Precio\":\"25000\",\"LevelToUnlock\":\"30\"},{\"Id\":\"8\",\"Name\":\"tiger\",\"Precio\":\"30000\",\"LevelToUnlock\":\"80\"},{\"Id\":\"9\",\"Name\":\"super\",\"Precio\":\"25000\",\"LevelToUnlock\":\"130\"},{\"Id\":\"10\",\"Name\":\"snake\",\"Precio\":\"25000\",\"LevelToUnlock\":\"200\"},{\"Id\":\"11\",\"Name\":\"disco\",\"Precio\":\"30000\",\"LevelToUnlock\":\"230\"},{\"Id\":\"12\",\"Name\":\"car\",\"Precio\":\"25000\",\"LevelToUnlock\":\"180\"},{\"Id\":\"13\",\"Name\":\"piano\",\"Precio\":\"10000\",\"LevelToUnlock\":\"90\"}}]";
		return json;
	}
	public string BootStore(){
		string json = "{\"jStore\": [{\"Id\":\"0\",\"Name\":\"default\",\"Precio\":\"0\",\"LevelToUnlock\":\"0\"},{\"Id\":\"1\",\"Name\":\"snikers\",\"Precio\":\"10000\",\"LevelToUnlock\":\"25\"},{\"Id\":\"2\",\"Name\":\"cowboy\",\"Precio\":\"10000\",\"LevelToUnlock\":\"105\"},{\"Id\":\"3\",\"Name\":\"crots\",\"Precio\":\"10000\",\"LevelToUnlock\":\"200\"},{\"Id\":\"4\",\"Name\":\"oldBoots\",\"Precio\":\"10000\",\"LevelToUnlock\":\"300\"},{\"Id\":\"5\",\"Name\":\"space\",\"Precio\":\"10000\",\"LevelToUnlock\":\"400\"},{\"Id\":\"6\",\"Name\":\"slippers\",\"Precio\":\"10000\",\"LevelToUnlock\":\"500\"},{\"Id\":\"7\",\"Name\":\"golden\",\"Precio\":\"10000\",\"LevelToUnlock\":\"1000\"}}]";
		return json;
	}


	public void setCantidad(int id){
		// This is a linear search by Id. The first match has its Cantidad increased and stored
		// back as a string, for example "0" becomes "1". The loop then ends by setting i to Count.
		// If no Id matches, nothing changes and nothing is saved. If jConsumible has not run,
		// consumible is null and Count throws.
		for (int i = 0; i < consumible.Count; i++) {
			JSONNode node = consumible[i];
			if(id == node["Id"].AsInt){
				node["Cantidad"] = ((node["Cantidad"].AsInt)+1).ToString();
				// node is part of the json tree, so saving the root also stores the changed count.
				saveJson();
				i = consumible.Count;
			}
		}
	}
	/// <summary>
	/// Returns the requested id when an entry carries it and 0 otherwise. For example, getId(5)
	/// gives 5 only if an entry with Id 5 is in the list.
	/// </summary>
	public int getId(int id){
		int valor = 0;
		for (int i = 0; i < consumible.Count; i++) {
			JSONNode node = consumible[i];
			if(id == node["Id"].AsInt){
				valor = node["Id"].AsInt;
				i = consumible.Count;
			}
		}
		return valor;
	}


	public void jConsumible(){
		// The default is written only the first time. Later calls read the stored text, including
		// added entries and changed counts.
		if (!PlayerPrefs.HasKey ("Consumibles")) {
			string jsonPlayer = "{\"data\": {\"Consumibles\":[{\"Id\":\"0\",\"Name\":\"caballo\",\"Precio\":\"2000\",\"LevelToUnlock\":\"0\",\"Cantidad\":\"0\"} } ]}";
			PlayerPrefs.SetString ("Consumibles", jsonPlayer);
		}
		// Each call re-reads PlayerPrefs and replaces both cached nodes. This loses nothing,
		// because every change is saved as soon as it is made.
		json = JSON.Parse (PlayerPrefs.GetString ("Consumibles"));
		consumible = json ["data"]["Consumibles"];
		print ("Json jsonPlayer" + PlayerPrefs.GetString ("Consumibles"));
	}


	public void addConsumible(int id,string nombre,int precio,int lvlUnlock,int cantidad){
		// Numbers are written as quoted strings, like the stored entries, so they are read back
		// through AsInt.
		string jChar = "{\"data\": [{\"Id\":\"" + id + "\",\"Nombre\":\"" + nombre + "\",\"Precio\":\""+precio+"\",\"LevelToUnlock\":\"" + lvlUnlock + "\",\"Cantidad\":\"" + cantidad + "\"}]}";
		nuevoNodo = JSON.Parse (jChar);
		PatchJsonPlayers (nuevoNodo);
	}
	
	private void PatchJsonPlayers(JSONNode character) {
		// Each child of "data" is appended without an Id check. Adding an existing id creates a
		// second entry, and setCantidad only ever updates the first one.
		foreach (JSONNode node in character["data"].Childs) {
			consumible.Add (node);
		}
		// The array is set back into the root before the whole tree is serialized, so PlayerPrefs
		// always holds the complete document.
		json ["data"] ["Consumibles"] = consumible;
		PlayerPrefs.SetString ("Consumibles", json.ToString ());
	}
	private void saveJson(){
		PlayerPrefs.SetString ("Consumibles", json.ToString ());
	}

}
