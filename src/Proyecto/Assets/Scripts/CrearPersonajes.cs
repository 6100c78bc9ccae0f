/*
 * Builds and dresses both fighters of a match from one skeleton prefab, then picks the stage and
 * schedules the boost button. Start creates player 1 from the "idPlayer" PlayerPrefs value and
 * then calls setComputer, which also runs again for each new survival opponent. Both calls fill
 * PropiedadesJugador through MyPlayers and load a per-id sprite folder whose first six sprites go
 * onto the skeleton's first six children. Choices move between scenes as PlayerPrefs keys. The
 * store, boost and quit handlers pause play by setting Time.timeScale to 0.
 */
using UnityEngine;

public class CrearPersonajes : MonoBehaviour {
	public MyPlayers jsonPlayers;
	public GameObject jugador1;
	public GameObject jugador2;
	public GameObject objPower;
	public GameObject objVentaja;
	public GameObject storeBoost;
	public Sprite[] piezasEsqueletoP1;
	public Sprite[] piezasEsqueletoP2;
	/// <summary>
	/// Seven slots that reshuffle fills with the numbers 1 to 7, each once.
	/// </summary>
	int[] indices = new int[7];
	public Sprite[] cabezaGrandePlayer;
	public Sprite[] cabezaGrandeComputer;
	private Sprite[] sHexagonos;
	public PropiedadesJugador propJ;
	public PropiedadesJugador propC;
	public SpriteRenderer bandera1;
	public SpriteRenderer bandera2;
	public SpriteRenderer spritePower;
	public SpriteRenderer cara1;
	public SpriteRenderer cara2;
	public SpriteRenderer cancha;
	public tk2dTextMesh txtNombre1;
	public tk2dTextMesh txtNombre2;
	public ControlPlayer player;
	public MarcadorTiempo marcadorTiempo;
	public AI_Noob ai;
	public Jugador p1;
	public Jugador p2;
	int nCancha;
	private GameObject objArcade;
	private ArcadeRol arcade;
	private Survival survival;
	private int contador;
	int anterior;
	public Unicos unicos;
	public Plataforma plataforma;
	public Dynamic dynamic;
	public LoadCharacter loadCharacters1;
	public LoadCharacter loadCharacters2;
	public GameObject btnBoost;
	public GameObject btnBoostUp;
	private Metricas metricas;
	private Tutorial tutorial;
	private bool added;
	private GameObject alerta;
	private GameObject objTuto;
	private GameObject store;
	private GameObject boost;

	/// <summary>
	/// Swaps in the next survival opponent. The "b2Heal" bar is collapsed to zero width and the old
	/// opponent is destroyed. Then contador moves on one step and picks the next id from
	/// survival.indices, and setComputer builds the new opponent before KickOff restarts play.
	/// </summary>
	public void survivalOponente()
	{
		GameObject hp2 = GameObject.FindGameObjectWithTag("b2Heal");
		hp2.transform.localScale = new Vector2(0.0f, 1);
		Destroy(jugador2);
		contador++;
		PlayerPrefs.SetInt("idComputer", survival.indices[contador]);
		// The integer Random.Range excludes its upper bound, so with PowersTotales = 5 the AI
		// power is 0 to 4.
		PlayerPrefs.SetInt("powerAI", Random.Range(0, PlayerPrefs.GetInt("PowersTotales")));
		setComputer();

		// Once the counter reaches 86, the survival order is rebuilt and counting restarts at 0.
		if(contador >= 86)
		{
			survival.reordenar();
			contador = 0;
		}
		KickOff();
		print("Survival");
	}

	/// <summary>
	/// Iterating a Transform visits only direct children, so grandchildren keep their own layer.
	/// </summary>
	void SetLayer(Transform allChild)
	{
		foreach (Transform child in allChild)
		{                               
			child.gameObject.layer = LayerMask.NameToLayer("Jugador2");
		}
	}

	/// <summary>
	/// Creates the opponent. Effects left by the previous opponent are cleared first:
	/// CancelDraculaBlood runs only when the last id was 68, and then both resets run.
	/// </summary>
	void setComputer()
	{
		if(anterior == 68)
			unicos.CancelDraculaBlood();
		
		unicos.ResetGame();
		marcadorTiempo.ResetGame();
		jugador2 = (GameObject)Instantiate(Resources.Load("FinalSoccer/JugadorEsqueleto/Jugador"));
		jugador2.name = "AiPLayer";
		jugador2.tag = "Jugador2";
		jugador2.layer = LayerMask.NameToLayer("Jugador2");
		SetLayer(jugador2.transform);
		propC = jugador2.GetComponent<PropiedadesJugador>();
		propC = jsonPlayers.getPlayerPropertiesC(propC, PlayerPrefs.GetInt("idComputer"));
		p2 = jugador2.GetComponent<Jugador>();


		txtNombre2.text = propC.nombre;
		bandera2.sprite = Resources.Load<Sprite>("FinalSoccer/BanderasRedondas/"+propC.pais);

		if(PlayerPrefs.GetInt("GameMode") == 1) //En arcade
		{
			objArcade = GameObject.FindGameObjectWithTag("Arcade");
			arcade = objArcade.GetComponent<ArcadeRol>();

			// From arcade progress 9 onward the opponent is scaled to 1.3.
			if(arcade.avance >= 9)
				jugador2.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
		}

		// Negating the current x scale mirrors the opponent to face left and keeps any arcade
		// enlargement, so 1.3 becomes -1.3.
		jugador2.transform.localScale = new Vector3(jugador2.transform.localScale.x*(-1), jugador2.transform.localScale.y, 1);
		jugador2.transform.position = new Vector3(3.57f,-1.9f,0);
		jugador2.transform.GetChild(4).tag = "PieClon";

		// RopaP2 reads sprites 0 to 5 of this folder, so it must be loaded first.
		piezasEsqueletoP2 = Resources.LoadAll<Sprite>("FinalSoccer/Seleccion/JugadoresGrandes/"+PlayerPrefs.GetInt("idComputer"));
		RopaP2(jugador2.transform, PlayerPrefs.GetInt("idComputer"));


		if(propC.id == 10) // EL CHAVO
			unicos.Chavo();
		else if(propC.id == 68) // Dracula
		{
			unicos.Dracula();
			jugador2.transform.position = new Vector3(unicos.ataud.transform.position.x, unicos.ataud.transform.position.y, jugador2.transform.position.z);
			// Hides the opponent almost at once; ApareceDracula shows it again later.
			Invoke("Desactivar", 0.001f);
		}
		else if(propC.id == 48) // Jordan
			unicos.Jordan();
		else if(propC.id == 65) // Mario
			unicos.Mario();
		else if(propC.id == 62) // Luigi
			unicos.Luigui();
		else if(propC.id == 67) // Electra
		{
			jugador2.transform.position = new Vector3(5.7f,-2.1f,jugador2.transform.position.z);
			Invoke("Desactivar", 0.001f);
		}

		if(propC.id == 68)
			SoundManager.PlayConnection("Dracula", false, 0);
		else if(propC.id == 69)
			SoundManager.PlayConnection("Fredy", false, 0);
		else
			SoundManager.PlayConnection("Game", false, 0);

		// Remembered so the next setComputer call knows whether to cancel the id 68 effect.
		anterior = propC.id;

		if(propC.id == 23)
			jugador2.AddComponent<Kike>();
		else if(propC.id == 63)
			jugador2.AddComponent<BusterX>();

		dynamic.id = propC.id;
	}

	/// <summary>
	/// Reveals a hidden opponent and starts the AI. activaPower is set from the power bar count: 1
	/// gives a random 1 to 3, 2 gives 2 to 3, and 3 gives 3. Any other count leaves it unchanged.
	/// </summary>
	public void ApareceDracula()
	{
		jugador2.SetActive(true);
		ai.start = true;

		switch (p2.barra.numPower) 
		{
			case 1:
				ai.activaPower = Random.Range(1, 4);
			break;
			case 2:
				ai.activaPower = Random.Range(2, 4);
			break;
			case 3:
				ai.activaPower = 3;
			break;
		}
	}

	void Desactivar()
	{
		jugador2.SetActive(false);
	}

	/// <summary>
	/// Order matters here. jsonPlayers must be found before either property lookup, and setComputer
	/// must run before CanchasEscenarios because the stage choice reads propC. Survival is looked
	/// up only in GameMode 4.
	/// </summary>
	void Start () 
	{
		Physics2D.gravity = new Vector3(0f, -9.81f, 0);
		PlayerPrefs.SetInt("ShouldRestLife", 1);
		jsonPlayers = GameObject.FindGameObjectWithTag("jsonPlayers").GetComponent<MyPlayers>();

		if(PlayerPrefs.GetInt("GameMode") == 4)
			survival = GameObject.FindGameObjectWithTag("Survival").GetComponent<Survival>();	

		sHexagonos = Resources.LoadAll<Sprite>("FinalSoccer/Seleccion/Jugadores");
		jugador1 = (GameObject)Instantiate(Resources.Load("FinalSoccer/JugadorEsqueleto/Jugador"));
		jugador1.name = "Jugador1";
		jugador1.tag = "Jugador1";
		p1 = jugador1.GetComponent<Jugador>();
		propJ = jugador1.GetComponent<PropiedadesJugador>();
		propJ = jsonPlayers.getPlayerPropertiesP(propJ, PlayerPrefs.GetInt("idPlayer"));

		txtNombre1.text = propJ.nombre;
		bandera1.sprite = Resources.Load<Sprite>("FinalSoccer/BanderasRedondas/"+propJ.pais);

		piezasEsqueletoP1 = Resources.LoadAll<Sprite>("FinalSoccer/Seleccion/JugadoresGrandes/"+PlayerPrefs.GetInt("idPlayer"));
		RopaP1(jugador1.transform, PlayerPrefs.GetInt("idPlayer"));

		setComputer();

		CanchasEscenarios();

		PlayerPrefs.SetInt("Abandono", 0);

		metricas = GameObject.FindGameObjectWithTag("Metricas").GetComponent<Metricas>();

		// tuto runs 1.5 s later, after the scene's Tutorial object can be found.
		Invoke("tuto", 1.5f); // Acitvacion de la barra de boost
	}

	/// <summary>
	/// Does nothing if there is no Tutorial object. If step 11 is not done yet, it shows the boost
	/// lesson, marks the step and pauses the game. Otherwise it hides btnBoost and schedules
	/// TempBoost pop-ups at random, and at least one pop-up is always scheduled.
	/// </summary>
	private void tuto()
	{
		objTuto = GameObject.FindGameObjectWithTag("Tutorial");
		if(objTuto)
		{
			tutorial = objTuto.GetComponent<Tutorial>();

			if(tutorial.getPaso(11) == 0)
			{
				alerta = Instantiate(Resources.Load<GameObject>("Tutorial/TestTutoVs"));
				alerta.transform.position = new Vector3(-2.87f, 0.84f, -9.3f);
				alerta.transform.Find("txtInstruccion").GetComponent<LetraPorLetra>().RunAnimation("great! almost there\nbut first let me show\nyou a trick",11);

				tutorial.setPaso(11);
				Time.timeScale = 0;
			}
			else
			{
				// Ocultar el btnBoost
				btnBoost.SetActive(false);

				// Three windows, each 3 s plus a random part: 4–18 s, 19–33 s and 34–48 s. The
				// first branch always uses the first window and adds each later window with
				// probability 1/2. The second branch takes the second window (and possibly the
				// third) half the time, and otherwise only the third.
				if(PlayerPrefs.GetInt("TiempoPartido") == 1)
				{
					int rand1 = Random.Range(0, 2);
					if(rand1 == 1)
					{ 
						Invoke("TempBoost", 3 + Random.Range(1, 16));

						int rand = Random.Range(0, 2);

						if(rand == 1)
							Invoke("TempBoost", 3 +Random.Range(16, 31));

						int rand2 = Random.Range(0, 2);
						if(rand2 == 1)
							Invoke("TempBoost", 3 + Random.Range(31, 46));
					}
					else
					{  
						int rand = Random.Range(0, 2);
						if(rand == 1)
						{ 
							Invoke("TempBoost", 3 + Random.Range(16, 31));

							int rand2 = Random.Range(0, 2);
							if(rand2 == 1 )
								Invoke("TempBoost", 3 + Random.Range(31, 46));
						}
						else
						{ 
							Invoke("TempBoost", 3 + Random.Range(31, 46));
						}
					}
				}
				else
				{
					// Two windows, 4–23 s and 24–37 s. Either both are used, or only the first, or
					// only the second.
					int rand1 = Random.Range(0, 2);
					if(rand1 == 1)
					{ 
						Invoke("TempBoost", 3 + Random.Range(1, 21));

						int rand = Random.Range(0, 2);

						if(rand == 1)
							Invoke("TempBoost", 3 + Random.Range(21, 35));
					}
					else
					{  
						Invoke("TempBoost", 3 + Random.Range(21, 35));
					}
				}
			}
		}
	}

	/// <summary>
	/// Shows btnBoostUp for 5 s.
	/// </summary>
	void TempBoost()
	{
		Invoke("TempBoostDesactivar", 5);
		btnBoostUp.SetActive(true);
	}

	void TempBoostDesactivar()
	{
		btnBoostUp.SetActive(false);
	}

	/// <summary>
	/// Rejection sampling: each draw from 1–7 is checked against indices[0..i]. A match sets k = i
	/// + 1 to leave the scan and draw again. Reaching k == i with no match accepts the value.
	/// </summary>
	void reshuffle() 
	{
		for (int i = 0 ;i < 7; i++) 
		{
			int j = 0;
			added = false;
			while(!added)
			{
				j = Random.Range(1,8);
				for(int k=0; k<=i; k++)
				{
					if (indices[k] == j) 
					{
						k = i+1;
					} 
					else if (k == i) 
					{
						added = true;
					}
				}
			}
			indices[i] = j;
		}
	}

	/// <summary>
	/// Picks the stage. idComputer 68 always gets CanchaDracula. Otherwise a random stage from 1 to
	/// 11 is drawn and redrawn through recursion whenever it equals the stored "Escenario", so the
	/// same random stage never comes twice in a row. For example, stored 3 and draw 3 recurses,
	/// then draw 5 loads Londres and stores 5.
	/// </summary>
	private void CanchasEscenarios()
	{
		GameObject canchita;

		if(PlayerPrefs.GetInt("idComputer") == 68) // IF Dracula
		{
			canchita = (GameObject)Instantiate(Resources.Load("Escenarios/CanchaDracula"));
			return;
		}

		// This local hides the nCancha field.
		int nCancha = Random.Range(1,12);

			if(PlayerPrefs.GetInt("Escenario") == nCancha)
			{
				CanchasEscenarios();
				return;
			}
			else if(propC.id == 65)
			{
				canchita = (GameObject)Instantiate(Resources.Load("Escenarios/Mario"));
				return;
			}
			else if(propC.id == 62)
			{
				canchita = (GameObject)Instantiate(Resources.Load("Escenarios/Mario"));
				return;
			}
			else if(propC.id == 14)
			{
				// Id 14 always plays on stage 7 (Brasil), and 7 is stored.
				nCancha = 7;
			}
			else if(propC.id == 83 || propC.id == 84)
			{
				canchita = (GameObject)Instantiate(Resources.Load("Escenarios/fondo-santa"));
				return;
			}
			else if(propC.id == 17) // Si es contra jota, no hay cambio de escenario.
			{
				return;
			}
			else if(propC.id == 86) // Si es contra Freed, el escenario es Hell
			{
				cancha.sprite = Resources.Load<Sprite>("DinamicasDeJuego/Prefabs/Fase6/Diablo/Hell");
				cancha.gameObject.AddComponent<_2dxFX_Fire>();
				return;
			}
			else if(propC.id == 81) // Si es contra minecraft, el escenario es minecraft
			{
				cancha.sprite = Resources.Load<Sprite>("DinamicasDeJuego/Prefabs/Fase7/Steven/fondo_minecraft");
				return;
			}

		switch(nCancha)
		{
			case 1:
				canchita = (GameObject)Instantiate(Resources.Load("Escenarios/Temp"));
			break;
				
			case 2:
				canchita = (GameObject)Instantiate(Resources.Load("Escenarios/USA"));
			break;
			case 3:
				canchita = (GameObject)Instantiate(Resources.Load("Escenarios/Espana"));
			break;
			case 4:
				canchita = (GameObject)Instantiate(Resources.Load("Escenarios/China"));
			break;
			case 5:
				canchita = (GameObject)Instantiate(Resources.Load("Escenarios/Londres"));
			break;
			case 6:
				canchita = (GameObject)Instantiate(Resources.Load("Escenarios/Japon"));
			break;
			case 7:
				canchita = (GameObject)Instantiate(Resources.Load("Escenarios/Brasil"));
			break;
			case 8:
				canchita = (GameObject)Instantiate(Resources.Load("Escenarios/Tailandia"));
			break;
			case 9:
				canchita = (GameObject)Instantiate(Resources.Load("Escenarios/Argentina"));
			break;
			case 10:
				canchita = (GameObject)Instantiate(Resources.Load("Escenarios/FondoRusia"));
			break;
			case 11:
				canchita = (GameObject)Instantiate(Resources.Load("Escenarios/Mario"));
			break;
		}

		PlayerPrefs.SetInt("Escenario", nCancha);
	}

	/// <summary>
	/// Puts the opponent's name on label 1 and the player's name on label 2.
	/// </summary>
	public void setNombres()
	{
		txtNombre1.text = propC.nombre;
		txtNombre2.text = propJ.nombre;
	}

	/// <summary>
	/// Child 2 takes the bought costume and children 4 and 5 take the bought boots whenever the
	/// matching PlayerPrefs value is nonzero. Otherwise they use sprites 2, 4 and 5 of
	/// piezasEsqueletoP1.
	/// </summary>
	public void RopaP1(Transform ropa, int id)
	{
		ropa.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = piezasEsqueletoP1[0];
		ropa.transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = piezasEsqueletoP1[1];

		if(PlayerPrefs.GetInt("CostumeSelected") == 0)
			ropa.transform.GetChild(2).GetComponent<SpriteRenderer>().sprite = piezasEsqueletoP1[2];
		else
			ropa.transform.GetChild(2).GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("UniformesMediano/" + PlayerPrefs.GetInt("CostumeSelected")); 

		ropa.transform.GetChild(3).GetComponent<SpriteRenderer>().sprite = piezasEsqueletoP1[3];

		if(PlayerPrefs.GetInt("BootsSelected") == 0)
		{
			ropa.transform.GetChild(4).GetComponent<SpriteRenderer>().sprite = piezasEsqueletoP1[4];
			ropa.transform.GetChild(5).GetComponent<SpriteRenderer>().sprite = piezasEsqueletoP1[5];
		}
		else
		{
			ropa.transform.GetChild(4).GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("TachonesMedianos/" + PlayerPrefs.GetInt("BootsSelected"));
			ropa.transform.GetChild(5).GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("TachonesMedianos/" + PlayerPrefs.GetInt("BootsSelected"));
		}
	}

	/// <summary>
	/// Always uses the opponent's own folder sprites. For idComputer 104 the head goes on child 1
	/// of child 3 instead of child 3 itself.
	/// </summary>
	public void RopaP2(Transform ropa, int id)
	{
		ropa.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = piezasEsqueletoP2[0];
		ropa.transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = piezasEsqueletoP2[1];
		ropa.transform.GetChild(2).GetComponent<SpriteRenderer>().sprite = piezasEsqueletoP2[2];

		if(PlayerPrefs.GetInt("idComputer") == 104) // SI ES ZAMO
		{
			ropa.transform.GetChild(3).transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("DinamicasDeJuego/Prefabs/Fase5/Zamo/h1_Zamo");
		}
		else
			ropa.transform.GetChild(3).GetComponent<SpriteRenderer>().sprite = piezasEsqueletoP2[3];

		ropa.transform.GetChild(4).GetComponent<SpriteRenderer>().sprite = piezasEsqueletoP2[4];
		ropa.transform.GetChild(5).GetComponent<SpriteRenderer>().sprite = piezasEsqueletoP2[5];
	}

	/// <summary>
	/// Shows the hit head. CabezaSana puts the normal head back.
	/// </summary>
	public void CabezaGolpeado(Transform cabeza, int id)
	{
		if(PlayerPrefs.GetInt("idComputer") == 104) // SI ES ZAMO
		{
			cabeza.transform.GetChild(3).transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("DinamicasDeJuego/Prefabs/Fase5/Zamo/h1_Zamo_golpeado");
		}
		else
			cabeza.transform.GetChild(3).GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("FinalSoccer/Seleccion/Golpeados/"+id);
	}

	/// <summary>
	/// player 1 restores from piezasEsqueletoP1. Any other value restores the opponent's head,
	/// including the id 104 special case.
	/// </summary>
	public void CabezaSana(Transform cabeza, int player)
	{
		if(player == 1)
			cabeza.transform.GetChild(3).GetComponent<SpriteRenderer>().sprite = piezasEsqueletoP1[3];
		else
		{
			if(PlayerPrefs.GetInt("idComputer") == 104) // SI ES ZAMO
			{
				cabeza.transform.GetChild(3).transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("DinamicasDeJuego/Prefabs/Fase5/Zamo/h1_Zamo");
			}
			else
				cabeza.transform.GetChild(3).GetComponent<SpriteRenderer>().sprite = piezasEsqueletoP2[3];
		}
	}

	/// <summary>
	/// tiempo stretches the power banner's width, and player 2 gets a negative x so it is mirrored.
	/// The banner hides after 1.1 s.
	/// </summary>
	public void AnimacionPoder(int player, int tiempo)
	{
		objPower.SetActive(true);
		if(player == 1)
		{
			objPower.transform.localScale = new Vector2(1*tiempo, 1);
			spritePower.sprite = Resources.Load<Sprite>("Poderes/"+PlayerPrefs.GetInt("idPlayer"));
		}
		else
		{
			objPower.transform.localScale = new Vector2((-1)*tiempo, 1);
			spritePower.sprite = Resources.Load<Sprite>("Poderes/"+PlayerPrefs.GetInt("idComputer"));
		}
		Invoke("HidePower", 1.1f);
	}

	public void HidePower()
	{
		objPower.SetActive(false);
	}

	/// <summary>
	/// Escape pauses and opens a yes/no dialog. Yes quits the application and no resumes play. Key
	/// 1 sets two PlayerPrefs flags.
	/// </summary>
	void Update ()
	{	if(Input.GetKeyDown(KeyCode.Escape))
		{
			Time.timeScale = 0;
			//This triggers the dialog and passes a callBack to be called when the dialog is resolved.
	     	DialogManager.Instance.ShowSelectDialog ("Atencion", "Deseas comprar este paquete?", btn => 
	     	{
		        if(btn)
		        {
		        	Time.timeScale = 1;
		        	Application.Quit();
		        }
		        else
		        {
					Time.timeScale = 1;
		        }
	      	});
		}

		if(Input.GetKeyDown("1"))
		{
			PlayerPrefs.SetInt("ActBoostKO", 1);
			PlayerPrefs.SetInt("Pascua3", 1);
		}
	}

	public void KickOff()
	{
		player.start = true;
		p1.barra.carga = true;
	}

	/// <summary>
	/// Ids 10, 65, 68 and 48 all trigger the same stage change. Every other id leaves the stage as
	/// it is.
	/// </summary>
	public void cambioCancha()
	{
		if(propC.id == 10 || propC.id == 65) // Chavo o Mario
			unicos.CambioCancha();
		else if(propC.id == 68) // Dracula
			unicos.CambioCancha();
		else if(propC.id == 48) // MJ
			unicos.CambioCancha();
	}

	public void dStore()
	{
		SoundManager.PlaySFX("playerline", false, 0);
	}

	/// <summary>
	/// Only one store instance is made while it exists, and opening it pauses the game.
	/// </summary>
	public void uStore()
	{	
		if(!store)
		{
			store = (GameObject)Instantiate(Resources.Load("Prefabs/Store"));
			store.name = "Store";
			Time.timeScale = 0;
		}
	}

	/// <summary>
	/// Dresses player 1 again after a costume or boots change and refreshes both LoadCharacter
	/// displays.
	/// </summary>
	public void CustomizePlayer()
	{
		RopaP1(jugador1.transform, PlayerPrefs.GetInt("idPlayer"));
		loadCharacters1.ModPlayer(PlayerPrefs.GetInt("idPlayer"), 1, false);
		loadCharacters2.ModPlayer(PlayerPrefs.GetInt("idComputer"), 2, false);
	}

	/// <summary>
	/// Shrinks the button by 0.1 on press; uBoost grows it back by 0.1 on release.
	/// </summary>
	public void dBoost(tk2dUIItem boton)
	{
		boton.transform.localScale = new Vector2(boton.transform.localScale.x - 0.1f, boton.transform.localScale.y - 0.1f);
		SoundManager.PlaySFX("playerline", false, 0);
	}

	/// <summary>
	/// Opens the boost interface and pauses play. During the tutorial it also removes the alert and
	/// the hand pointer and marks step 11 done.
	/// </summary>
	public void uBoost(tk2dUIItem boton)
	{
		boton.transform.localScale = new Vector2(boton.transform.localScale.x + 0.1f, boton.transform.localScale.y + 0.1f);
		GameObject boost = (GameObject)Instantiate(Resources.Load("Boost/InterfazBoost"));

		if(objTuto)
		{
			if(alerta)
				Destroy(alerta);

			GameObject mano = GameObject.FindGameObjectWithTag("mano");
			if(objTuto)
				Destroy(mano);
			
			tutorial.setPaso(11);
		}

		Time.timeScale = 0;
	}
}
