/*
 * Keeps tutorial completion flags as JSON in PlayerPrefs "Tutorial", writing a default on first
 * run. The object survives scene loads so the parsed node is shared.
 */
using UnityEngine;
using SimpleJSON;

public class Tutorial : MonoBehaviour {
	JSONNode jSon;
	JSONNode jTutorial;
	// Use this for initialization
	void Start () {

		if (!PlayerPrefs.HasKey ("Tutorial")) {
			string jsonC = "{\"Tutorial\": [{\"1\":\"0\"}{\"2\":\"0\"}{\"3\":\"0\"}{\"4\":\"0\"}{\"5\":\"0\"}"+
				"{\"6\":\"0\"}" +
				"{\"7\":\"0\"}" +
					"{\"8\":\"0\"}{\"9\":\"0\"}{\"10\":\"0\"}{\"11\":\"0\"}}]";
			PlayerPrefs.SetString ("Tutorial",jsonC);
		}
		jSon = JSON.Parse(PlayerPrefs.GetString("Tutorial"));
		jTutorial = jSon ["Tutorial"];
        DontDestroyOnLoad(gameObject);
	}
	/// <summary>
	/// Reads the first value of entry id as an int; any exception gives 0.
	/// </summary>
	public int getPaso(int id){
		int res = 0;
		try{
			res = jTutorial[id][0].AsInt;
		}catch(System.Exception){

		}
		return res;

	}
	/// <summary>
	/// Sets the entry to "1" and writes the whole document back, so the flag persists.
	/// </summary>
	public void setPaso(int id){
		jTutorial[id][0].Value = "1";
		saveJson ();
		print ("Set");
	}
	void saveJson(){
		PlayerPrefs.SetString ("Tutorial",jSon.ToString());
	}
	
	// Update is called once per frame
	void Update () {
		// Keys 7 and 8 print and set entry 1.
		if (Input.GetKeyDown ("7")) {
			print ("Dato Obtenido "+getPaso(1));
		}
		if(Input.GetKeyDown("8")){
			setPaso(1);
		}
	}
}
