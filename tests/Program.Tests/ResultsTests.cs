// Jobs 23, 24, 26-30: pause, match results, the game modes (arcade, tournament, league, survival), first match and tutorial.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test rebuilds by hand the objects a scene would hold (Datos for the kept managers, Juego
/// for a match, Partido for the results pop-up), drives the game's own handlers between frames,
/// then checks PlayerPrefs, texts and the loaded level; the closing Host.errors check fails the
/// test if any script reported an error along the way.
/// </summary>
public class ResultsTests : Scene
{
	/// <summary>
	/// Kept by Datos so a test can read ticket counts, levels, conquest stars and credited coins
	/// after the game has written them.
	/// </summary>
	jLevelSystem niveles;
	Tickets tickets;
	jConquista conquista;
	ResultadosHome monedas;

	// What Splash and the kept data objects leave behind before any menu or match; the results prefab holds its games counter.
	void Datos()
	{
		// The components are added to the loaded prefab asset, so they are present on whatever the
		// game later instantiates from it.
		GameObject resultados = (GameObject)Resources.Load("Prefabs/Resultados");
		resultados.AddComponent<Resultados>().jgames = resultados.AddComponent<jGames>();
		// Splash gets one frame to write the first-run defaults and is then destroyed, so it
		// cannot go on to change the scene while the test runs.
		Splash splash = Host.Spawn<Splash>();
		Host.Frame();
		Object.Destroy(splash.gameObject);
		// Set before MyPlayers spawns; the league test relies on this id and checks that 5 is
		// never drawn as a rival.
		PlayerPrefs.SetInt("idPlayer", 5);
		// The first string is the tag the game's scripts look each manager up by.
		Host.Spawn<MyPlayers>("jsonPlayers");
		tickets = Host.Spawn<Tickets>("Tickets");
		niveles = Host.Spawn<jLevelSystem>("LevelSystem");
		Host.Spawn<GestorDeCompras>("Compras");
		conquista = Host.Spawn<jConquista>("jConquista");
		Host.Spawn<Metricas>("Metricas");
		monedas = Host.Spawn<ResultadosHome>("ResultHome");
		// A second frame, so every manager spawned above has had its first frame before the test
		// goes on.
		Host.Frame();
	}

	// The prefab a mode instantiates carries the tag the results find it by.
	static void Etiqueta(string prefab, string tag) { ((GameObject)Resources.Load(prefab)).tag = tag; }

	// The results pop-up as MarcadorTiempo opens it at the end of a match, then its buttons once they wake.
	Resultados Partido(int goles1, int goles2)
	{
		Resultados r = Host.Spawn<Resultados>();
		r.jgames = r.gameObject.AddComponent<jGames>();
		r.marcador1 = goles1;
		r.marcador2 = goles2;
		// marcador1 and marcador2 must be set before this call, which turns them into the score
		// texts, coins, stars and mode progress the tests check.
		r.setResultados();
		// Tests tap the buttons as soon as this returns, so the wait has to outlast the pop-up's
		// delay before they wake.
		Host.Step(2.6f);
		return r;
	}

	MarcadorTiempo marcador;
	CrearPersonajes personajes;

	// The Game scene as its file holds it (after Datos): the match object, ball, goals, bars and controls; first frames played.
	void Juego(bool tutorialVisto = true)
	{
		// These managers carry the tags the match scripts find them by.
		Host.Spawn<Tutorial>("Tutorial"); Host.Spawn<ResultadosHome>("TempCoins");
		Host.Spawn<GestorAnimaciones>("GestorAnimaciones"); Host.Spawn<CharPowerAnim>("CharPowerAnim");
		// Each tag a match script looks up with FindWithTag needs an object, even an empty one, or
		// the lookup returns null.
		foreach (string t in new[] { "sGolpe", "b1Heal", "bInd1", "b2Heal", "bInd2", "marcador", "btnPunch", "limiteArriba" })
			new GameObject(t) { tag = t, blank = 1 };
		new GameObject("SonidoBalon") { blank = 1 };
		// The goals are tagged for lookup and also handed straight to unicos and the Dynamic
		// object below.
		GameObject port1 = new GameObject("PorteriaIzq") { tag = "port1", blank = 1 };
		GameObject port2 = new GameObject("PorteriaDer") { tag = "port2", blank = 1 };
		BalonCollisiones balon = Host.Spawn<BalonCollisiones>("Balon");
		balon.transform.GetChild(0).gameObject.AddComponent<AnimBalon>();
		marcador = Host.Spawn<MarcadorTiempo>("IniciarJuego");
		personajes = marcador.gameObject.AddComponent<CrearPersonajes>();
		Unicos unicos = marcador.gameObject.AddComponent<Unicos>();
		ControlPlayer control = Host.Spawn<ControlPlayer>("Control");
		// These assignments set the references the scene file would hold; marcador, personajes,
		// unicos and the ball end up sharing one instance each of Dynamic, the goals and marcador,
		// so a change made through one script is seen by the others.
		marcador.unico = personajes.unicos = unicos;
		marcador.dynamic = personajes.dynamic = Host.Spawn<Dynamic>(null, "DynamicGames");
		unicos.portIzq = marcador.dynamic.Porteria1 = port1;
		unicos.portDer = marcador.dynamic.Porteria2 = port2;
		marcador.shake = balon.shake = Host.Spawn<Shake>("MainCamera");
		marcador.toLevelUp = Host.Spawn<ToLevelUp>();
		personajes.marcadorTiempo = balon.marcadorTiempo = unicos.marcador = marcador;
		balon.personajes = unicos.personajes = control.personajes = personajes;
		personajes.player = control;
		// The first frame runs with every reference already set.
		Host.Frame();
		// With tutorialVisto true, steps 1 to 11 are set through setPaso before play; with false
		// the loop body never runs, which is how Job30 gets to see the tutorial.
		for (int i = 1; i <= 11 && tutorialVisto; i++) GameObject.FindWithTag("Tutorial").GetComponent<Tutorial>().setPaso(i);
		// Done after the first frame, once personajes has had a frame to fill these two fields.
		foreach (Jugador j in new[] { personajes.p1, personajes.p2 }) j.loadAvatar = j.gameObject.AddComponent<LoadAvatar>();
		Host.Frame();
	}

	/// <summary>
	/// Reads Idioma's loaded table, which the Scene constructor fills through updateIdioma, so
	/// expected texts follow the current language instead of being written out.
	/// </summary>
	static string Texto(string seccion, string clave) { return (string)Idioma.instance.idioma[seccion][clave]; }

	[Fact]
	public void Job23_Pause_StopsTimeThenResumesRematchesOrQuits()
	{
		Datos();
		// Mode 3 is the league here, which is why the pause menu below lists the league's bar.
		PlayerPrefs.SetInt("GameMode", 3);
		Pause pause = Host.Spawn<Pause>(null, "btnPause");
		// Tapped twice; the Single check expects exactly one Pause pop-up afterward.
		pause.TpauseUp();
		pause.TpauseUp();
		Assert.Equal(0f, Time.timeScale);
		Assert.Single(Host.Objects(), o => o.name == "Pause");
		MenuPause menu = GameObject.Find("Pause").GetComponent<MenuPause>();
		Host.Frame();
		// The frame between opening and reading lets the menu fill its title.
		Assert.Equal(Texto("titles", "paused"), menu.titulo.text);
		Assert.Equal(new[] { "Barra0", "Barra1", "Barra14", "Barra3", "Barra4" }, menu.transform.Cast<Transform>().Select(c => c.name)); // the league's bar in a league match
		menu.uOptions();
		Assert.NotNull(GameObject.Find("Options(Clone)"));
		// Resuming has to both restore the time scale and remove the Pause object.
		menu.uResume();
		Host.Frame();
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(GameObject.Find("Pause"));

		// A nonzero streak makes the reset visible: a rematch is expected to clear ConsecutiveWins
		// as well as reload Game and restore time.
		PlayerPrefs.SetInt("ConsecutiveWins", 1);
		pause.TpauseUp();
		menu = GameObject.Find("Pause").GetComponent<MenuPause>();
		Host.Frame();
		menu.uRematch();
		Host.Frame();
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.Equal(0, PlayerPrefs.GetInt("ConsecutiveWins"));
		Assert.Equal(1f, Time.timeScale);

		// A new pause button for the reloaded Game scene, tapped once.
		Host.Spawn<Pause>(null, "btnPause").TpauseUp();
		menu = GameObject.Find("Pause").GetComponent<MenuPause>();
		Host.Frame();
		// Leaving for the menu from a paused match is recorded as Abandono 1.
		menu.uMenu();
		Host.Frame();
		Assert.Equal("Home", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("Abandono"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void Job24_Results_ScoreCoinsStarsConquestAndButtons()
	{
		Datos();
		// Rival 3 is made the computer and given an entry in jGames, where the results count its
		// wins and losses.
		PlayerPrefs.SetInt("idComputer", 3);
		Host.Spawn<jGames>().addId(3);
		// A 7-1 win: the test expects 235 coins both shown and credited to monedas.coinsWin, two
		// stars on rival 3 saved in the Avance JSON, the next conquest flag set and one win
		// recorded.
		Resultados r = Partido(7, 1);
		Assert.Equal("07", r.txtM1.text);
		Assert.Equal("01", r.txtM2.text);
		Assert.Equal("235", r.txtRewardCoints.text);
		Assert.Equal(235, monedas.coinsWin);
		Assert.Equal(2, conquista.getStars(3));
		Assert.Contains("\"Stars\":\"2\"", PlayerPrefs.GetString("Avance"));
		Assert.Equal(1, PlayerPrefs.GetInt("ConquistaSiguienteV1"));
		Assert.Equal(1, r.jgames.getGanados(3));
		Assert.NotNull(r.transform.Find("Estrella2(Clone)"));
		Assert.Equal(Texto("buttons", "rematch"), r.txtRematch.text);

		// The store opens from the results; the next match goes to Versus with a newly drawn
		// rival, so idComputer moves off 3.
		r.uStore();
		Assert.NotNull(GameObject.Find("Store"));
		r.uNextMatch();
		Host.Frame();
		Assert.Equal("Versus", Application.loadedLevelName);
		Assert.NotEqual(3, PlayerPrefs.GetInt("idComputer"));

		// Back to rival 3; an 8-2 win brings up the FaceBeatChar pop-up, whose message is the
		// vencido title, a newline and the rival's name, all lower case.
		PlayerPrefs.SetInt("idComputer", 3);
		r = Partido(8, 2);
		FacePopUps cara = GameObject.Find("FaceBeatChar(Clone)").GetComponent<FacePopUps>();
		Assert.Equal((Texto("titles", "vencido") + "\n" + r.txtNombreC.text).ToLower(), cara.txtMensaje.text);
		Assert.Equal("estrellaOn", cara.s1.sprite.name);
		cara.uSikp();

		// No lives left and a 0-2 loss: one loss joins the two earlier wins against rival 3, and
		// the reward reads 00.
		PlayerPrefs.SetInt("vida", 0);
		r = Partido(0, 2);
		Assert.Equal(1, r.jgames.getPerdidos(3));
		Assert.Equal(2, r.jgames.getGanados(3));
		Assert.Equal("00", r.txtRewardCoints.text);
		// A rematch with no lives asks to get more; a yes asks the in-app store for the lives
		// product, and since nothing is bought here vida stays 0.
		r.uRematch();
		Assert.Equal(Texto("alerts", "lives"), DialogManager.Instance.open.message);
		DialogManager.Instance.Answer(true);
		Assert.Equal(new[] { "lives" }, InAppStore.requested);
		Assert.Equal(0, PlayerPrefs.GetInt("vida"));
		r.uHome();
		Host.Frame();
		Assert.Equal("Home", Application.loadedLevelName);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void Job26_Arcade_TenDrawnOpponentsThenThePrize()
	{
		Datos();
		// ArcadeRol carries the run's progress; tagging the prefab lets each round find its
		// instance.
		Etiqueta("Prefabs/ArcadeRol", "Arcade");
		// The test expects getCantidad(0) to read 0 both after this won run and after the quit run
		// below.
		tickets.setCantidad2(0);
		int puntos = PlayerPrefs.GetInt("Points");
		ArcadeRol rol = null;
		int[] rivales = new int[10];
		// Ten rounds as the Arcade scene plays them: avance must equal the rounds already won, the
		// drawn rival is recorded, play goes to Versus, and a 3-1 win's menu button returns to
		// Arcade.
		for (int i = 0; i < 10; i++)
		{
			Arcade arcade = Host.Spawn<Arcade>();
			Host.Frame();
			rol = GameObject.FindGameObjectWithTag("Arcade").GetComponent<ArcadeRol>();
			Assert.Equal(i, rol.avance);
			rivales[i] = PlayerPrefs.GetInt("idComputer");
			arcade.uPlay();
			Host.Frame();
			Assert.Equal("Versus", Application.loadedLevelName);
			Partido(3, 1).uMenu();
			Host.Frame();
			Assert.Equal("Arcade", Application.loadedLevelName);
		}
		// The ten rivals all differ and come in three bands: rounds 1-3 from ids 1-39, rounds 4-6
		// from 40-59, rounds 7-10 from 60-117.
		Assert.Equal(10, rivales.Distinct().Count());
		Assert.All(rivales.Take(3), id => Assert.InRange(id, 1, 39));
		Assert.All(rivales.Skip(3).Take(3), id => Assert.InRange(id, 40, 59));
		Assert.All(rivales.Skip(6), id => Assert.InRange(id, 60, 117));
		Assert.True(rol.arcadeWin);

		// The Arcade screen after the tenth win: player1 is tagged Jugador1 before its first
		// frame, and after 1.1 seconds it wears costume 3 and the play button is hidden.
		Arcade final = Host.Spawn<Arcade>();
		final.player1.tag = "Jugador1";
		PlayerPrefs.SetInt("CostumeSelected", 3);
		Host.Step(1.1f);
		Assert.Same(Resources.Load<Sprite>("UniformesMediano/3"), final.player1.GetChild(2).GetComponent<SpriteRenderer>().sprite);
		Assert.False(final.objPlay.activeSelf);
		Assert.Equal(1, (int)niveles.getActualLevel(12));
		// Points are read before the pop-up's frame, so the check isolates its 5000 prize.
		puntos = PlayerPrefs.GetInt("Points");
		GameModeWIns premio = GameObject.Find("PopGameModeWin").GetComponent<GameModeWIns>();
		Host.Frame();
		Assert.Equal(puntos + 5000, PlayerPrefs.GetInt("Points"));
		Assert.Equal(0, tickets.getCantidad(0));
		// Going home also removes the ArcadeRol instance.
		premio.dHome();
		Host.Frame();
		Assert.Equal("Home", Application.loadedLevelName);
		Assert.Null(GameObject.FindGameObjectWithTag("Arcade"));

		// quitting a new run spends its ticket
		tickets.setCantidad2(0);
		// Quitting asks for confirmation; a yes goes Home with no run object left behind.
		Arcade otra = Host.Spawn<Arcade>();
		Host.Frame();
		otra.uQuit();
		DialogManager.Instance.Answer(true);
		Host.Frame();
		Assert.Equal(0, tickets.getCantidad(0));
		Assert.Equal("Home", Application.loadedLevelName);
		Assert.Null(GameObject.FindGameObjectWithTag("Arcade"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void Job27_Tournament_BracketAdvancesAndTheFinalPaysThePrize()
	{
		Datos();
		// The tag is how the draw object, TorneoSorteo, is found.
		Etiqueta("Prefabs/TorneoRol", "TorneoS");
		tickets.setCantidad2(1);
		int puntos = PlayerPrefs.GetInt("Points");
		Torneo torneo = Host.Spawn<Torneo>();
		Host.Frame();
		TorneoSorteo sorteo = GameObject.FindGameObjectWithTag("TorneoS").GetComponent<TorneoSorteo>();
		// Seven distinct opponents are drawn, and the first match is against indices[0].
		Assert.Equal(7, sorteo.indices.Distinct().Count());
		Assert.Equal(sorteo.indices[0], PlayerPrefs.GetInt("idComputer"));
		int[] marcador = { 3, 4, 5 };
		// Quarterfinal, semifinal and final are won 3-1, 4-1 and 5-1; after each, the results menu
		// returns to Tournament and a new Torneo screen opens, which after the final gets 1.1
		// seconds to bring up the prize.
		foreach (int goles in marcador)
		{
			torneo.uPlay();
			Host.Frame();
			Partido(goles, 1).uMenu();
			Host.Frame();
			Assert.Equal("Tournament", Application.loadedLevelName);
			torneo = Host.Spawn<Torneo>();
			Host.Step(goles == 5 ? 1.1f : 0.02f);
			// After the quarterfinal the next rival is the draw's entry at sorteo.winCuartos2.
			if (goles == 3) Assert.Equal(sorteo.indices[sorteo.winCuartos2], PlayerPrefs.GetInt("idComputer"));
		}
		Assert.Equal("3-1", torneo.txtC1.text);
		Assert.Equal("4-1", torneo.txtS1.text);
		Assert.Equal("5-1", torneo.txtF.text);
		Assert.Equal(1, (int)niveles.getActualLevel(11));
		Assert.Equal(0, tickets.getCantidad(1));
		// The 3000-point prize is paid on the pop-up's first frame, so points are read just before
		// it.
		puntos = PlayerPrefs.GetInt("Points");
		// GetComponent on a null Find result throws, so this line fails the test if the pop-up is
		// missing.
		GameObject.Find("PopGameModeWin").GetComponent<GameModeWIns>();
		Host.Frame();
		Assert.Equal(puntos + 3000, PlayerPrefs.GetInt("Points"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void Job28_League_FixturesRotateTheTableSortsAndFirstPlacePays()
	{
		Datos();
		Etiqueta("Prefabs/LigaRol", "LigaRol");
		int puntos = PlayerPrefs.GetInt("Points");
		Liga liga = null;
		int[] rivales = new int[9];
		// Nine matchdays, each won 10-0; the results menu has to return to Liga every time.
		for (int i = 0; i < 9; i++)
		{
			liga = Host.Spawn<Liga>();
			Host.Frame();
			rivales[i] = PlayerPrefs.GetInt("idComputer");
			liga.uPlay();
			Host.Frame();
			Partido(10, 0).uMenu();
			Host.Frame();
			Assert.Equal("Liga", Application.loadedLevelName);
		}
		// Nine different rivals, none of them the player's own id 5 from Datos.
		Assert.Equal(9, rivales.Distinct().Count());
		Assert.DoesNotContain(5, rivales);
		// After 1.1 seconds the new Liga screen shows the final table.
		liga = Host.Spawn<Liga>();
		Host.Step(1.1f);
		// The first ten child text meshes are parsed as points and must run from high to low; 27
		// on top matches three points for each of nine wins, and a second entry above zero shows
		// the other sides' matches were scored too.
		int[] tabla = Enumerable.Range(0, 10).Select(i => int.Parse(liga.p.transform.GetChild(i).GetComponent<tk2dTextMesh>().text)).ToArray();
		Assert.Equal(tabla.OrderByDescending(x => x), tabla);
		Assert.Equal(27, tabla[0]);
		Assert.True(tabla[1] > 0);
		// First place is stored as LigaResultado 1, and its pop-up both shows and pays 5000.
		Assert.Equal(1, PlayerPrefs.GetInt("LigaResultado"));
		puntos = PlayerPrefs.GetInt("Points");
		GameModeWIns premio = GameObject.Find("PopGameModeWin").GetComponent<GameModeWIns>();
		Host.Frame();
		Assert.Equal("5000", premio.transform.GetChild(0).GetComponent<tk2dTextMesh>().text);
		Assert.Equal(puntos + 5000, PlayerPrefs.GetInt("Points"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void Job29_Survival_OneOpponentAfterAnotherUntilALoss()
	{
		Datos();
		// Survival is set as the mode before the Survival object and the match are built.
		PlayerPrefs.SetInt("GameMode", 4);
		Survival survival = Host.Spawn<Survival>("Survival");
		Host.Frame();
		Juego();
		// The match opens against the first drawn survival rival.
		Assert.Equal(survival.indices[0], personajes.propC.id);
		for (int i = 1; i <= 2; i++)
		{
			// Each goal for player 1 ends that match; frames run until the score resets, at most
			// 200, so a hang fails the test instead of looping forever.
			marcador.SumarGol(1);
			for (int f = 0; f < 200 && marcador.golesP1 > 0; f++) Host.Frame();
			// The next rival gets the same LoadAvatar setup Juego gave the first.
			personajes.p2.loadAvatar = personajes.p2.gameObject.AddComponent<LoadAvatar>();
			Host.Frame();
			// After i wins the next drawn rival is loaded, the score reads 00, and the match
			// counter shows i with two digits.
			Assert.Equal(survival.indices[i], personajes.propC.id);
			Assert.Equal("00", marcador.txtMarcador1.text);
			Assert.Equal(i.ToString("00"), marcador.txtSurvivalPartidos.text);
		}
		// Two survived matches are recorded under entry 15 of the level system.
		Assert.Equal(2, (int)niveles.getSocore(15));
		// Set before the loss so the results' reset of GolpesDone to 0 can be seen.
		PlayerPrefs.SetInt("GolpesDone", 30);
		// The rival's goal ends the run: a GoldenGoal pop-up appears after 2.1 seconds, and
		// cancelling it opens the results.
		marcador.SumarGol(2);
		Host.Step(2.1f);
		// Throws if the pop-up is missing, failing the test before the frame.
		GameObject.Find("GoldenGoal(Clone)").GetComponent<GoldenGoal>();
		Host.Frame();
		GameObject.Find("GoldenGoal(Clone)").SendMessage("uCancel");
		Resultados r = GameObject.Find("Resultados(Clone)").GetComponent<Resultados>();
		// The results count two survived matches and show 70 coins.
		Assert.Equal(2, r.matchSurvival);
		Assert.Equal("70", r.txtRewardCoints.text);
		Assert.Equal(0, PlayerPrefs.GetInt("GolpesDone"));
		Host.Step(2.6f);
		// The menu goes Home, and the Survival object does not survive the trip.
		r.uMenu();
		Host.Frame();
		Assert.Equal("Home", Application.loadedLevelName);
		Assert.Null(GameObject.FindGameObjectWithTag("Survival"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void Job30_FirstMatch_PickRonaldoPlayMessiThenTheReward()
	{
		Datos();
		FirstGame primera = Host.Spawn<FirstGame>();
		Host.Frame();
		// Play with no character picked loads no level.
		primera.Play();
		Host.Frame();
		Assert.Equal("", Application.loadedLevelName);
		// After Ronaldo(), Play goes to Versus with idPlayer 78 and idComputer 56.
		primera.Ronaldo();
		primera.Play();
		Host.Frame();
		Assert.Equal("Versus", Application.loadedLevelName);
		Assert.Equal(78, PlayerPrefs.GetInt("idPlayer"));
		Assert.Equal(56, PlayerPrefs.GetInt("idComputer"));
		// Versus hands over to Game after about three seconds.
		Host.Spawn<Versus>();
		Host.Step(3.1f);
		Assert.Equal("Game", Application.loadedLevelName);
		// Tutorial phase 0, with the steps left unset, puts the match in tutorial mode.
		PlayerPrefs.SetInt("TutorialFase", 0);
		Juego(false);
		Assert.Equal(78, personajes.propJ.id);
		// 1.5 seconds in, the tutorial freezes time and shows its instruction and hand.
		Host.Step(1.5f);
		Assert.Equal(0f, Time.timeScale);
		LetraPorLetra letras = GameObject.Find("TestTutoVs(Clone)").transform.Find("txtInstruccion").GetComponent<LetraPorLetra>();
		Transform mano = GameObject.Find("mano(Clone)").transform.GetChild(0);
		// Two more seconds let the text type out to its great! line and the hand move up.
		Host.Step(2);
		Assert.StartsWith("great!", letras.txtText.text);
		Assert.True(mano.localPosition.y > 0);
		// The press is sent with a fresh tk2dUIItem on the text's button, and it resumes time.
		letras.uPress(letras.boton.AddComponent<tk2dUIItem>());
		Assert.Equal(1f, Time.timeScale);
		// The first goal moves the tutorial to phase 1, and the match stays in Game.
		marcador.SumarGol(1);
		Host.Frame();
		Assert.Equal(1, PlayerPrefs.GetInt("TutorialFase"));
		Assert.Equal("Game", Application.loadedLevelName);

		// A new Tutorial object reads 1 for step 11.
		Tutorial tutorial = Host.Spawn<Tutorial>();
		Host.Frame();
		Assert.Equal(1, tutorial.getPaso(11));

		// The first-match reward shows +500 for the win while 3500 points in all are added, and
		// idPlayer is reset to 0.
		int puntos = PlayerPrefs.GetInt("Points");
		ResultFirstMatch premio = Host.Spawn<ResultFirstMatch>();
		Host.Frame();
		Assert.Equal("+500", premio.txtMatchWonCant.text);
		Assert.Equal(puntos + 3500, PlayerPrefs.GetInt("Points"));
		Assert.Equal(0, PlayerPrefs.GetInt("idPlayer"));
		// Continue goes Home.
		premio.uContinuar();
		Host.Frame();
		Assert.Equal("Home", Application.loadedLevelName);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void TutorialPhases_AdvanceOnHeadedGoalsThenTheFirstRealMatchEndsOnTheRewardScreen()
	{
		Datos();
		Juego();
		// Phase 1 does not advance on a result without a headed goal.
		PlayerPrefs.SetInt("TutorialFase", 1);
		marcador.Resultados();
		Assert.Equal(1, PlayerPrefs.GetInt("TutorialFase"));
		// With golHead set, each result advances one phase, so two calls take it from 1 to 3.
		marcador.golHead = true;
		marcador.Resultados();
		marcador.Resultados();
		Assert.Equal(3, PlayerPrefs.GetInt("TutorialFase"));
		PlayerPrefs.SetInt("TutorialFase", 7);
		Host.Frame();	// the phase's goal plays the Game scene again: the first real match
		// Rebuilt for the first real match: with 2 goals for player 1 the results show 02, then
		// the FirstTime scene loads with the phase at 8.
		Juego();
		marcador.golesP1 = 2;
		marcador.Resultados();
		Assert.Equal("02", GameObject.Find("Resultados(Clone)").GetComponent<Resultados>().txtM1.text);
		Host.Frame();
		Assert.Equal("FirstTime", Application.loadedLevelName);
		Assert.Equal(8, PlayerPrefs.GetInt("TutorialFase"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void Tutorial_TextTypesLetterByLetterAndANewTextReplacesTheOld()
	{
		LetraPorLetra letras = Host.Spawn<LetraPorLetra>();
		// Half a second shows only the start of the first text.
		letras.RunAnimation("uno dos tres", 1);
		Host.Step(0.5f);
		Assert.StartsWith("uno", letras.txtText.text);
		// A new text replaces the old one: after five seconds only adios remains, with nothing
		// left of uno dos tres.
		letras.RunAnimation("adios", 1);
		Host.Step(5);
		Assert.Equal("adios", letras.txtText.text);
	}

	[Fact]
	public void Tournament_SemifinalScoresStayAndALossEndsIt()
	{
		// the final win keeps the semifinal score; a semifinal loss is written as the semifinal's
		Datos();
		PlayerPrefs.SetInt("GameMode", 2);
		// The draw is set as if octavos and cuartos were won and the semifinal scored 4-1; the 6-2
		// win then goes to mF, leaves mS1 as it was and sets winSemiFinal.
		TorneoSorteo sorteo = Host.Spawn<TorneoSorteo>("TorneoS");
		sorteo.winOctabos = 1;
		sorteo.winCuartos = 1;
		sorteo.mS1 = "4-1";
		Partido(6, 2);
		Assert.Equal("4-1", sorteo.mS1);
		Assert.Equal("6-2", sorteo.mF);
		Assert.Equal(1, sorteo.winSemiFinal);

		// With winCuartos and winSemiFinal cleared, the 1-3 loss is written to mS1, loseTorneo is
		// set, and the rematch button is hidden.
		sorteo.winCuartos = 0;
		sorteo.winSemiFinal = 0;
		Resultados r = Partido(1, 3);
		Assert.Equal("1-3", sorteo.mS1);
		Assert.Equal(1, sorteo.loseTorneo);
		Assert.False(r.btnRematch.gameObject.activeSelf);
		// A Torneo screen opened after the loss hides play and shows the lose pop-up.
		Torneo torneo = Host.Spawn<Torneo>();
		Host.Frame();
		Assert.False(torneo.objPlay.activeSelf);
		Assert.NotNull(GameObject.Find("popUpLose(Clone)"));
	}

	[Fact]
	public void LeaguePrize_IsWhatThePopUpShowsForSecondAndThirdPlace()
	{
		Datos();
		// LigaResultado 2 and then 3; each GameModeWIns pays on its first frame, 2500 for second
		// and 1000 for third, added on top of the previous payment.
		PlayerPrefs.SetInt("GameMode", 3);
		int puntos = PlayerPrefs.GetInt("Points");
		foreach (int lugar in new[] { 2, 3 })
		{
			PlayerPrefs.SetInt("LigaResultado", lugar);
			Host.Spawn<GameModeWIns>();
			Host.Frame();
			puntos += lugar == 2 ? 2500 : 1000;
			Assert.Equal(puntos, PlayerPrefs.GetInt("Points"));
		}
	}
}
