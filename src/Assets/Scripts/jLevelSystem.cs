/*
 * Keeps a list of achievement counters in PlayerPrefs as JSON, each with a score, a level, the
 * previous threshold ("Points") and the next threshold ("plvlUp"). Start seeds and loads the list.
 * setLevel adds score, levels counters up, raises the global "Master" level, grants a Points
 * reward and queues level-up and rank-up animations. After each load or update, LosMasCercanos
 * ranks the counters by progress and writes three summary strings to PlayerPrefs. Rank names come
 * from fixed Master thresholds, and showNewRanking repeats those thresholds to decide when a
 * rank-up plays.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using SimpleJSON;


public class jLevelSystem : MonoBehaviour {

	/// <summary>
	/// Root of the parsed data; saveJson serialises this whole node, so edits made through lSystem
	/// reach storage only when it is called.
	/// </summary>
	private JSONNode miJson;
	private JSONNode lSystem;
	private JSONNode nuevos;
	public bool started = false;
	/// <summary>
	/// Master level at the last reward, so setLevel grants one reward only when Master has moved
	/// since then.
	/// </summary>
	private int levelAnterior;
	private int levelSubidos;
	public int total;
	private Conquista conquista;
	public top sTop;
	private Tutorial tutorial;
	private bool tuto;

	void Start(){
		DontDestroyOnLoad (gameObject);
		// Seeds the default counters only on first run; later runs load the stored progress
		// unchanged.
		if (!PlayerPrefs.HasKey ("LevelSystem")) {
			string defaultJson = "{\"LevelSystem\": [" +

								"{\"Id\":\"0\",\"Name\":\"goals scored\",\"Score\":\"0\",\"Level\":\"0\",\"Points\":\"0\",\"plvlUp\":\"5\",\"keyName\":\"goals\"}," +
								"{\"Id\":\"1\",\"Name\":\"damage done\",\"Score\":\"0\",\"Level\":\"0\",\"Points\":\"0\",\"plvlUp\":\"20\",\"keyName\":\"damage\"}," +
								"{\"Id\":\"2\",\"Name\":\"matches won\",\"Score\":\"0\",\"Level\":\"0\",\"Points\":\"0\",\"plvlUp\":\"1\",\"keyName\":\"wons\"}," +
								"{\"Id\":\"3\",\"Name\":\"k.o.'s achieved\",\"Score\":\"0\",\"Level\":\"0\",\"Points\":\"0\",\"plvlUp\":\"3\",\"keyName\":\"kos\"}," +
								"{\"Id\":\"4\",\"Name\":\"consecutive wins\",\"Score\":\"0\",\"Level\":\"0\",\"Points\":\"0\",\"plvlUp\":\"1\",\"keyName\":\"winsRow\"}," +
								"{\"Id\":\"5\",\"Name\":\"tournament match wins\",\"Score\":\"0\",\"Level\":\"0\",\"Points\":\"0\",\"plvlUp\":\"1\",\"keyName\":\"tournamentMatchs\"}," +
								"{\"Id\":\"6\",\"Name\":\"arcade match wins\",\"Score\":\"0\",\"Level\":\"0\",\"Points\":\"0\",\"plvlUp\":\"1\",\"keyName\":\"arcadeMatchs\"}," +
								"{\"Id\":\"7\",\"Name\":\"costumes purchased\",\"Score\":\"0\",\"Level\":\"0\",\"Points\":\"0\",\"plvlUp\":\"1\",\"keyName\":\"costumes\"}," +
								"{\"Id\":\"8\",\"Name\":\"boots purchased\",\"Score\":\"0\",\"Level\":\"0\",\"Points\":\"0\",\"plvlUp\":\"1\",\"keyName\":\"boots\"}," +
								"{\"Id\":\"9\",\"Name\":\"balls purchased\",\"Score\":\"0\",\"Level\":\"0\",\"Points\":\"0\",\"plvlUp\":\"1\",\"keyName\":\"balls\"}," +
								"{\"Id\":\"10\",\"Name\":\"power shots purchased\",\"Score\":\"0\",\"Level\":\"0\",\"Points\":\"0\",\"plvlUp\":\"1\",\"keyName\":\"powers\"}," +
								"{\"Id\":\"11\",\"Name\":\"tournament wins\",\"Score\":\"0\",\"Level\":\"0\",\"Points\":\"0\",\"plvlUp\":\"1\",\"keyName\":\"tournaments\"}," +
								"{\"Id\":\"12\",\"Name\":\"arcade wins\",\"Score\":\"0\",\"Level\":\"0\",\"Points\":\"0\",\"plvlUp\":\"1\",\"keyName\":\"arcades\"}," +
								"{\"Id\":\"13\",\"Name\":\"stat upgrades purchased\",\"Score\":\"0\",\"Level\":\"0\",\"Points\":\"0\",\"plvlUp\":\"1\",\"keyName\":\"statsUpgraded\"}," +
								"{\"Id\":\"14\",\"Name\":\"league match wins\",\"Score\":\"0\",\"Level\":\"0\",\"Points\":\"0\",\"plvlUp\":\"1\",\"keyName\":\"leagueMatchs\"}," +
								"{\"Id\":\"15\",\"Name\":\"survival match wins\",\"Score\":\"0\",\"Level\":\"0\",\"Points\":\"0\",\"plvlUp\":\"1\",\"keyName\":\"survivalMatchs\"}," +
								"{\"Id\":\"16\",\"Name\":\"final cup match wins\",\"Score\":\"0\",\"Level\":\"0\",\"Points\":\"0\",\"plvlUp\":\"1\",\"keyName\":\"finalCupMatchs\"}," +
								"{\"Id\":\"17\",\"Name\":\"league wins\",\"Score\":\"0\",\"Level\":\"0\",\"Points\":\"0\",\"plvlUp\":\"1\",\"keyName\":\"leagues\"}," +
								"{\"Id\":\"18\",\"Name\":\"final cup wins\",\"Score\":\"0\",\"Level\":\"0\",\"Points\":\"0\",\"plvlUp\":\"1\",\"keyName\":\"finalCups\"}," +
								"{\"Id\":\"19\",\"Name\":\"multiplayer wins\",\"Score\":\"0\",\"Level\":\"0\",\"Points\":\"0\",\"plvlUp\":\"1\",\"keyName\":\"multiplayer\"}," +
								"{\"Id\":\"20\",\"Name\":\"characters purchased\",\"Score\":\"0\",\"Level\":\"0\",\"Points\":\"0\",\"plvlUp\":\"1\",\"keyName\":\"characters\"}" +
								"}]";

			PlayerPrefs.SetString ("LevelSystem", defaultJson);
		}
		miJson = JSON.Parse (PlayerPrefs.GetString ("LevelSystem"));
		lSystem = miJson ["LevelSystem"];
		total = lSystem.Count;

		// Builds the bar strings from the loaded data so they exist before any score changes.
		LosMasCercanos ();

		levelAnterior = PlayerPrefs.GetInt("Master");
		levelSubidos=0;
		// LevelSubidos totals the rewards earned inside the "Game" scene and is reset each time
		// this object starts.
		PlayerPrefs.SetInt("LevelSubidos",0);
		if(GameObject.Find("Computer")){
			conquista = GameObject.Find("Computer").GetComponent<Conquista>();
		}

	}

	/// <summary>
	/// Ranks every counter by progress toward its next level and stores the two closest as Bar1 and
	/// Bar2, plus one random entry from the 3rd position onward as Bar3.
	/// </summary>
	public void LosMasCercanos(){
		int cont = 0;

		List<diccionario> orden = new List<diccionario>();
		for (int i = 0; i < lSystem.Count; i++) {
			diccionario uno = new diccionario();
			uno.id = i;
			// Progress runs from the previous threshold to the next one, e.g. Score 3, Points 0,
			// plvlUp 5 gives (3-0)/(5-0) = 0.6.
			uno.porcentaje = (getSocore(i)-getLastPoints(i))/(getPointsToLevelUp(i)-getLastPoints(i));
			uno.nivel = lSystem[i]["Level"].AsInt;
			orden.Add(uno);
		}

		diccionario tmp=null;
		// Bubble sort into descending progress, so the closest counters come first.
		for (int i = 0; i < orden.Count; ++i) {
			for (int j = 0; j < orden.Count - 1; ++j) {
				if (orden [j+1].porcentaje > orden [j].porcentaje) {
					tmp = orden [j+1];
					orden [j+1] = orden [j];
					orden [j] = tmp;
				} 			
			}
		}

		// A second pass orders equal progress by ascending level, so lower-level counters win
		// ties.
		for (int i = 0; i < orden.Count; ++i) {
			for (int j = 0; j < orden.Count - 1; ++j) {
				if (orden[j+1].porcentaje == orden[j].porcentaje && orden [j+1].nivel < orden[j].nivel) {
					tmp = orden [j+1];
					orden [j+1] = orden [j];
					orden [j] = tmp;
				} 			
			}
		}

		// The integer Range excludes its upper bound, so Bar3 takes a position from 3 to 21;
		// positions beyond the list length write nothing.
		int aleatorio = UnityEngine.Random.Range (3, 22);

		foreach(diccionario item in orden){
			cont++;
			if(cont == 1){
				// Stored as "keyName,gained/needed,progress,level", e.g. "goals,03/05,0.6,0";
				// {0:00} pads to two digits.
				PlayerPrefs.SetString("Bar1", (string)lSystem[item.id]["keyName"]+","+
					string.Format("{0:00}",(getSocore(item.id)-getLastPoints(item.id)))+"/"+
					string.Format("{0:00}",(getPointsToLevelUp(item.id)-getLastPoints(item.id)))+","+
					item.porcentaje+","+item.nivel
				);
			}

			if(cont == 2){
				PlayerPrefs.SetString("Bar2", (string)lSystem[item.id]["keyName"]+","+
					string.Format("{0:00}",(getSocore(item.id)-getLastPoints(item.id)))+"/"+
					string.Format("{0:00}",(getPointsToLevelUp(item.id)-getLastPoints(item.id)))+","+
					item.porcentaje+","+item.nivel
				);
			}

			if(cont == aleatorio){
				PlayerPrefs.SetString("Bar3", (string)lSystem[item.id]["keyName"]+","+
					string.Format("{0:00}",(getSocore(item.id)-getLastPoints(item.id)))+"/"+
					string.Format("{0:00}",(getPointsToLevelUp(item.id)-getLastPoints(item.id)))+","+
					item.porcentaje+","+item.nivel
				);
			}
		}

	}

	public string getNombre(int id){
		return (string)lSystem [id] ["Name"];
	}

	public string getKeyName(int id){
		return (string)lSystem [id] ["keyName"];
	}

	public float getActualLevel(int id){
		return lSystem [id] ["Level"].AsFloat;
	}

	public float getPointsToLevelUp(int id){
		return lSystem [id] ["plvlUp"].AsFloat;
	}

	public float getSocore(int id){
		return lSystem [id] ["Score"].AsFloat;
	}

	public float getLastPoints(int id){
		return lSystem [id] ["Points"].AsFloat;
	}

	/// <summary>
	/// Adds points to the counter whose Id matches, then levels it up as many times as the new
	/// score allows. tipo selects how the next threshold grows, and constante is used only by tipo
	/// 1.
	/// </summary>
	public void setLevel(int id,int points,int constante, int tipo){
		// Progress is ignored until the tutorial has reached phase 7.
		if (PlayerPrefs.GetInt ("TutorialFase") < 7) {
			return;
		}
		for (int i=0; i<lSystem.Count; i++) {		
			JSONNode nuevos = lSystem [i];
			if(id == nuevos["Id"].AsInt){
				nuevos["Score"] = (nuevos ["Score"].AsInt + points).ToString();
				// A loop rather than an if, because one large gain can cross several thresholds at
				// once.
				while(nuevos["Score"].AsInt >= nuevos["plvlUp"].AsInt){
					nuevos["Level"] = (nuevos ["Level"].AsInt+1).ToString();
					int pasadoLevelUpPar = nuevos["plvlUp"].AsInt;

					if(tipo==1){
						// Adds the width of the level just finished plus constante, e.g. plvlUp 5,
						// Points 0, constante 2 gives 5+(5-0+2) = 12, and the next step gives
						// 12+(12-5+2) = 21.
						nuevos["plvlUp"] = (nuevos ["plvlUp"].AsInt+(nuevos ["plvlUp"].AsInt-nuevos["Points"].AsInt+constante)) .ToString();
					}else if(tipo == 2){
						// tipo 2 works like tipo 1 with a fixed extra of 1 through level 4 and 5
						// from level 5 on; tipo 3 just raises the threshold by one.
						if(nuevos ["Level"].AsInt>4){
							nuevos["plvlUp"] = (nuevos ["plvlUp"].AsInt + (nuevos["plvlUp"].AsInt - nuevos["Points"].AsInt + 5)).ToString();
						}else{
							nuevos["plvlUp"] = (nuevos ["plvlUp"].AsInt + (nuevos["plvlUp"].AsInt - nuevos["Points"].AsInt + 1)).ToString();
						}
					}else if(tipo == 3){
						nuevos["plvlUp"] = (nuevos ["plvlUp"].AsInt + 1).ToString();
					}


					// The old threshold becomes the new baseline, so progress toward the next
					// level starts from zero.
					nuevos["Points"] = pasadoLevelUpPar.ToString();
					// In the "Sincro" scene the counter levels up but the global Master level is
					// not raised.
					if(Application.loadedLevelName != "Sincro"){
						PlayerPrefs.SetInt ("Master", PlayerPrefs.GetInt ("Master") + 1);
					}

					// Checks the Master value after the increment, so the rank-up fires when
					// Master lands exactly on a rank threshold.
					if(showNewRanking (PlayerPrefs.GetInt ("Master"))){
						if(Application.loadedLevelName != "Sincro"){
							Invoke("RangoUp",2.5f);
						}
					}

					LevelUp();
					if(conquista!=null){
						conquista.UpdateStates();
					}
				}
				// Forces the outer loop to end once the matching Id has been handled.
				if(lSystem.Count>0){
					i = lSystem.Count+1;
				}
					
			}

		}

		// The reward is granted once per call however many levels were gained, e.g. Master 10
		// gives 50+2*10 = 70 Points; in "Game" the same amount is also added to LevelSubidos.
		if (Application.loadedLevelName != "Game") {
			if (levelAnterior != PlayerPrefs.GetInt ("Master")) {
				PlayerPrefs.SetInt ("Points", PlayerPrefs.GetInt ("Points") + (50 + (2 * PlayerPrefs.GetInt ("Master"))));
				levelAnterior = PlayerPrefs.GetInt ("Master");
			}
		} else {
			if (levelAnterior != PlayerPrefs.GetInt ("Master")) {
				PlayerPrefs.SetInt ("LevelSubidos", PlayerPrefs.GetInt ("LevelSubidos") + (50 + (2 * PlayerPrefs.GetInt ("Master"))));
				PlayerPrefs.SetInt ("Points", PlayerPrefs.GetInt ("Points") + (50 + (2 * PlayerPrefs.GetInt ("Master"))));
				levelAnterior = PlayerPrefs.GetInt ("Master");
			}
		}
		LosMasCercanos ();
	}

	

	/// <summary>
	/// Saves the data and shows the level-up animation. If one is still on screen, it retries every
	/// 1.5 seconds, so several level-ups play one after another.
	/// </summary>
	void LevelUp(){
		if (Application.loadedLevelName == "Sincro" ) {
			return;
		}
		saveJson ();

		GameObject objLevelup = GameObject.Find ("anim_levelup");
		if (objLevelup == null) {
			objLevelup = (GameObject)Instantiate (Resources.Load ("Prefabs/Rangos/anim_levelup"));
			objLevelup.name = "anim_levelup";

		} else {
			// Because the retry calls this method again, the save repeats on each attempt.
			Invoke("LevelUp",1.5f);
		}
	}

	void Pause(){
	}

	/// <summary>
	/// Shows the rank-up animation only after any level-up animation is gone, polling every 1.5
	/// seconds.
	/// </summary>
	void RangoUp(){
		if (Application.loadedLevelName == "Splash" || Application.loadedLevelName == "Sincro") {
			return;
		}
		GameObject objLevelup = GameObject.Find ("anim_levelup");
		if (objLevelup == null) {
			GameObject rankup = (GameObject)Instantiate (Resources.Load ("Prefabs/Rangos/rankup"));
			rankup.name="rankup";

		} else {

			Invoke("RangoUp",1.5f);
		}
	}

	/// <summary>
	/// Returns true only for the exact Master values where getLevelRankingString changes its name;
	/// the two lists must stay in step.
	/// </summary>
	private bool showNewRanking(int masterLevel){
		if( masterLevel==1000 || masterLevel==750 || masterLevel==600 || masterLevel==500 || masterLevel==420 || masterLevel==350 || masterLevel==290 ||
			masterLevel==240 || masterLevel==195 || masterLevel==155 || masterLevel==120 || masterLevel==90  || masterLevel==65  || masterLevel==45  ||
			masterLevel==30  || masterLevel==20  || masterLevel==12  || masterLevel==6   || masterLevel==2 ){
			return true;
		}else{
			return false;
		}

	}


	/// <summary>
	/// Checks thresholds from the highest down, so the first match is the rank, e.g. 100 passes 120
	/// and matches 90, giving "skillfull".
	/// </summary>
	public string getLevelRankingString(int masterLevel){
		if (masterLevel >= 1000)
			return "god";
		if (masterLevel >= 750)
			return "legend";
		if (masterLevel >= 600)
			return "hero";
		if (masterLevel >= 500)
			return "master";
		if (masterLevel >= 420)
			return "superstar";
		if (masterLevel >= 350)
			return "star";
		if (masterLevel >= 290)
			return "expert";
		if (masterLevel >= 240)
			return "pro";
		if (masterLevel >= 195)
			return "advanced";
		if (masterLevel >= 155)
			return "mvp";
		if (masterLevel >= 120)
			return "captain";
		if (masterLevel >= 90)
			return "skillfull";
		if (masterLevel >= 65)
			return "experienced";
		if (masterLevel >= 45)
			return "talent";
		if (masterLevel >= 30)
			return "reserve";
		if (masterLevel >= 20)
			return "amateur";
		if (masterLevel >= 12)
			return "newcommer";
		if (masterLevel >= 6)
			return "apprentice";
		if (masterLevel >= 2)
			return "waterboy";
		else
			return "noob";
	}

	/// <summary>
	/// Sets the consecutive-wins counter (index 4) back to its last threshold, clearing progress
	/// without lowering its level.
	/// </summary>
	public void setConsecutiveWins(){
		lSystem[4]["Score"] = lSystem [4] ["Points"];
		saveJson ();
	}

	public void saveJson(){
		PlayerPrefs.SetString ("LevelSystem", miJson.ToString ());
	}

	/// <summary>
	/// Holds one counter's list index, progress fraction and level, used to rank counters in
	/// LosMasCercanos.
	/// </summary>
	public class diccionario{
		public int id{get;set;}
		public float porcentaje{get;set;}
		public int nivel {get;set;}
	}
}
