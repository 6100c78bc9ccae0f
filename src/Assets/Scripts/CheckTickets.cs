using UnityEngine;

public class CheckTickets : MonoBehaviour
{
	private Tickets jTickets;
	private GestorDeCompras compras;
	public GameObject candado;//candado e imagen de candado
	public GameObject estadisticas;//puntos y barra de progreso
	public GameObject ticket;//sprite boleto
	public GameObject barra;
	public tk2dTextMesh txtProgreso;
	public tk2dTextMesh lvl;
	public tk2dTextMesh txtNombre;
	public tk2dTextMesh txtNombreTicket;
	public tk2dTextMesh txtTapToPlay;
	public tk2dTextMesh reto;

	GameObject objSurvival;
	//variables para la animacion
	private bool boleto;
	// Use this for initialization
	void Start () 
	{
		//cargamos los componentes
		jTickets = GameObject.FindGameObjectWithTag ("Tickets").GetComponent<Tickets> (); 
		compras = GameObject.FindGameObjectWithTag ("Compras").GetComponent<GestorDeCompras> ();

		//dependiendo del nombre del gameplay mode ponemos los textos apropiados
		if (name == "Arcade") {
			//nombramos los componentes
			candado = transform.FindChild("candado").gameObject;
			estadisticas = transform.FindChild("Estadisticas").gameObject;
			// The children "candado", "Estadisticas" and "boletoGameModes" must exist with these
			// exact names, and these lookups replace whatever was assigned in the inspector. In
			// every mode below, the label pads the score to two digits and the bar's x scale is 1
			// minus the score's share of the maximum. For example, an Arcade score of 25 shows
			// "25/100" with scale 0.75, and a score of 7 shows "07/100".
			ticket = transform.FindChild("boletoGameModes").gameObject;
			//le colocamos el texto en la barra de progreso
			txtProgreso.text = string.Format("{0:00}",jTickets.getScore(0))+ "/100";
			//dependiendo del puntaje escalamos la barra de progreso
			barra.transform.localScale = new Vector2(1f-(jTickets.getScore(0)/100f),1f);
		}
		if (name == "Tournament") {
			//nombramos los componentes
			candado = transform.FindChild("candado").gameObject;
			estadisticas = transform.FindChild("Estadisticas").gameObject;
			ticket = transform.FindChild("boletoGameModes").gameObject;
			//le colocamos el texto en la barra de progreso
			txtProgreso.text = string.Format("{0:00}",jTickets.getScore(1))+ "/20";
			//dependiendo del puntaje escalamos la barra de progreso
			barra.transform.localScale = new Vector2(1f-(jTickets.getScore(1)/20f),1f);
		}
		if (name == "League") {
			//nombramos los componentes
			candado = transform.FindChild("candado").gameObject;
			estadisticas = transform.FindChild("Estadisticas").gameObject;
			ticket = transform.FindChild("boletoGameModes").gameObject;
			//le colocamos el texto en la barra de progreso
			txtProgreso.text = string.Format("{0:00}",jTickets.getScore(2))+ "/1000";
			//dependiendo del puntaje escalamos la barra de progreso
			barra.transform.localScale = new Vector2(1f-(jTickets.getScore(2)/1000f),1f);
		}
		// Survival reads score index 3 with a maximum of 30. Tournament uses index 1 out of 20,
		// and League uses index 2 out of 1000.
		if (name == "Survival") {
			//nombramos los componentes
			candado = transform.FindChild("candado").gameObject;
			estadisticas = transform.FindChild("Estadisticas").gameObject;
			ticket = transform.FindChild("boletoGameModes").gameObject;
			//le colocamos el texto en la barra de progreso
			txtProgreso.text = string.Format("{0:00}",jTickets.getScore(3))+ "/30";
			//dependiendo del puntaje escalamos la barra de progreso
			barra.transform.localScale = new Vector2(1f-(jTickets.getScore(3)/30f),1f);
		}
		//monedas secreto codigo
		PlayerPrefs.SetInt ("CodigoSecreto", 0);
	}
	/// <summary>
	/// Localized texts are reapplied every frame, so a language change shows without reloading the
	/// screen.
	/// </summary>
	void Update () {
		//COLOCAMOS EL TEXTOS CORESPONDIENTES A TAP TO PLAY   LEVEL Y RETOS
		lvl.text = (string)Idioma.instance.idioma ["titles"] ["lvl"];
		txtTapToPlay.text = (string)Idioma.instance.idioma ["titles"] ["toPlay"];
		//dependiendo del nombre title del gameplay mode cambiamos el texto en reto
		if (name == "Arcade"){
			reto.text = (string)Idioma.instance.idioma ["titles"] ["arcadeCondition"];
			txtNombre.text =  (string)Idioma.instance.idioma ["titles"] ["arcade"];
			txtNombreTicket.text =  (string)Idioma.instance.idioma ["titles"] ["arcade"];
		}
		if (name == "Tournament"){
			reto.text = (string)Idioma.instance.idioma ["titles"] ["tournamentCondition"];
			txtNombre.text =  (string)Idioma.instance.idioma ["titles"] ["tournament"];
			txtNombreTicket.text =  (string)Idioma.instance.idioma ["titles"] ["tournament"];
		}
		if (name == "League"){
			reto.text = (string)Idioma.instance.idioma ["titles"] ["leagueCondition"];
			txtNombre.text =  (string)Idioma.instance.idioma ["titles"] ["league"];
			txtNombreTicket.text =  (string)Idioma.instance.idioma ["titles"] ["league"];
		}
		if (name == "Survival"){
			reto.text = (string)Idioma.instance.idioma ["titles"] ["survivalCondition"];
			txtNombre.text =  (string)Idioma.instance.idioma ["titles"] ["survival"];
			txtNombreTicket.text =  (string)Idioma.instance.idioma ["titles"] ["survival"];
		}
		//removemos los candados correspondientes
		QuitarCandado ();
		//accesos directos a los gameplay modes
		if (Input.GetKeyDown ("o")) {
			// Keyboard shortcuts open each mode directly and skip the lives and ticket checks that
			// goGameMode applies.
			SMGameEnvironment.Instance.SceneManager.LoadScreen ("Arcade");
		}
		if (Input.GetKeyDown ("l")) {
			// League's scene is named "Liga", not "League".
			SMGameEnvironment.Instance.SceneManager.LoadScreen ("Liga");
		}
		if (Input.GetKeyDown ("p")) {
			SMGameEnvironment.Instance.SceneManager.LoadScreen ("Tournament");
		}
		//acceso directo a los survival
		if (Input.GetKeyDown ("s")) {
			//seleccionamos el survival
			PlayerPrefs.SetInt ("GameMode", 4);
			//verificamos que el survival ya haya sido cargado, de ser asi no se carga nuevamente
			if(objSurvival == null)
			{
				// The prefab is loaded at most once per component. Renaming it drops the "(Clone)"
				// suffix Unity adds, so it carries the name "Survival".
				objSurvival = Instantiate(Resources.Load("Prefabs/Survival")) as GameObject;
				objSurvival.name = "Survival";
			}
			// Survival has no scene of its own; it goes through "Versus" with GameMode set to 4.
			SMGameEnvironment.Instance.SceneManager.LoadScreen ("Versus");
		}
	}

	//metodo que cada vez que se llama reproduce el sonido del ticket
	void soundTicket()
	{
		SoundManager.PlaySFX ("ding");
	}

	/// <summary>
	/// Unlock thresholds on "Master" are Arcade 10, Tournament 20, League 40 and Survival 30. A
	/// missing key reads as 0, so every mode stays locked. This runs every frame and only ever
	/// hides the lock; nothing here shows it again.
	/// </summary>
	void QuitarCandado()
	{
		//dependiendo del nombre del game play mode se verifica que el valor en playerpref master sea el minimo requerido
		if (name == "Arcade" && PlayerPrefs.GetInt ("Master") >= 10) 
		{
			//removemos el candado
			candado.SetActive(false);
			//si el ticket esta disponible lo mostramos caso contrario se muetran los puntajes
			if(jTickets.getCantidad(0) == 1)
			{
				// The ticket replaces the statistics only while the ticket count is exactly 1. Any
				// other count keeps the statistics visible.
				estadisticas.SetActive(false);
				ticket.SetActive(true);
				//el boolena boleto sirve para iniciar la animacion del ticket
				if (boleto == false) 
				{
					boleto = true;
				}
			}else
			{
				estadisticas.SetActive(true);
			}
		}
		if (name == "Tournament" && PlayerPrefs.GetInt ("Master") >= 20) 
		{
			candado.SetActive(false);
			if(jTickets.getCantidad(1) == 1)
			{
				estadisticas.gameObject.SetActive(false);
				ticket.SetActive(true);
				if (boleto == false) 
				{
					boleto = true;
				}
			}else
			{
				estadisticas.SetActive(true);
			}
		}
		if (name == "League" && PlayerPrefs.GetInt ("Master") >= 40) 
		{
			candado.SetActive(false);
			if(jTickets.getCantidad(2) == 1)
			{
				estadisticas.gameObject.SetActive(false);
				ticket.SetActive(true);
				if (boleto == false) 
				{
					boleto = true;
				}
			}else
			{
				estadisticas.SetActive(true);
			}
		}
		if (name == "Survival" && PlayerPrefs.GetInt ("Master") >= 30) 
		{
			candado.SetActive(false);
			if(jTickets.getCantidad(3) == 1)
			{
				estadisticas.gameObject.SetActive(false);
				ticket.SetActive(true);
				if (boleto == false) 
				{
					boleto = true;
				}
			}else
			{
				estadisticas.SetActive(true);
			}
		}
	}
	//este metodo verifica que el ticket este disponible y envia al game play mode requerido
	public void goGameMode()
	{
		//primeramente averiguamos que el usuario tenga vidas
		if (PlayerPrefs.GetInt ("vida") < 1) {
			//preguntamos si desea comprar mas vidas
			DialogManager.Instance.ShowSelectDialog ((string)Idioma.instance.idioma ["alerts"] ["attention"],
				(string)Idioma.instance.idioma ["alerts"] ["lives"], delegate(bool result) {
					// Package 6 is bought only if the player confirms the dialog. A missing "vida"
					// key reads as 0 and counts as no lives.
					if(result){
						compras.ComprarPaquete(6);
					}
				});

		} 
		//si tenia vidas le mandamos a el gameplay mode indicado
		else {
			//dependiendo del nombre del componente se verifica que el ticket este disponible y mandamos a el game play mode correspondiente
			if (name == "Arcade" && jTickets.getCantidad (0) == 1) {

				// A mode loads only when its ticket count is exactly 1. Otherwise the tap does
				// nothing but play the sound at the end, which plays on every path, including the
				// no-lives dialog.
				FlurryManager.logEvent ("Uso Ticket para Arcade");
				SMGameEnvironment.Instance.SceneManager.LoadScreen ("Arcade");
			}
			if (name == "Tournament" && jTickets.getCantidad (1) == 1) {
				FlurryManager.logEvent ("Uso Ticket para Torneo");
				SMGameEnvironment.Instance.SceneManager.LoadScreen ("Tournament");
			}
			if (name == "League" && jTickets.getCantidad (2) == 1) {
				FlurryManager.logEvent (" Uso Ticket para Liga");
				// As with the shortcut, League loads the scene "Liga".
				SMGameEnvironment.Instance.SceneManager.LoadScreen ("Liga");
			}
			//le pasamos por la variable para de que saber que era de survival
			if (name == "Survival" && jTickets.getCantidad (3) == 1) {
				//seleccionamos el survival
				PlayerPrefs.SetInt ("GameMode", 4);
				//verificamos que el survival ya haya sido cargado, de ser asi no se carga nuevamente
				if(objSurvival == null)
				{
					objSurvival = Instantiate(Resources.Load("Prefabs/Survival")) as GameObject;
					objSurvival.name = "Survival";
				}
				FlurryManager.logEvent ("Uso Ticket para Survival");
				// Survival goes through "Versus", as in the shortcut.
				SMGameEnvironment.Instance.SceneManager.LoadScreen ("Versus");
			}
		}
		//reproducimos el sonido
		SoundManager.PlaySFX ("playerline");
	}

	void ClickAlVacio()
	{
		SoundManager.PlaySFX ("error");
	}
}
