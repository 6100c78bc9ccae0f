/*
 * Shows the coin total kept in the PlayerPrefs "Points" key. Each frame it polls that key and
 * refreshes the text when the value changes. In the Home scene it registers with ResultadosHome,
 * which drives the text through PointsAnim while it counts coins. ComprarCoins opens the coin
 * purchase popup.
 */
using UnityEngine;
using System;

public class Points : MonoBehaviour {

	public tk2dTextMesh totalPoints;
	GestorDeCompras compras;
	AudioSource sonidoClick;
	GameObject popUpMonedas;
	ResultadosHome resHome;
	int monedasAnteriores;
	
	// Use this for initialization
	void Start () {
		
		totalPoints.text = Convert.ToString(PlayerPrefs.GetInt("Points"));
		monedasAnteriores = PlayerPrefs.GetInt("Points");
		
		sonidoClick = GetComponent<AudioSource>();
		if(Application.loadedLevelName == "Home")
		{
			resHome = GameObject.FindGameObjectWithTag("ResultHome").GetComponent<ResultadosHome>();
			if(resHome)
			{
				resHome.points = this;
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// While ResultadosHome is counting coins, polling stops so the animated value is not
		// overwritten by the stored total.
		if(resHome && resHome.conteoMonedas)
		{
			return;
		}
		if(monedasAnteriores != PlayerPrefs.GetInt("Points"))
		{
			getPuntos();
			monedasAnteriores = PlayerPrefs.GetInt("Points");
		}
	}

	// Metodos para comprar monedas

	public void ComprarCoins()
	{
		// The click sound plays only when the SoundEffects preference is 1.
		if(PlayerPrefs.GetInt("SoundEffects") == 1)
			sonidoClick.Play();

		Click();
		popUpMonedas = (GameObject)Instantiate(Resources.Load("Coins"));
	}

	void Click()
	{
	}
	
	public void getPuntos(){		
		totalPoints.text = Convert.ToString(PlayerPrefs.GetInt("Points")); 
	}
	
	public void PointsAnim(int puntos){
		totalPoints.text = Convert.ToString(puntos);
	}   
	
}
