using UnityEngine;
using UnityEngine.Analytics;
using System.Collections;
using System.Collections.Generic;

public class CoinsShop : MonoBehaviour
{
	//publicamos los botones para elegirlos con el mouse
	public Transform btnCoin1;
	public Transform btnCoin2;
	public Transform btnCoin3;
	public Transform btnCoin4;
	public Transform btnCoin5;
	public Transform mascara;//utilizaremos este feature como fondo
	public Transform btnBuy;
	//textos correspondientes para colocarle el precio de cada paquete
	public tk2dTextMesh txtPrecio1;
	public tk2dTextMesh txtPrecio2;
	public tk2dTextMesh txtPrecio3;
	public tk2dTextMesh txtPrecio4;
	public tk2dTextMesh txtPrecio5;
	public tk2dTextMesh txtPrecio6;
	//texto de titulo
	public tk2dTextMesh titulo;
	//texto de boton comprar
	public tk2dTextMesh botCom;
	public tk2dTextMesh back;
	//boolean para darle un cooldown a el boton comprar para evitar que se hagan muchas clicks
	private bool press;
	private int valorRecompensa;


	public GenerarQr qrCode;
	private GestorDeCompras compras;

	public GameObject QrOption;
	public GameObject pack1;
	public GameObject pack2;
	public GameObject pack3;
	public GameObject pack4;
	public GameObject pack5;

	/// <summary>
	/// Starts at 1 to match the mask being placed on btnCoin1 in Start.
	/// </summary>
	private int indice = 1;
	private float padingY;
	// Use this for initialization
	void Start ()
	{
		//cargamos el gestor de copras
		compras = GameObject.FindGameObjectWithTag ("Compras").GetComponent<GestorDeCompras> ();
		Analytics.CustomEvent("Entra_a_tienda_de_monedas",new Dictionary<string,object>{
		});

		//dependiendo del valor del contador de qr le colocamos el precio correspondiente
		valorRecompensa = PlayerPrefs.GetInt ("CountQr");
		if (valorRecompensa == 0) {
			//le colocamos el texto general predeterminado
			txtPrecio6.text = "300";
		} else {
			// The referral pack costs 300 per "CountQr" count, so a count of 3 shows "900". A
			// count of 0 still shows "300".
			txtPrecio6.text = (300 * PlayerPrefs.GetInt("CountQr")).ToString();
		}

		//por efectos esteticos le cambiamos el padin a el feature
		padingY = -0.15f;
		//cambiamos posiciones
		pack1.transform.localPosition = new Vector3 (-3.41f, -1.58f, -2f);
		pack2.transform.localPosition = new Vector3 (-1.35f, -1.58f, -2f);
		pack3.transform.localPosition = new Vector3 (+0.69f, -1.58f, -2f);
		pack4.transform.localPosition = new Vector3 (+2.74f, -1.58f, -2f);
		pack5.transform.localPosition = new Vector3 (+4.74f, -1.58f, -2f);

		QrOption.SetActive(true);
		// The mask always takes its y from btnCoin1, so it stays on one row 0.15 below the
		// buttons. Only x follows the selected pack.
		mascara.transform.position = new Vector2(btnCoin1.position.x, btnCoin1.position.y*1 +padingY);




	}
	//metodo para corroborar que el sonido este habilitado, de ser asi lo reproducimos
	void playSound()
	{
		// A missing "SoundEffects" key reads as 0, so no sound plays until it is set to 1.
		if(PlayerPrefs.GetInt("SoundEffects") == 1)
		{
			//Reproducimos el sonido
			GetComponent<AudioSource>().Play();
		}
	}
	
	//metodo cuando preionamos el boton de cpr paquete 1
	public void dBuyPack1()
	{
		playSound();
	}

	//metodo para desactivar el panel qr para qr
	void CheckQr()
	{
		// Choosing a coin pack hides the QR panel so it does not cover the selection.
		if(qrCode.gameObject.activeSelf)
		{
			qrCode.gameObject.SetActive(false);
		}
	}

	//metodo cuando levantamos el boton de cpr paquete 1
	public void uBuyPack1()
	{
		//indicamos que elegimos el paquete 1
		indice = 1;
		//colocamos a la mascara enseguida de el boton seleccionado
		mascara.transform.position = new Vector2(btnCoin1.position.x, btnCoin1.position.y*1 +padingY);
		CheckQr();
	}
	
	//metodo cuando preionamos el boton de cpr paquete 2
	public void dBuyPack2()
	{
		//cargamos el sonido
		playSound();
	}
	
	//metodo cuando levantamos el boton de cpr paquete 2
	public void uBuyPack2()
	{
		indice = 2;
		mascara.transform.position = new Vector2(btnCoin2.position.x, btnCoin1.position.y*1 +padingY);
		CheckQr();
	}
	
	//metodo cuando preionamos el boton de cpr paquete 3
	public void dBuyPack3()
	{
		playSound();
	}
	
	//metodo cuando levantamos el boton de cpr paquete 3
	public void uBuyPack3()
	{
		indice = 3;
		mascara.transform.position = new Vector2(btnCoin3.position.x, btnCoin1.position.y*1 +padingY);
		CheckQr();
	}
	
	//metodo cuando preionamos el boton de cpr paquete 4
	public void dBuyPack4()
	{
		playSound();
	}
	
	//metodo cuando levantamos el boton de cpr paquete 4
	public void uBuyPack4()
	{
		indice = 4;
		mascara.transform.position = new Vector2(btnCoin4.position.x, btnCoin1.position.y*1 +padingY);
		CheckQr();
	}
	
	//metodo cuando preionamos el boton de cpr paquete 5
	public void dBuyPack5()
	{
		playSound();
	}
	
	//metodo cuando levantamos el boton de cpr paquete 5
	public void uBuyPack5()
	{
		indice = 5;
		mascara.transform.position = new Vector2(btnCoin5.position.x, btnCoin1.position.y*1 +padingY);
			CheckQr();
	}


	
	//metodo cuando oprimimos el boton del paquete por referidos
	public void dBuyPack6()
	{
		playSound();
	}

	/// <summary>
	/// The referral pack does not change indice, so a later buy still purchases the last coin pack
	/// chosen.
	/// </summary>
	public void uBuyPack6()
	{
		//verificamos que exista el generador de qr
		if (qrCode) 
		{
			StartCoroutine(SendQr());
		}
	}
	//metodo cuando oprimimos el boton comprar
	void dBuy()
	{
		//le cambiamos la escala al boton
		btnBuy.transform.localScale = new Vector2(0.9f,0.9f);
	}
	
	//metodo cuando levantamos el boton comprar
	void uBuy()
	{
		//le cambiamos la escala al boton
		btnBuy.transform.localScale = new Vector2(1f,1f);
		//verificamos que no haya hecho clc por equivocacion
		if (press == false) {

			Hashtable data = new Hashtable();
			data.Add("Paquete", indice.ToString());
			FlurryManager.logEvent ("Intenta comprar paquete de monedas", data);
			Analytics.CustomEvent("Intenta_comprar_paquete_de_monedas", new Dictionary<string, object> {
				{ "Paquete", indice.ToString() },
			});

		//compramos el paquete llamando a el manager de compras
		compras.ComprarPaquete (indice);
			//le damos el cooldown
			press = true;
			// Invoke finds the method by its string name, so renaming "cooldown" silently stops
			// the button from unlocking. Taps within the 1 s window are ignored.
			Invoke ("cooldown", 1f);
		}
	}
	//metodo para detener el clic en boton comprar 
	void cooldown()
	{
		press = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		//colocamos los textos correspondientes
		titulo.text = (string)Idioma.instance.idioma ["store"] ["coinsShop"];
		back.text = (string)Idioma.instance.idioma ["buttons"] ["back"];
		botCom.text = (string)Idioma.instance.idioma ["buttons"] ["buy"];

		//verificamos que los precios se hayan convertido correctamente de base a las monedas internas
		string[] precios = PlayerPrefs.GetString("Precios").Split('-');
		// The prices are used only if "Precios" holds at least five dash-separated entries.
		// Otherwise the labels keep their previous text.
		if (precios.Length >= 5) {
			//colocamos los precios internos
			txtPrecio1.text = precios [0].ToLower ();
			txtPrecio2.text = precios [1].ToLower ();
			txtPrecio3.text = precios [2].ToLower ();
			txtPrecio4.text = precios [3].ToLower ();
			txtPrecio5.text = precios [4].ToLower ();
		}
		//dependiendo del contador qr se le coloca el precio en el paquete personalizado
		if (valorRecompensa != PlayerPrefs.GetInt ("CountQr")) {

			// This keeps the referral price in step when "CountQr" changes while the shop is open.
			// It uses the same 300-per-count rule as Start.
			txtPrecio6.text = (300 * PlayerPrefs.GetInt("CountQr")).ToString();
			valorRecompensa = PlayerPrefs.GetInt ("CountQr");
		}
	}



	IEnumerator SendQr()
	{
		WWWForm form = new WWWForm ();
		//Enviamos La identificación
		MonoBehaviour.print ("Enviando Registro de ususario " + SystemInfo.deviceUniqueIdentifier);
		form.AddField ("userid", SystemInfo.deviceUniqueIdentifier);
		string url = "http://referrals.example/Coins/Referal.php";
		WWW www = new WWW(url,form);
		// The response is handled in its own coroutine, so SendQr finishes without waiting for the
		// server.
		StartCoroutine(Respuesta(www));
		if (www == null) {
			yield return null;
		}

	}

	IEnumerator Respuesta(WWW www)
	{
		yield return www;
		if (www.error == null) {

			MonoBehaviour.print("Resultado " + www.text);

			// An empty reply leaves the previously stored "QrCodeCoins" untouched. The panel is
			// shown in both cases.
			if(www.text.Length > 0)
			{
				//Guardamos el codigo generado por el servidor, en el PlayerPrefs "QrCodeCoins"
				PlayerPrefs.SetString("QrCodeCoins",www.text);
	
				qrCode.gameObject.SetActive(true);
				// The panel is activated first and then Start is called directly, because Unity
				// will not call Start again on a component that has already started.
				qrCode.Start();
			}else
			{
				MonoBehaviour.print("Ya hay un Codigo Generado");
				qrCode.gameObject.SetActive(true);
				qrCode.Start ();
			}
		} else {
			Debug.Log ("WWW Error: " + www.error);
			MonoBehaviour.print("Error " + www.text);
		}
	}
}
