/*
 * Builds the league standings screen and ends the league when its last match is done. Awake caches
 * shared components by tag. Start marks GameMode 3, finds or spawns the persistent LigaRol,
 * advances its match, sorts team indexes by points and then goal difference, and spawns one text
 * row per team in that order. When match reaches 10, the place of the arrayL[0] team is stored as
 * "LigaResultado" and Finish runs a second later to show the win or lose popup. The quit and play
 * handlers and the j/k keys in Update all leave the scene through the scene manager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Liga : MonoBehaviour 
{

	public LigaRol ligaRol;

	public GameObject Pg;
	public GameObject Pp;
	public GameObject Pe;
	public GameObject p;
	public GameObject Gd;
	public GameObject nombre;
	public GameObject posicion;
    public GameObject player2;
    public GameObject objPlay;

	private int premio;
	/// <summary>
	/// Rows already placed; before its increment, contador + 1 is the 1-based place of the row
	/// being built.
	/// </summary>
	private int contador;
	public float pading;
	GameObject objLiga;
	public tk2dTextMesh txtMatch;
	private int anterior;

	private MyPlayers jsonPlayers;
	private GestorDeCompras compras;
	private jLevelSystem levelSystem;
	private GameObject popLose;
	private GameObject popWin;
	private Tickets jTickets;

	[Header("Idioma")]
	public tk2dTextMesh txtQuit;
	[Header("Idioma")]
	public tk2dTextMesh txtPlay;
	[Header("Idioma")]
	public tk2dTextMesh txtSkill1;
	[Header("Idioma")]
	public tk2dTextMesh txtSkill2;
	[Header("Idioma")]
	public tk2dTextMesh txtPositions;
	[Header("Idioma")]
	public tk2dTextMesh txtW;
	[Header("Idioma")]
	public tk2dTextMesh txtD;
	[Header("Idioma")]
	public tk2dTextMesh txtL;
	[Header("Idioma")]
	public tk2dTextMesh txtGld;
	[Header("Idioma")]
	public tk2dTextMesh txtPts;

	/// <summary>
	/// Vertical offset of the next row below each prefab's own position; it grows by pading per
	/// row.
	/// </summary>
	private float posAnt = 0.4f;

    void Awake()
	{
		jsonPlayers = GameObject.FindGameObjectWithTag("jsonPlayers").GetComponent<MyPlayers>();
		compras = GameObject.FindGameObjectWithTag("Compras").GetComponent<GestorDeCompras>();
		levelSystem = GameObject.FindGameObjectWithTag("LevelSystem").GetComponent<jLevelSystem>();
		jTickets = GameObject.FindGameObjectWithTag("Tickets").GetComponent<Tickets>();
	}

	void Start () 
	{

		PlayerPrefs.SetInt("GameMode",3);

		objLiga = GameObject.FindGameObjectWithTag("LigaRol");

		if(objLiga)
		{
			ligaRol = objLiga.GetComponent<LigaRol>();
		}
		if(objLiga == null)
		{
			// No league object exists yet, so a fresh one is created from the prefab.
			objLiga = (GameObject)Instantiate(Resources.Load("Prefabs/LigaRol"));
			objLiga.name = "jLiga";
			ligaRol = objLiga.GetComponent<LigaRol>();
		}

		// Advanced on every entry to this scene, before match is read below.
		ligaRol.nextMatch();
		// Match 10 means the league is over, so the counter is capped to read "09/09".
		if(ligaRol.match == 10)
		{

			txtMatch.text = string.Format("{0:00}",9) + "/09";
		}
		else
		{
			txtMatch.text = string.Format("{0:00}",ligaRol.match) + "/09";

		}
		
		// One entry per team holding its ligaRol index and the two sort keys.
		List<diccionario> dictionary = new List<diccionario>();


		for(int i = 0;i<ligaRol.total;i++)
		{
			diccionario dObj = new diccionario();
			dObj.id = i;
			dObj.puntos = ligaRol.getP(i);
			dObj.golesD = ligaRol.getGf(i) - ligaRol.getGa(i);
			dictionary.Add(dObj);
		}
		if(ligaRol.match<=10)
		{
			print("liga match "+ligaRol.match);
			diccionario temp = null;
			// Bubble sort by points, descending; swaps only on strictly greater points, so teams
			// with equal points keep their relative order.
			for(int j=0; j < dictionary.Count;j++)
			{
				for(int k=0; k < dictionary.Count - 1; k++)
				{					
					if(dictionary[k+1].puntos > dictionary[k].puntos)
					{
						temp = dictionary[k+1];
						dictionary[k+1] = dictionary[k];
						dictionary[k] = temp;
						
					}
				}
			}

			// Equal-point teams are now adjacent, so this pass only swaps neighbours with equal
			// points by goal difference. Example: A has 9 pts and +2, B has 9 pts and +5, so B
			// moves above A.
			for(int j=0; j < dictionary.Count;j++)
			{
				for(int k=0; k < dictionary.Count -1; k++)
				{
					if(dictionary[k+1].puntos == dictionary[k].puntos && dictionary[k+1].golesD>dictionary[k].golesD)
					{
						temp = dictionary[k+1];
						dictionary[k+1] = dictionary[k];
						dictionary[k] = temp;						
					}
				}
			}
		}

		foreach (diccionario dObj in dictionary)
		{

			// i is the team's original index into ligaRol; the row's screen position comes from
			// posAnt, not from i.
			int i = dObj.id;

			tk2dTextMesh txtPg = ((GameObject)Instantiate(Resources.Load("Liga/txtPg"))).GetComponent<tk2dTextMesh>();
			Transform locpg = txtPg.transform;
			locpg.position = new Vector2(txtPg.transform.position.x,txtPg.transform.position.y-posAnt);
			txtPg.gameObject.name = "txtPg" + i;
			txtPg.text = ligaRol.getPg(i).ToString();
			txtPg.gameObject.transform.parent = Pg.transform;

			tk2dTextMesh txtPp = ((GameObject)Instantiate(Resources.Load("Liga/txtPp"))).GetComponent<tk2dTextMesh>();
			Transform locpp = txtPp.transform;
			locpp.position = new Vector2(txtPp.transform.position.x,txtPp.transform.position.y-posAnt);
			txtPp.gameObject.name = "txtPp" + i;
			txtPp.text = ligaRol.getPp(i).ToString();
			txtPp.gameObject.transform.parent = Pp.transform;
			
			tk2dTextMesh txtPe = ((GameObject)Instantiate(Resources.Load("Liga/txtPe"))).GetComponent<tk2dTextMesh>();
			Transform locpe = txtPe.transform;
			locpe.position = new Vector2(txtPe.transform.position.x,txtPe.transform.position.y-posAnt);
			txtPe.gameObject.name = "txtPe" + i;
			txtPe.text = ligaRol.getPe(i).ToString();
			txtPe.gameObject.transform.parent = Pe.transform;

			tk2dTextMesh txtP = ((GameObject)Instantiate(Resources.Load("Liga/txtP"))).GetComponent<tk2dTextMesh>();
			Transform locp = txtP.transform;
			locp.position = new Vector2(txtP.transform.position.x,txtP.transform.position.y-posAnt);
			txtP.gameObject.name = "txtP" + i;
			txtP.text = ligaRol.getP(i).ToString();
			txtP.gameObject.transform.parent = p.transform;
			
			tk2dTextMesh txtGd = ((GameObject)Instantiate(Resources.Load("Liga/txtGd"))).GetComponent<tk2dTextMesh>();
			Transform locgd = txtGd.transform;
			locgd.position = new Vector2(txtGd.transform.position.x,txtGd.transform.position.y-posAnt);
			txtGd.gameObject.name = "txtGd" + i;
			// Goal difference is recomputed here and may be negative.
			txtGd.text = (ligaRol.getGf(i) - ligaRol.getGa(i)).ToString();
			txtGd.gameObject.transform.parent = Gd.transform;
			
			tk2dTextMesh txtNombre = ((GameObject)Instantiate(Resources.Load("Liga/txtNombre"))).GetComponent<tk2dTextMesh>();
			Transform locNom = txtNombre.transform;
			locNom.position = new Vector2(txtNombre.transform.position.x,txtNombre.transform.position.y-posAnt);
			txtNombre.gameObject.name = "txtNombre" + i;
			txtNombre.text = jsonPlayers.getNombre(ligaRol.getPlayerId(i));
			txtNombre.gameObject.transform.parent = nombre.transform;

			//player 1
			if(ligaRol.getPlayerId(ligaRol.arrayV[0]) == ligaRol.getPlayerId(i) && ligaRol.match < 10)
			{
				// Highlights the row of the arrayV[0] team, matched by player id, while matches
				// remain.
				GameObject celdaElegida = (GameObject)Instantiate(Resources.Load("Liga/CeldaElegida"));				
				Transform loccelda = celdaElegida.transform;
				loccelda.position = new Vector2(celdaElegida.transform.position.x,celdaElegida.transform.position.y-posAnt);
			}

			//player 2
			if(ligaRol.getPlayerId(ligaRol.arrayL[0]) == ligaRol.getPlayerId(i))
			{
				// Highlights the row of the arrayL[0] team; once match reaches 10, this row's
				// place decides the league result.
				GameObject celdaElegida = (GameObject)Instantiate(Resources.Load("Liga/CeldaElegida"));		
				Transform loccelda = celdaElegida.transform;
				loccelda.position = new Vector2(celdaElegida.transform.position.x,celdaElegida.transform.position.y-posAnt);

				print("Valor de contador " + (contador+1));

				if(ligaRol.match >= 10)
				{
					SoundManager.StopMusic();

		
				// contador has not yet been incremented for this row, so contador + 1 is its
				// place. Places 1 to 3 store codes 1 to 3 and play "Win"; any lower place stores 4
				// and plays "Lose".
				if(ligaRol.getPlayerId(ligaRol.arrayL[0]) == ligaRol.getPlayerId(i) && contador+1 == 1)
				{
							print("primero");
					PlayerPrefs.SetInt("LigaResultado",1);
					SoundManager.PlayConnection("Win",false);
					FlurryManager.logEvent("Gano Liga", new System.Collections.Hashtable(){			
						{"Lugar","1ro"}
					});
				}
				else if(ligaRol.getPlayerId(ligaRol.arrayL[0]) == ligaRol.getPlayerId(i) && contador+1 == 2)
				{
									print("segundo");
					PlayerPrefs.SetInt("LigaResultado",2);
					SoundManager.PlayConnection("Win",false);
					FlurryManager.logEvent("Gano Liga", new System.Collections.Hashtable(){			
						{"Lugar","2do"}
					});
				}
				else if(ligaRol.getPlayerId(ligaRol.arrayL[0]) == ligaRol.getPlayerId(i) && contador+1 == 3)
				{
									print("tercero");
					PlayerPrefs.SetInt("LigaResultado",3);
					SoundManager.PlayConnection("Win",false);
					FlurryManager.logEvent("Gano Liga", new System.Collections.Hashtable(){			
						{"Lugar","3ro"}
					});
				}
				else if(ligaRol.getPlayerId(ligaRol.arrayL[0]) == ligaRol.getPlayerId(i) && contador+1 > 3)
				{
									print("Lose");
					PlayerPrefs.SetInt("LigaResultado",4);
					SoundManager.PlayConnection("Lose",false);
				}

				// Hides the play button so no further match can start, then shows the popup after
				// one second.
				objPlay.SetActive(false);
				Invoke("Finish",1.0f);

				}
			}

            tk2dTextMesh txtPosicion = ((GameObject)Instantiate(Resources.Load("Liga/txtNpositions"))).GetComponent<tk2dTextMesh>();
			txtPosicion.transform.position = new Vector2(txtPosicion.transform.position.x,txtPosicion.transform.position.y-posAnt);
			txtPosicion.gameObject.name = "txtPoscicion" + i;

			contador = contador + 1;
			txtPosicion.text = contador.ToString();
			txtPosicion.gameObject.transform.parent = posicion.transform;

            posAnt = posAnt + pading;
		}

        player2.SetActive(true);

		txtQuit.text = (string)Idioma.instance.idioma["buttons"]["quit"];
		txtPlay.text = (string)Idioma.instance.idioma["buttons"]["play"];

		txtSkill1.text = (string)Idioma.instance.idioma["titles"]["skills"];
		txtSkill2.text = (string)Idioma.instance.idioma["titles"]["skills"];
		txtPositions.text = (string)Idioma.instance.idioma["titles"]["positions"];
		txtW.text = (string)Idioma.instance.idioma["titles"]["w"];
		txtD.text = (string)Idioma.instance.idioma["titles"]["d"];
		txtL.text = (string)Idioma.instance.idioma["titles"]["l"];
		txtGld.text = (string)Idioma.instance.idioma["titles"]["gd"];
		txtPts.text = (string)Idioma.instance.idioma["titles"]["pts"];
	}

	/// <summary>
	/// Reads the code stored in Start: values above 3 mean the team finished outside the top three.
	/// </summary>
	void Finish()
	{
		
		if(PlayerPrefs.GetInt("LigaResultado") > 3)
		{
			PopLose();
		}
		else
		{
			PopWin();
		}

	}
	/// <summary>
	/// Shows the win popup and passes fixed arguments to the ticket and level systems.
	/// </summary>
	void PopWin()
	{
		popWin = (GameObject)Instantiate(Resources.Load("Prefabs/PopGameModeWin"));
		popWin.name = "PopGameModeWin";
		jTickets.setCantidad(2);
		levelSystem.setLevel(17,1,1,3);
	}

	/// <summary>
	/// Shows the lose popup, sets the ticket count and logs the match number at which the league
	/// ended.
	/// </summary>
	void PopLose()
	{
		popLose = (GameObject)Instantiate(Resources.Load("Prefabs/popUpLose"));
		jTickets.setCantidad(2);

		FlurryManager.logEvent("Perdio Liga", new System.Collections.Hashtable(){

			{"Numero de partido",ligaRol.match}

		});
	}

	/// <summary>
	/// Asks for confirmation first. On yes it destroys the LigaRol object, so the next visit
	/// creates a new league from the prefab in Start. It then sets tickets, logs the match number
	/// and loads Home. The back sound plays as soon as the dialog opens, whatever the answer.
	/// </summary>
	public void uQuit()
    {
        DialogManager.Instance.ShowSelectDialog((string)Idioma.instance.idioma["alerts"]["attention"], (string)Idioma.instance.idioma["alerts"]["quit"], (result) => {
			if(result==true){
				
					objLiga = GameObject.FindGameObjectWithTag("LigaRol");

			if(objLiga)
			{
				Destroy(objLiga);
			}
					jTickets.setCantidad(2);


					FlurryManager.logEvent("Abandono Liga", new System.Collections.Hashtable(){

						{"Numero de partido",ligaRol.match}

					});
					

					SMGameEnvironment.Instance.SceneManager.LoadScreen("Home");


				}else{
				}
		});
		SoundManager.PlaySFX("back");
	}
	
	/// <summary>
	/// Places 1 to 3 pay more the first time, when "victoria1Liga" is missing, and that key is then
	/// set. Any other place leaves premio unchanged but still sets the key.
	/// </summary>
	void SetPremio(int lugar)
	{
		if(!PlayerPrefs.HasKey("victoria1Liga"))
		{
			switch(lugar)
			{
			case 1:
				premio = 10000;
				break;
			case 2:
				premio = 5000;
				break;
			case 3:
				premio = 2000;
				break;
			}	
			PlayerPrefs.SetInt("victoria1Liga",1);
		}
		else
		{
			switch(lugar)
			{
			case 1:
				premio = 2000;
				break;
			case 2:
				premio = 1000;
				break;
			case 3:
				premio = 500;
				break;
			}
		}

	
	}
	/// <summary>
	/// Key shortcuts: j records a win for arrayL[0] and a loss for arrayV[0], and k does the
	/// reverse. The goal count comes from Random.Range(2,6), which returns 2 to 5 because the int
	/// overload excludes the upper bound. Each key then increments match and reloads this scene,
	/// where Start advances the match again.
	/// </summary>
	void Update () 
	{
		if(Input.GetKeyDown("j"))
		{
			int randomGol = Random.Range(2,6);
			ligaRol.win(ligaRol.arrayL[0],randomGol,3);
			ligaRol.lose(ligaRol.arrayV[0],randomGol,3);
			ligaRol.match = ligaRol.match + 1;
			SMGameEnvironment.Instance.SceneManager.LoadScreen("Liga");
		}
		if(Input.GetKeyDown("k"))
		{
			int randomGol = Random.Range(2,6);
			ligaRol.lose(ligaRol.arrayL[0],randomGol,3);
			ligaRol.win(ligaRol.arrayV[0],randomGol,3);
			ligaRol.match = ligaRol.match + 1;
			SMGameEnvironment.Instance.SceneManager.LoadScreen("Liga");
		}
	}

	

	public void dPlay()
	{
		SoundManager.PlaySFX("Play");
	}
	/// <summary>
	/// With fewer than 1 life, offers to buy package 6 and returns without starting a match;
	/// otherwise loads the Versus screen.
	/// </summary>
	public void uPlay()
	{
		if(PlayerPrefs.GetInt("vida") < 1)
		{
			DialogManager.Instance.ShowSelectDialog((string)Idioma.instance.idioma["alerts"]["attention"], (string)Idioma.instance.idioma["alerts"]["lives"], (result) => {
				if(result == true){
				compras.ComprarPaquete(6);
				}else{
				}
			});
			return;
		}
		SMGameEnvironment.Instance.SceneManager.LoadScreen("Versus");
 	}

	/// <summary>
	/// Sort record for one team: its ligaRol index, its points and its goal difference.
	/// </summary>
	public class diccionario
	{
		public diccionario(){}

        public int id
        {
            get; set;
        }
		public int puntos
		{
			get; set;
		}

		public int golesD
		{
			get; set;
		}
	}
}
