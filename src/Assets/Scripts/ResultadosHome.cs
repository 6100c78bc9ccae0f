// The coins-won counter (tag "ResultHome", kept between scenes; tag "TempCoins" in a match): banks the coins won into Points and counts the coin counter up.
using UnityEngine;
using System.Collections;

public class ResultadosHome : MonoBehaviour {

	public int coinsWin;
	public Points points;
	public bool conteoMonedas;
	public tk2dTextMesh txtMonedas;

	void Start () {
		if (tag == "ResultHome") {
			DontDestroyOnLoad (gameObject);
		}
	}

	public void setResult (Vector2 posicion) {
		if (coinsWin <= 0)
			return;
		//mostramos las monedas ganadas donde se ganaron
		transform.position = new Vector3 (posicion.x, posicion.y, transform.position.z);
		txtMonedas.text = "+" + coinsWin;
		SoundManager.PlaySFX ("moneda");
		//las guardamos
		int anteriores = PlayerPrefs.GetInt ("Points");
		PlayerPrefs.SetInt ("Points", anteriores + coinsWin);
		coinsWin = 0;
		//y el contador de monedas las cuenta
		if (points != null) {
			StartCoroutine (Contar (anteriores, PlayerPrefs.GetInt ("Points")));
		}
	}

	IEnumerator Contar (int desde, int hasta) {
		conteoMonedas = true;
		int paso = Mathf.Max (1, (hasta - desde) / 30);
		for (int i = desde; i < hasta; i += paso) {
			points.PointsAnim (i);
			yield return null;
		}
		points.PointsAnim (hasta);
		conteoMonedas = false;
	}
}
