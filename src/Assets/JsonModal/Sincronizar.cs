/*
 * Sends the player's locally saved progress to a sync server and stores parts of the reply back in
 * PlayerPrefs. Awake makes sure the LevelSystem, jConquista, JsonPlayers and Tickets objects exist
 * and seeds a default jGames entry. Start then either makes the login request or starts the ini
 * coroutine. ini packs the saved progress into a form, sends it and hands the request to
 * WaitForRequest, which parses the reply unless uCancel has set the disposed flag in the meantime.
 * A failed request shows a dialog that can restart ini.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Text;
using SimpleJSON;

public class Sincronizar : MonoBehaviour {
	JSONNode jConquest;
	JSONNode jPlayer;
	JSONNode jSystem;
	JSONNode jFriendsConq;
	JSONNode jLeaderBoards;
	JSONNode jRankConquista;
	public tk2dTextMesh txtsincro;
	GameObject lSystem;
	GameObject jPlayers;
	GameObject jTickets;
	GameObject jConquista;
	jLevelSystem levelSystem;
	MyPlayers myPlayer;

	/// <summary>
	/// Each shared object is looked up by tag and built from its prefab only when it is missing, so
	/// a scene that already has one keeps it.
	/// </summary>
	void Awake () {
		lSystem = GameObject.FindGameObjectWithTag ("LevelSystem");
		if (lSystem == null) {
			lSystem = Instantiate (Resources.Load ("Prefabs/LevelSystem")) as GameObject;
			lSystem.name = "LevelSystem";	
			levelSystem = lSystem.GetComponent<jLevelSystem> ();
		} else {
			levelSystem = lSystem.GetComponent<jLevelSystem> ();
		}

		jConquista = GameObject.FindGameObjectWithTag ("jConquista");
		if (jConquista == null) {
			jConquista = Instantiate (Resources.Load ("Prefabs/jConquista")) as GameObject;
			jConquista.name = "jConquista";	
		} 

		jPlayers = GameObject.FindGameObjectWithTag ("jsonPlayers");
		if (jPlayers == null) {
			jPlayers = Instantiate (Resources.Load ("Prefabs/JsonPlayers")) as GameObject;
			jPlayers.name = "JsonPlayers";	
		} 

		jTickets = GameObject.FindGameObjectWithTag ("Tickets");
		if (jTickets == null) {
			jTickets = Instantiate (Resources.Load ("Prefabs/Tickets")) as GameObject;
			jTickets.name = "Tickets";	
		} 

		// jGames is seeded only when the key is absent, because ini parses this key and reads
		// data.jGames from it.
		if (!PlayerPrefs.HasKey ("jGames")) {
			string jGames = "{\"data\": {\"jGames\":[{\"Id\":\"0\",\"Ganados\":\"0\",\"Perdidos\":\"0\"}}]}";
			PlayerPrefs.SetString("jGames",jGames);
		}
	}

	// Use this for initialization
	void Start () {
		
		// No sync starts here in the logged-out case; IniciarSincronizacion is public, so it can
		// start the sync later.
		if(!FB.IsLoggedIn){
			face.uRequest();
		}else{
			IniciarSincronizacion();
		}


		txtsincro.text = (string)Idioma.instance.idioma ["titles"] ["sincro"];
	}

	#region botones
	public void IniciarSincronizacion(){
		StartCoroutine("ini");
	}
		

	public void dCancel(){
		SoundManager.PlaySFX("playerline"); 
	}


	/// <summary>
	/// Setting disposed before disposing the request makes a pending WaitForRequest skip its reply
	/// handling; the Home scene is then loaded.
	/// </summary>
	public void uCancel(){
		disposed = true;
		print ("Boton");

		if(request != null){
			request.Dispose();
		}
			

		Application.LoadLevel("Home");
	}

	#endregion


	/// <summary>
	/// Shared by ini, uCancel and WaitForRequest: ini clears it at each start, uCancel sets it, and
	/// WaitForRequest checks it once the request finishes.
	/// </summary>
	private bool disposed = false;
	IEnumerator ini(){
		print("init ");
		disposed = false;


		// Avance, jsonPlayers, LevelSystem and jGames must hold JSON with the paths read below,
		// because the parsed subtrees are serialized again as form fields.
		JSONNode avance = JSON.Parse(PlayerPrefs.GetString ("Avance"));
		avance = avance ["data"] ["Avance"];

		WWWForm form = new WWWForm ();

		form.AddField ("jConquista",avance.ToString ());

		JSONNode json = JSON.Parse(PlayerPrefs.GetString ("jsonPlayers"));
		json = json ["data"] ["Jugadores"];

		form.AddField ("jPlayers",json.ToString ());

		JSONNode jLevelS = JSON.Parse(PlayerPrefs.GetString("LevelSystem"));
			jLevelS = jLevelS ["LevelSystem"];
		// Each LevelSystem entry adds one field named by its keyName with its Score as the value;
		// an entry with keyName X and Score 120 sends X=120.
		for (int i = 0; i < jLevelS.Count; i++) {
			JSONNode llave = jLevelS [i];
			form.AddField (llave ["keyName"], llave ["Score"]);
		}
		form.AddField ("siguiente",PlayerPrefs.GetInt ("ConquistaSiguienteV1"));
		form.AddField ("master",PlayerPrefs.GetInt ("Master").ToString());
		form.AddField ("id",PlayerPrefs.GetString ("FacebookID"));
		form.AddField ("friends",PlayerPrefs.GetString("FBFriends"));

		print ("Te mando Powers " + PlayerPrefs.GetString ("PowersAvance"));
		print ("Te mando Balls " + PlayerPrefs.GetString ("BallsAvance"));
		print ("Te mando costumes " + PlayerPrefs.GetString ("CostumesAvance"));
		print ("Te mando boots " + PlayerPrefs.GetString ("BootsAvance"));

		form.AddField ("powersAvance",PlayerPrefs.GetString ("PowersAvance"));
		form.AddField ("ballsAvance",PlayerPrefs.GetString ("BallsAvance"));
		form.AddField ("costumesAvance",PlayerPrefs.GetString ("CostumesAvance"));
		form.AddField ("bootsAvance",PlayerPrefs.GetString ("BootsAvance"));

		form.AddField ("recordSurvival",PlayerPrefs.GetInt ("RecordSurvival"));
		JSONNode jGame = JSON.Parse (PlayerPrefs.GetString ("jGames"));
		jGame = jGame ["data"] ["jGames"];

		form.AddField ("jGames",jGame.ToString());

		print("Req jGames" + jGame.ToString());
		print ("Req Jconquista" + avance.ToString ());
		print ("Req jPlayers" + json.ToString ());
		print ("Req levelSystem" + jLevelS.ToString ());
		print ("Req siguiente" + PlayerPrefs.GetInt ("ConquistaSiguienteV1"));
		print ("Req master" + PlayerPrefs.GetInt ("Master"));
		print ("Req id " + PlayerPrefs.GetString("FacebookID"));
		print ("Req friends " + PlayerPrefs.GetString("FBFriends"));
		print ("Req powersAvance " + PlayerPrefs.GetString("PowersAvance"));

		string url = "https://sync.example/index.php/user/sincro";
		// Constructing the WWW starts the request. ini ends right after handing it to
		// WaitForRequest, so ini does not wait for the reply.
		request = new WWW (url, form);
		print ("request conq");
		StartCoroutine(WaitForRequest(request));

		if(request == null){
			yield return null;
		}
	}

	public NuestroFacebook face;

	WWW request;
	IEnumerator WaitForRequest(WWW www)
	{
		yield return www;
		// The flag is checked after the yield, so a cancel made while the request is in flight
		// skips both the success branch and the error branch.
		if(!disposed){
			// check for errors
			if (www.error == null)
			{
				print("Json con" + www.text);

				JSONNode respuesta = JSON.Parse(www.text);
				jSystem = respuesta ["jSystem"];
				jPlayer = respuesta ["jPlayers"];
				jConquest = respuesta["jConquista"];
				jFriendsConq = respuesta["friendsConq"];
				jRankConquista = respuesta["fri"];

				// Only the friends conquest, rank and leaderboard parts are written to PlayerPrefs
				// here; jSystem, jPlayers and jConquista stay in fields and are only printed.
				PlayerPrefs.SetString("FriendsConq",jFriendsConq.ToString());
				PlayerPrefs.SetString("RankConq",jRankConquista.ToString());


				jLeaderBoards = respuesta["jLeaderboards"];
				PlayerPrefs.SetString("Friends",jLeaderBoards["friends"].ToString());
				PlayerPrefs.SetString("World",jLeaderBoards["world"].ToString());


				print("Recibe jSystem" + jSystem.ToString ());
				print("Ciantos tiene " + jSystem.Count);
				 

				print ("Test Powers " + PlayerPrefs.GetString ("PowersAvance"));
				print ("Test Balls " + PlayerPrefs.GetString ("BallsAvance"));
				print ("Test costumes " + PlayerPrefs.GetString ("CostumesAvance"));
				print ("Test boots " + PlayerPrefs.GetString ("BootsAvance"));
				print ("Test recordS " + PlayerPrefs.GetInt ("RecordSurvival"));
				print ("Test Conquista Siguiente " + PlayerPrefs.GetInt ("ConquistaSiguienteV1"));
				print ("Test Master " + PlayerPrefs.GetInt ("Master"));

			}
			else
			{
				UnityEngine.Debug.Log("WWW Error: "+ www.error);

				print ("Error " + www.text);
				// Choosing yes restarts ini by name, which rebuilds the form from the current
				// preferences; choosing no leaves the scene as it is.
				DialogManager.Instance.ShowSelectDialog((string)Idioma.instance.idioma ["alerts"] ["Error"] , (string)Idioma.instance.idioma ["alerts"]["sincroError"], result => { 
					if(result){
						StartCoroutine("ini");
					}else{}
				});
			}    
		}else{
			// Sincronizado is set to 1 when an earlier successful sync has already saved a Friends
			// leaderboard, and to 0 otherwise.
			print ("Dispose");
			if(PlayerPrefs.HasKey("Friends")){
				PlayerPrefs.SetInt ("Sincronizado", 1);
			}else{
				PlayerPrefs.SetInt ("Sincronizado", 0);
			}
		}
	}


}
