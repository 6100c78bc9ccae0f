/*
 * Cerrar asks DynamicZuker to resend the notification, awards 5 coins through ResultadosHome at
 * the button's local position, then destroys this object. Start must run first to find both
 * components.
 */
using UnityEngine;

public class FaceNotification : MonoBehaviour {


	public GameObject boton;
	DynamicZuker dinamic;
	public tk2dTextMesh txtTexto;
	int cantidad =5;
	ResultadosHome resultHome;

	// Use this for initialization
	void Start () {
		dinamic = GameObject.Find ("DynamicGames").GetComponent<DynamicZuker>();
		resultHome = GameObject.FindGameObjectWithTag ("TempCoins").GetComponent<ResultadosHome> ();
	}
	
	public void Cerrar (){
		dinamic.ReSendNotification ();
		resultHome.coinsWin = 5;
		resultHome.setResult (new Vector2 (boton.transform.localPosition.x, boton.transform.localPosition.y));
		Destroy (this.gameObject);
	}
}
