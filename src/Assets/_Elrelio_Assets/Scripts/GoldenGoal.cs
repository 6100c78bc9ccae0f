/*
 * Shows the golden goal offer popup: it fills in localized text and draws two level-progress bars
 * from the level system, then handles the buy, cancel and stats buttons. Start must run first,
 * because it looks up the score marker, the level system and the metrics object by tag, and every
 * button handler uses them. Buying spends 2000 stored points and calls the marker's golden-goal
 * method. Cancelling or finishing the countdown calls the marker's results and destroys the popup.
 * Button handlers come in pairs: the "d" method shrinks the button and plays a click, and the "u"
 * method restores its size and acts.
 */
using UnityEngine;

public class GoldenGoal : MonoBehaviour {

	public Transform btnCancel;
	
	public Transform btnBuy;

	GestorDeCompras compras;

	MarcadorTiempo marcador;

	jLevelSystem levelSystem;

	/// <summary>
	/// Ticks remaining for CountDown. It is set back to 5 after reaching zero.
	/// </summary>
	int contador = 5;

	[Header("Idioma")]
	public tk2dTextMesh txtMensaje;

	public tk2dTextMesh txtCancel;

	public tk2dTextMesh txtGetIt;

	public tk2dTextMesh txtCantidad;

	public tk2dTextMesh txtGolOro;

	/// <summary>
	/// Point cost checked and deducted in uBuy.
	/// </summary>
	int precio = 2000;

	Metricas metricas;

	void Start () 
	{
		marcador = GameObject.FindGameObjectWithTag("IniciarJuego").GetComponent<MarcadorTiempo>();

		compras = GameObject.FindGameObjectWithTag ("Compras").GetComponent <GestorDeCompras>();
		levelSystem = GameObject.FindGameObjectWithTag ("LevelSystem").GetComponent<jLevelSystem> ();

		float startX = -3.1f;
		float startY = -0.34f;

		// Bar 4 always sits on the left. The switch adds a second bar picked by game mode: mode 0
		// puts bar 2 below it on the left, and modes 1 to 4 mirror X to 3.1 for bars 6, 5, 14 or
		// 15. Any other mode shows only bar 4.
		CrearBarras (4, startX, startY);

		switch (PlayerPrefs.GetInt ("GameMode")) {
		case 0:
			CrearBarras (2, -3.1f, -1.36f);
			break;

		case 1:
			CrearBarras (6, -startX, startY);
			break;

		case 2:
			CrearBarras (5, -startX, startY);
			break;

		case 3:
			CrearBarras (14, -startX, startY);
			break;

		case 4:
			CrearBarras (15, -startX, startY);
			break;
		}

		txtMensaje.text = (string)Idioma.instance.idioma ["alerts"] ["golden"];
		txtCancel.text = (string)Idioma.instance.idioma ["buttons"] ["cancel"];
		txtGolOro.text = (string)Idioma.instance.idioma ["titles"] ["goldenGoal"];

		// Seeds the golden goal count at 3 only on first run and keeps any stored value.
		if (!PlayerPrefs.HasKey ("GolOro")) {
			PlayerPrefs.SetInt ("GolOro", 3);
		}

		txtGetIt.text = (string)Idioma.instance.idioma ["buttons"] ["buy"];

		levelSystem.saveJson ();

		metricas = GameObject.FindGameObjectWithTag ("Metricas").GetComponent<Metricas>();

	}

	/// <summary>
	/// Builds one stats bar for level-system entry id. The prefab's children are read by index: 0/1
	/// is the fill, 1 the stat name, 2 the progress text and 3 the level label.
	/// </summary>
	void CrearBarras(int id, float x, float y)
	{
		GameObject barras = (GameObject)Instantiate(Resources.Load ("Prefabs/StatsBarsGolden"));
		barras.name = "Barra" + id;
		barras.transform.parent = transform;

		// X scale is one minus the share of the current level span already earned, measured from
		// the last level-up points to the next threshold.
		barras.transform.GetChild (0).transform.GetChild (1).transform.localScale = new Vector2 (1f-((levelSystem.getSocore(id) - levelSystem.getLastPoints(id)) / (levelSystem.getPointsToLevelUp(id) - levelSystem.getLastPoints(id))), 1);
		barras.transform.GetChild (1).GetComponent<tk2dTextMesh>().text = (string)Idioma.instance.idioma ["stats"] [levelSystem.getKeyName(id)];
		// "{0:00}" pads to two digits. Score 105, last level at 100 and next at 120 gives "05/20".
		barras.transform.GetChild (2).GetComponent<tk2dTextMesh>().text = (string.Format ("{0:00}", levelSystem.getSocore(id) - levelSystem.getLastPoints(id))) + "/" + (string.Format ("{0:00}", levelSystem.getPointsToLevelUp(id) - levelSystem.getLastPoints(id)));
		barras.transform.GetChild (3).GetComponent<tk2dTextMesh>().text = (string)Idioma.instance.idioma ["titles"] ["lvl"] + " " + levelSystem.getActualLevel(id);

		barras.transform.position = new Vector3(x, y,-1);
		// The world position is set first, then local Z is forced to -1 so depth stays relative to
		// the popup parent.
		barras.transform.localPosition = new Vector3(barras.transform.localPosition.x, barras.transform.localPosition.y,-1);
	}

	/// <summary>
	/// Meant to run repeatedly through Invoke. On the fifth call it stops the repetition, shows
	/// results, destroys the popup and resets the counter.
	/// </summary>
	void CountDown()
	{
		contador--;

		if (contador == 0) {
			CancelInvoke ("CountDown");
			marcador.Resultados ();
			DestroyObject (gameObject);
			contador = 5;
		}
	}

	void dBuy ()
	{
		btnBuy.localScale = new Vector2(0.9f, 0.9f);

		SoundManager.PlaySFX ("playerline", false, 0.0f, float.MaxValue, float.MaxValue, default(Vector3), null, SoundDuckingSetting.DoNotDuck, 0, 1);
	}

	void uBuy ()
	{
		btnBuy.localScale = new Vector2(1,1);

		// Points are read from PlayerPrefs again after the golden goal is granted, so the
		// deduction uses the current stored value.
		if (PlayerPrefs.GetInt ("Points") >= precio) {
			marcador.GoldeOro ();

			PlayerPrefs.SetInt ("Points", PlayerPrefs.GetInt ("Points") - precio);

			StartCoroutine (metricas.Store_Purchase ("Golden Goal", "500"));

			UnityEngine.Analytics.Analytics.CustomEvent ("Compro_Gol_de_Oro", new System.Collections.Generic.Dictionary<string, object> {
			});
		} else {
			// With too few points, a confirm dialog asks whether to open the coin store. Either
			// answer is logged to analytics.
			DialogManager.Instance.ShowSelectDialog ((string)Idioma.instance.idioma ["alerts"] ["attention"], (string)Idioma.instance.idioma ["alerts"] ["coins"], delegate(bool result) { 

			if (result) { 

				GameObject store = (GameObject)Instantiate (Resources.Load ("Prefabs/CoinsStore")); 
				store.GetComponent<LogScreen> ().screenName = "Balls Store"; 
				FlurryManager.logEvent ("Entra a tienda de monedas");
			} else {
				FlurryManager.logEvent ("Cancela intento de compra");
				UnityEngine.Analytics.Analytics.CustomEvent ("Denego_entrada_a_a_tienda_de_monedas", new System.Collections.Generic.Dictionary<string, object> {
				});
			}

		});
		}
	}

	public void dMore(){
		SoundManager.PlaySFX ("playerline", false, 0.0f, float.MaxValue, float.MaxValue, default(Vector3), null, SoundDuckingSetting.DoNotDuck, 0, 1);
	}
	
	public void uMore(){
	}

	void dCancel(){

		btnCancel.localScale = new Vector2(0.9f,0.9f);

		SoundManager.PlaySFX ("playerline", false, 0.0f, float.MaxValue, float.MaxValue, default(Vector3), null, SoundDuckingSetting.DoNotDuck, 0, 1);

	}

	void uCancel(){

		btnCancel.localScale = new Vector2(1,1);

		// Results are shown before the popup destroys itself, the same order CountDown uses.
		marcador.Resultados();		

		DestroyObject (gameObject);

	}

	void dEstadistico(tk2dUIItem boton)
	{
		boton.transform.localScale = new Vector2 (0.9f, 0.9f);

		SoundManager.PlaySFX ("playerline", false, 0.0f, float.MaxValue, float.MaxValue, default(Vector3), null, SoundDuckingSetting.DoNotDuck, 0, 1);
	}

	void uEstadistico(tk2dUIItem boton)
	{
		boton.transform.localScale = new Vector2 (1, 1);

		print ("Toco Stats");

		GameObject instanceStats = GameObject.Find ("Stats");

		if (instanceStats == null) {
			instanceStats = (GameObject)Instantiate (Resources.Load ("Prefabs/Stats"));
			instanceStats.name = "Stats";
			instanceStats.transform.position = new Vector3(instanceStats.transform.position.x,instanceStats.transform.position.y,-7);
			instanceStats.GetComponent<LogScreen> ().screenName = Application.loadedLevelName;
		}

		// Counts toward the stored code: a stored 4 becomes 5, and any other value resets it to 0.
		if (PlayerPrefs.GetInt ("CodigoSecreto") == 4) {
			PlayerPrefs.SetInt ("CodigoSecreto", PlayerPrefs.GetInt ("CodigoSecreto") + 1);
		} else {
			PlayerPrefs.SetInt ("CodigoSecreto", 0);
		}

		print ("Codigo Secreto " + PlayerPrefs.GetInt ("CodigoSecreto"));

		FlurryManager.logEvent ("Entra a estadisticas");
		UnityEngine.Analytics.Analytics.CustomEvent ("Entra_a_estadisticas", new System.Collections.Generic.Dictionary<string, object> {
		});

	}

	
}
