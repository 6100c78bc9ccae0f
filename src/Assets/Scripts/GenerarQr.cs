// The referral QR panel of the coins store: shows the referral code kept in PlayerPrefs "QrCodeCoins".
using UnityEngine;

public class GenerarQr : MonoBehaviour {

	public tk2dTextMesh txtCodigo;

	public void Start () {
		//el codigo que genero el servidor de referidos
		txtCodigo.text = PlayerPrefs.GetString ("QrCodeCoins");
	}
}
