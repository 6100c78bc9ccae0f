// The friends panel of the conquest screen (object fbConquest): the friends' best marks against the opponent shown, from the synced FriendsConq, one fbUpdateConquest row each (up to four).
using UnityEngine;
using SimpleJSON;

public class fbConquista : MonoBehaviour {

	public GameObject primero, segundo, tercero, cuarto;

	JSONNode amigos;
	jConquista jsonConquista;

	/// <summary>
	/// Shows the friends' marks against the opponent at indice. With no FriendsConq data, or no
	/// entry for that opponent's id, all four rows are hidden.
	/// </summary>
	public void personaje (int indice) {
		if (jsonConquista == null) {
			jsonConquista = GameObject.FindGameObjectWithTag ("jConquista").GetComponent<jConquista> ();
		}
		amigos = JSON.Parse (PlayerPrefs.GetString ("FriendsConq"));
		int id = jsonConquista.getId (indice);
		JSONNode marcadores = null;
		if (amigos != null) {
			for (int i = 0; i < amigos.Count; i++) {
				if (amigos [i] ["perso"].AsInt == id) {
					marcadores = amigos [i] ["marcadores"];
					// Setting i to Count stops at the first entry for this id, so later duplicates
					// are ignored.
					i = amigos.Count;
				}
			}
		}
		int total = marcadores != null ? marcadores.Count : 0;
		// Only the first four marks get a row; any more are not shown.
		GameObject[] filas = { primero, segundo, tercero, cuarto };
		for (int i = 0; i < filas.Length; i++) {
			filas [i].SetActive (i < total);
			if (i < total) {
				fbUpdateConquest fila = filas [i].GetComponent<fbUpdateConquest> ();
				fila.face = filas [i].GetComponent<NuestroFacebook> ();
				fila.initWith (marcadores [i]);
			}
		}
	}
}
