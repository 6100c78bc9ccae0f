/*
 * Loads the full character table from the DefaultJugadores resource and the player's owned
 * characters from the jsonPlayers PlayerPrefs string, both through SimpleJSON. Start parses both
 * and then sets started, which other components wait on. The get methods read either the default
 * table, addressed by array position or by a linear search on Id, or the owned list, which is
 * searched by Id. addPlayer and the set methods change the owned list and write the whole document
 * back to PlayerPrefs. orderPlayerByLevel fills arrayIndices with default-table positions sorted
 * by unlock level.
 */
using UnityEngine;
using SimpleJSON;
using System.Collections.Generic;
using System.Linq;

public class MyPlayers : MonoBehaviour
{
	/// <summary>
	/// Whole saved document; players points at its data.Jugadores array, so edits through players
	/// end up in what saveJson serializes.
	/// </summary>
	JSONNode json;
	JSONNode players;
	JSONNode nuevoNodo;
	JSONNode playersDefault;

	public int totalPlayers;
	public int totalMyPlayers;
	public bool auxFirstMatch=true;

	public bool started=false;
	/// <summary>
	/// Positions in the default table ordered by LevelToUnlock, filled once in Start.
	/// </summary>
	public int[]arrayIndices;
	public int vel;
	public int kick;
	public int jump;
	public int punch;
	public int power;
	public int health;

	void Start()
	{ 
		// Kept across scene loads so menus in later scenes find the same parsed data.
		DontDestroyOnLoad (gameObject);
		TextAsset asset = ( TextAsset )Resources.Load( "DefaultJugadores" );
		playersDefault = SimpleJSON.JSON.Parse( asset.text ) ["Jugadores"];
		totalPlayers = playersDefault.Count;
		arrayIndices = new int[totalPlayers];
		JsonPlayer();
		orderPlayerByLevel ();
		// Set last, after both tables and arrayIndices are ready.
		started = true;
	

	}


	public PropiedadesJugador getPlayerPropertiesC(PropiedadesJugador pro, int id)
	{
		// Indexes the default array by position, not by the Id field, so it relies on each entry
		// sitting at the position equal to its Id.
		pro.id = playersDefault [id] ["Id"].AsInt;
		pro.pais = playersDefault [id] ["Pais"].AsInt;
		pro.precio = playersDefault [id]  ["Precio"].AsInt;
		pro.level = playersDefault [id] ["Level"].AsInt;
		pro.levelToUnlock = playersDefault [id] ["LevelToUnlock"].AsInt;
		pro.nombre = ( string )playersDefault [id] ["Nombre"]  ;
		pro.speed = playersDefault [id] ["Speed"].AsInt;
		pro.jump = playersDefault [id] ["Jump"]. AsInt;
		pro.kick = playersDefault [id] ["Kick"].AsInt  ;
		pro.power = playersDefault [id]["Power"].AsInt;
		pro.punch = playersDefault [id]  ["Punch"].AsInt;
		pro.health = playersDefault [id] ["Health"].AsInt;
		pro.nombrePais = namePais (pro.pais);
		return pro;
	}
		
	public PropiedadesJugador getPlayerPropertiesP(PropiedadesJugador pro, int id)
	{
		pro.id = playersDefault [id] ["Id"].AsInt;
		pro.pais = playersDefault [id] ["Pais"].AsInt;
		// Character Id 0 shows the player's own nickname instead of a table name.
		if (pro.id == 0) {
			pro.nombre = PlayerPrefs.GetString ("Nick");
		} else {
			pro.nombre = ( string )playersDefault [id] ["Nombre"]  ;
		}
		pro.nombrePais = namePais (pro.pais);





		// Stats come from the owned entry with the same Id. If none matches, the stat fields of
		// pro keep whatever values they held before. Setting i to Count ends the loop at the first
		// match.
		for (int i = 0; i < players.Count; ++i) { 
			var node = players [i];
			if (pro.id == node ["Id"].AsInt) {
				vel = node ["Speed"].AsInt;
				kick = node ["Kick"].AsInt;
				jump = node ["Jump"]. AsInt;
				power = node ["Power"].AsInt;
				punch = node ["Punch"].AsInt;
				health = node ["Health"].AsInt;
				


				
				
				pro.speed = node ["Speed"].AsInt;
				pro.jump = node ["Jump"]. AsInt;
				pro.kick = node ["Kick"].AsInt  ;
				pro.power = node["Power"].AsInt;
				pro.punch = node ["Punch"].AsInt;
				pro.health = node ["Health"].AsInt;
				i=players.Count;
			} 

		}




	
		return pro;
	}

	/// <summary>
	/// Linear search of the owned list, true as soon as any entry carries the id.
	/// </summary>
	public bool getOwnedId(int id)
	{
		bool owned=false;
		for (int i = 0; i < players.Count; ++i) { 
			var node = players [i];
			if (id == node ["Id"].AsInt) {
				owned = true;
				i=players.Count;
			} 

		}
		return owned;
	}
	/// <summary>
	/// Returns 0 when no default entry has the id.
	/// </summary>
	public int getLevelToUnlock(int id)
	{
		int level = 0;
		for (int i = 0; i < playersDefault.Count; ++i) { 
			var node = playersDefault [i];
			if (id == node ["Id"].AsInt) {
				level = node ["LevelToUnlock"].AsInt;
				i=playersDefault.Count;
			} 

		}
		return level;
	}
	public int getId(int id)
	{
		int ident = 0;
		for (int i = 0; i < playersDefault.Count; ++i) { 
			var node = playersDefault [i];
			if (id == node ["Id"].AsInt) {
				ident = node ["Id"].AsInt;
				i=playersDefault.Count;
			} 

		}
		return ident;
	}
	public int getIdPais(int id)
	{
		int ident = 0;
		for (int i = 0; i < playersDefault.Count; ++i) { 
			var node = playersDefault [i];
			if (id == node ["Id"].AsInt) {
				ident = node ["Pais"].AsInt;
				i=playersDefault.Count;
			} 

		}
		return ident;
	}
	/// <summary>
	/// Returns the Id of the first entry, in file order, unlocked at exactly that level, or 0 when
	/// none is.
	/// </summary>
	public int getIdByLevel(int level)
	{
		int ident = 0;
		for (int i = 0; i < playersDefault.Count; ++i) { 
			var node = playersDefault [i];
			if (level == node ["LevelToUnlock"].AsInt) {
				ident = node ["Id"].AsInt;
				i=playersDefault.Count;
			} 

		}
		return ident;
	}



	public void JsonPlayer ()
	{
		
		// Only a missing key triggers the starting data; once it is saved, it is never rewritten
		// here.
		if (!PlayerPrefs.HasKey ("jsonPlayers")) {
			string dict = "{\"data\": " +
				"{\"Jugadores\":[{\"Id\":\"0\",\"Speed\":\"3\",\"Jump\":\"1\",\"Kick\":\"1\",\"Power\":\"1\",\"Punch\":\"1\",\"Health\":\"1\"}}]" +
				"}";
			PlayerPrefs.SetString ("jsonPlayers", dict);
		}
		json = SimpleJSON.JSON.Parse (PlayerPrefs.GetString ("jsonPlayers"));
		players = json ["data"]["Jugadores"];
		totalMyPlayers = players.Count;
	
	}


	/// <summary>
	/// Values are written as JSON strings and read back with AsInt.
	/// </summary>
	public void addPlayer(int id,int speed,int jump,int kick,int power,int punch,int health){
		string character = "{\"data\": " +
			"[{\"Id\":\"" + id + "\",\"Speed\":\"" + speed + "\",\"Jump\":\"" + jump + "\",\"Kick\":\"" + kick + "\",\"Power\":\"" + power + "\",\"Punch\":\"" + punch + "\",\"Health\":\"" + health + "\"}]" +
			"}";

		//We create a new node based on that string. 
		nuevoNodo = SimpleJSON.JSON.Parse(character);

		// The new entry is appended to the owned array and the document is saved at once.
		PatchJsonPlayers(nuevoNodo);
	}
	/// <summary>
	/// Raises one stat by 1 and saves, for example Speed "3" becomes "4"; an id that is not owned
	/// changes nothing.
	/// </summary>
	public void setSpeed(int id){
		for (int i = 0; i < players.Count; ++i) { 
			var node = players [i];
			if (id == node ["Id"].AsInt) {
				node["Speed"] = (node["Speed"].AsInt +1).ToString();
				saveJson ();
				i=players.Count;
			} 

		}



	}
	public void setJump(int id){
		for (int i = 0; i < players.Count; ++i) { 
			var node = players [i];
			if (id == node ["Id"].AsInt) {
				node["Jump"] = (node["Jump"].AsInt +1).ToString();
				saveJson ();
				i=players.Count;
			} 

		}



	}
	public void setKick(int id){
		for (int i = 0; i < players.Count; ++i) { 
			var node = players [i];
			if (id == node ["Id"].AsInt) {
				node["Kick"] = (node["Kick"].AsInt +1).ToString();
				saveJson ();
				i=players.Count;
			} 

		}



	}
	public void setPower(int id){
		for (int i = 0; i < players.Count; ++i) { 
			var node = players [i];
			if (id == node ["Id"].AsInt) {
				node["Power"] = (node["Power"].AsInt +1).ToString();
				saveJson ();
				i=players.Count;
			} 

		}



	}
	public void setPunch(int id){
		for (int i = 0; i < players.Count; ++i) { 
			var node = players [i];
			if (id == node ["Id"].AsInt) {
				node["Punch"] = (node["Punch"].AsInt +1).ToString();
				saveJson ();
				i=players.Count;
			} 

		}



	}
	public void setHealth(int id){
		for (int i = 0; i < players.Count; ++i) { 
			var node = players [i];
			if (id == node ["Id"].AsInt) {
				node["Health"] = (node["Health"].AsInt +1).ToString();
				saveJson ();
				i=players.Count;
			} 

		}



	}
	/// <summary>
	/// Like getPlayerPropertiesC, this reads by array position.
	/// </summary>
	public string getNombre(int id){
		string nombre=string.Empty;
		nombre = (string)playersDefault [id] ["Nombre"]  ;

		return nombre;
	}
	private void saveJson(){
		PlayerPrefs.SetString("jsonPlayers",json.ToString ());

	}
	/// <summary>
	/// Each child of the data array is appended, so a patch can add several characters. The array
	/// is then reassigned into json before serializing.
	/// </summary>
	void PatchJsonPlayers(JSONNode character){
		foreach (JSONNode item in character["data"].Childs)
		{
			players.Add(item);
		}
		json ["data"]["Jugadores"] = players;
		PlayerPrefs.SetString ("jsonPlayers", json.ToString ());
	
	}

	/// <summary>
	/// Returns the key used in the countries section of Idioma for country ids 0 to 27; other ids
	/// give string.Empty.
	/// </summary>
	string namePais(int idPais){
		string pais= string.Empty;
		switch (idPais) {
		case 0:
			pais = "belmelio";
			break;
		case 1:
			pais = "england";
			break;
		case 2:
			pais = "spain";
			break;
		case 3:
			pais = "argentina";
			break;
		case 4:
			pais = "mexico";
			break;
		case 5:
			pais = "germany";
			break;
		case 6:
			pais = "brazil";
			break;
		case 7:
			pais = "usa";
			break;
		case 8:
			pais = "saudi";
			break;
		case 9:
			pais = "colombia";
			break;
		case 10:
			pais = "costa";
			break;
		case 11:
			pais = "israel";
			break;
		case 12:
			pais = "russia";
			break;
		case 13:
			pais = "italy";
			break;
		case 14:
			pais = "japan";
			break;
		case 15:
			pais = "transylvania";
			break;
		case 16:
			pais = "unknow";
			break;
		case 17:
			pais = "netherlands";
			break;
		case 18:
			pais = "portugal";
			break;
		case 19:
			pais = "france";
			break;
		case 20:
			pais = "noth";
			break;
		case 21:
			pais = "china";
			break;
		case 22:
			pais = "chile";
			break;
		case 23:
			pais = "gales";
			break;
		case 24:
			pais = "uruguay";
			break;
		case 25:
			pais = "corea";
			break;
		case 26:
			pais = "suecia";
			break;
		case 27:
			pais = "filipinas";
			break;

		}
		return pais;
	}

	/// <summary>
	/// Pairs each position with its LevelToUnlock and sorts by level. OrderBy keeps ties in file
	/// order, so levels 0,5,2 give arrayIndices 0,2,1.
	/// </summary>
	void orderPlayerByLevel(){

		int cont =0;
		List<diccionario> list = new List<diccionario>();


		for (int i = 0; i < playersDefault.Count; i++) { 

			diccionario item = new diccionario();
			item.id = i;
			item.nivel = playersDefault [i] ["LevelToUnlock"].AsInt;
			list.Add (item);

		
		
		}


		foreach (var item in list.OrderBy(i => i.nivel))
		{
			arrayIndices[cont]=item.id;
			cont++;

		}

	}
	/// <summary>
	/// Holds one table position and its unlock level for the sort.
	/// </summary>
	public class diccionario
	{
		public int id
		{
			get;
			set;

		}
		public int nivel
		{
			get;
			set;

		}

	}

}
