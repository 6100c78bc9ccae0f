using UnityEngine;
using SimpleJSON;

// The language every screen reads its texts from: Idioma.instance.idioma[section][key],
// loaded for PlayerPrefs "Idioma" (1 English, 2 Spanish, 3 French).
public class Idioma {

	static Idioma _instance;
	public JSONNode idioma;
	static string[] archivos = { "English", "English", "Spanish", "French" };

	public static Idioma instance {
		get {
			if (_instance == null) {
				_instance = new Idioma ();
				_instance.updateIdioma ();
			}
			return _instance;
		}
	}

	public void updateIdioma () {
		int actual = PlayerPrefs.GetInt ("Idioma", 1);
		if (actual < 1 || actual >= archivos.Length)
			actual = 1;
		TextAsset asset = Resources.Load (archivos [actual]) as TextAsset;
		idioma = JSON.Parse (asset.text);
	}
}
