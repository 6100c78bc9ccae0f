// The friends panel of the conquest screen (object fbConquest): the friends' best marks against the opponent shown, from the synced FriendsConq, one fbUpdateConquest row each (up to four).
using UnityEngine;
using SimpleJSON;

public class fbConquista : MonoBehaviour {

	public GameObject primero, segundo, tercero, cuarto;

	JSONNode au;
	jConquista jsonConquista;

	public void personaje (int indice) {
		if (jsonConquista == null) {
			jsonConquista = GameObject.FindGameObjectWithTag ("jConquista").GetComponent<jConquista> ();
		}
		au = JSON.Parse (PlayerPrefs.GetString ("FriendsConq"));
		int id = jsonConquista.getId (indice);
		JSONNode json = null;
		if (au != null) {
			for (int i = 0; i < au.Count; i++) {
				if (au [i] ["perso"].AsInt == id) {
					json = au [i] ["marcadores"];
					i = au.Count;
				}
			}
		}
		int total = json != null ? json.Count : 0;
		GameObject[] filas = { primero, segundo, tercero, cuarto };
		for (int i = 0; i < filas.Length; i++) {
			filas [i].SetActive (i < total);
			if (i < total) {
				fbUpdateConquest fila = filas [i].GetComponent<fbUpdateConquest> ();
				fila.face = filas [i].GetComponent<NuestroFacebook> ();
				fila.initWith (json [i]);
			}
		}
	}
}
