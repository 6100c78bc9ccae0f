// The full ranking of one leaderboard category (the "productos" panel a category row opens): one BotonProducto row per player, in ranking order.
using UnityEngine;
using SimpleJSON;

public class Productos : MonoBehaviour {

	public GameObject lista;
	public tk2dTextMesh titulo;

	private JSONNode catego;

	public void initWith (JSONNode friends, JSONNode world, bool mundial) {
		if (mundial) {
			catego = world;
		} else {
			catego = friends;
		}
		foreach (Transform fila in lista.transform) {
			DestroyObject (fila.gameObject);
		}
		if (catego == null) {
			return;
		}
		titulo.text = (string)Idioma.instance.idioma ["stats"] [(string)catego ["nombre"]];

		JSONNode ar = catego ["marcadores"];
		for (int i = 0; i < ar.Count; i++) {
			GameObject fila = (GameObject)Instantiate (Resources.Load ("Leaderboards/BotonProducto"));
			fila.name = "BotonProducto" + (i + 1);
			fila.transform.parent = lista.transform;
			fila.transform.localPosition = new Vector3 (0, -1.1f * i, 0);
			BotonProducto boton = fila.GetComponent<BotonProducto> ();
			boton.face = fila.GetComponent<NuestroFacebook> ();
			ar [i] ["categoria"] = (string)catego ["nombre"];
			boton.initWith (ar [i], i + 1);
		}
	}
}
