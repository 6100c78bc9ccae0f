// Game data: tickets, metrics, the roster and its progress, the language switch, the store lists.
using System.Linq;
using UnityEngine;
using Xunit;

public class GameDataTests : Scene
{
	[Fact]
	public void Job15_Levels_PointsLevelUpPayCoinsRaiseMasterAndShowTheBanners()
	{
		// Loading the language table first lets the banners and rank texts below be checked
		// against their English strings.
		Idioma.instance.updateIdioma();
		// TutorialFase 8 marks the tutorial as finished; the next test shows that at 6 no points
		// count.
		PlayerPrefs.SetInt("TutorialFase", 8);
		PlayerPrefs.SetInt("Master", 1);
		PlayerPrefs.SetInt("Points", 100);
		LevelRanking rank = Host.Spawn<LevelRanking>();
		Rango rango = Host.Spawn<Rango>();
		jLevelSystem levels = Host.Spawn<jLevelSystem>("LevelSystem");
		Host.Step(0.1f);
		// The saved bar text holds the progress as a fraction: 3 of 5 gives "03/05" and 3 / 5 =
		// 0.6.
		levels.setLevel(0, 3, 5, 1);
		Assert.Equal("goals,03/05,0.6,0", PlayerPrefs.GetString("Bar1"));
		// This call fills the bar for type 2, so Master goes from 1 to 2 and Points from 100 to
		// 154, which means the level-up paid 54 coins.
		levels.setLevel(2, 1, 1, 1);
		Assert.Equal((2, 154), (PlayerPrefs.GetInt("Master"), PlayerPrefs.GetInt("Points")));
		AnimRangos levelUp = GameObject.Find("anim_levelup").GetComponent<AnimRangos>();
		// The level-up banner fills its text only after it starts, so one step comes before
		// reading it.
		Host.Step(0.1f);
		Assert.Equal("master level 002", levelUp.txtMasterLevel.text);
		Assert.Equal(("002", "waterboy", 1f), (rank.txtLevel.text, rank.txtRank.text, rango.barra.localScale.x));
		// After four seconds the level-up banner is gone and the rank-up banner takes its place;
		// the two banners show one after the other.
		Host.Step(4);
		Assert.Null(GameObject.Find("anim_levelup"));
		AnimRangos rankUp = GameObject.Find("rankup").GetComponent<AnimRangos>();
		Host.Step(0.1f);
		Assert.Equal(("waterboy", "new rank!", "2"), (rankUp.txtRango.text, rankUp.txtExperience.text, rankUp.medalla.sprite.name));
		// After a restart, a fresh LevelSystem reads type 2 back as level 1 with 3 points to level
		// up, so progress is kept in PlayerPrefs.
		Restart();
		levels = Host.Spawn<jLevelSystem>("LevelSystem");
		Host.Step(0.1f);
		Assert.Equal((1f, 3f), (levels.getActualLevel(2), levels.getPointsToLevelUp(2)));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void Levels_ThresholdsGrowByTypeAndNothingCountsBeforeTheTutorialEnds()
	{
		PlayerPrefs.SetInt("TutorialFase", 6);
		jLevelSystem levels = Host.Spawn<jLevelSystem>("LevelSystem");
		Host.Step(0.1f);
		// While TutorialFase is still 6, setLevel records no score for type 0.
		levels.setLevel(0, 15, 5, 1);
		Assert.Equal(0, levels.getSocore(0));
		PlayerPrefs.SetInt("TutorialFase", 8);
		// Reloading the scene after the tutorial ends makes the LevelSystem act on the new
		// TutorialFase.
		Application.LoadLevel("Game");
		Host.Step(0.02f);
		levels.setLevel(0, 15, 5, 1);
		// 15 points at a threshold of 5 take type 0 to level 2; the next threshold is 30 and the
		// last points are 15.
		Assert.Equal((2f, 30f, 15f), (levels.getActualLevel(0), levels.getPointsToLevelUp(0), levels.getLastPoints(0)));
		// With no earlier coins, one level-up leaves 54 in both Points and LevelSubidos, the same
		// 54 as in the test above.
		Assert.Equal((2, 54, 54), (PlayerPrefs.GetInt("Master"), PlayerPrefs.GetInt("Points"), PlayerPrefs.GetInt("LevelSubidos")));
		levels.setLevel(13, 15, 1, 2);
		Assert.Equal((5f, 25f), (levels.getActualLevel(13), levels.getPointsToLevelUp(13)));
		// Types 13 and 8 grow their thresholds differently from type 0: 25 after level 5 and 3
		// after level 2. Master reaches 9 across these calls.
		levels.setLevel(8, 2, 1, 3);
		Assert.Equal((2f, 3f), (levels.getActualLevel(8), levels.getPointsToLevelUp(8)));
		Assert.Equal(9, PlayerPrefs.GetInt("Master"));
	}

	[Fact]
	public void Job16_Tickets_EarnedAtTheModeScoreSpentAndKept()
	{
		Tickets tickets = Host.Spawn<Tickets>("Tickets");
		Host.Step(0.1f);
		// Each call adds 1 to mode 1's score, with 20 as the target, so 19 calls leave no ticket
		// and a score of 19.
		for (int i = 0; i < 19; i++) tickets.setTicket(1, 1, 20);
		Assert.Equal(0, tickets.getCantidad(1));
		Assert.Equal(19, tickets.getScore(1));
		// The 20th point reaches the target: one ticket is granted and the score goes back to 0.
		tickets.setTicket(1, 1, 20);
		Assert.Equal(1, tickets.getCantidad(1));
		Assert.Equal(0, tickets.getScore(1));
		Restart();
		tickets = Host.Spawn<Tickets>("Tickets");
		Host.Step(0.1f);
		// After a restart the ticket is still there, read from PlayerPrefs through the tagged
		// Tickets object.
		Assert.Equal(1, GameObject.FindGameObjectWithTag("Tickets").GetComponent<Tickets>().getCantidad(1));
		tickets.setCantidad(1);
		Assert.Equal(0, tickets.getCantidad(1));
		// Spending the ticket also rewrites the saved Tickets1 entry, so a count of 1 no longer
		// appears in it.
		Assert.DoesNotContain("\"Cantidad\":\"1\"", PlayerPrefs.GetString("Tickets1"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void Job36_Metrics_SessionProfileGameAndStorePostsFailQuietlyWithNoServer()
	{
		// The level reported in the Session post is taken from ConquistaSiguienteV1, as shown by
		// the 4 checked below.
		PlayerPrefs.SetInt("ConquistaSiguienteV1", 4);
		Metricas metricas = Host.Spawn<Metricas>("Metricas");
		Host.Step(0.1f);
		metricas.RegistrarUsuario("Leo", "12");
		metricas.StartCoroutine(metricas.UserProfile("Leo", "12"));
		metricas.StartCoroutine(metricas.PlayerProfile("M"));
		metricas.StartCoroutine(metricas.Juegos("4", "1", 7, 70));
		metricas.StartCoroutine(metricas.VisitaTienda());
		metricas.StartCoroutine(metricas.Store_Purchase("tango", "3000"));
		Host.Step(0.1f);
		// Six posts go out in call order, each named by its Funcion field; RegistrarUsuario comes
		// first and sends the Session post.
		Assert.Equal(new[] { "Session", "UserProfile", "PlayerProfile", "Juegos", "VisitaTienda", "Store_Purchase" }, WWW.requests.Select(w => w.form.fields["Funcion"]));
		Assert.Equal("4", WWW.requests[0].form.fields["level"]);
		Assert.Equal("3000", WWW.requests[5].form.fields["precio"]);
		// No server answers, so every request ends with an error, yet Host.errors stays empty,
		// which means the failures are handled without raising.
		Assert.All(WWW.requests, w => Assert.NotNull(w.error));
		Assert.Equal("UserProfile", UnityEngine.Analytics.Analytics.events.Last().Key);
		Assert.NotEqual("", PlayerPrefs.GetString("Fecha"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void Roster_PlayersUpgradesConquestProgressAndWinsAreKept()
	{
		MyPlayers players = Host.Spawn<MyPlayers>("jsonPlayers");
		jConquista conquista = Host.Spawn<jConquista>("jConquista");
		Host.Step(0.1f);
		// The roster JSON holds 118 players, and a new game owns one of them.
		Assert.Equal(118, players.totalPlayers);
		Assert.Equal(1, players.totalMyPlayers);
		players.addPlayer(5, 2, 2, 1, 1, 1, 1);
		players.setSpeed(5);
		players.setHealth(5);
		conquista.addAvance(7, 3, 0, 3, 10, 1, 2, 1, 0);
		// setValores overwrites what addAvance saved for id 7: the values read back are stars 3,
		// hits 12 and goals 4.
		conquista.setValores(7, 4, 0, 4, 12, 1, 3, 1, 0);
		Restart();
		players = Host.Spawn<MyPlayers>("jsonPlayers");
		conquista = Host.Spawn<jConquista>("jConquista");
		Host.Step(0.1f);
		Assert.True(players.getOwnedId(5));
		PropiedadesJugador prop = Host.Spawn<PropiedadesJugador>();
		// getPlayerPropertiesP gives the owned player's upgraded stats, with speed 3 after
		// setSpeed. getPlayerPropertiesC below gives the catalogue entry, where speed is still 2.
		players.getPlayerPropertiesP(prop, 5);
		Assert.Equal((3, 2, 2), (prop.speed, prop.jump, prop.health));
		players.getPlayerPropertiesC(prop, 5);
		Assert.Equal(("Bethoo", "germany", 800, 7, 2), (prop.nombre, prop.nombrePais, prop.precio, prop.levelToUnlock, prop.speed));
		Assert.True(conquista.existId(7));
		Assert.Equal((3, 12, 4), (conquista.getStars(7), conquista.getMaxHits(7), conquista.getMaxGol(7)));
		Assert.False(conquista.existId(8));

		// jGames needs the Home scene loaded before it is spawned.
		Application.LoadLevel("Home");
		Host.Step(0.02f);
		jGames games = Host.Spawn<jGames>();
		games.prop = prop;
		Host.Step(0.1f);
		games.setGanados(5);
		games.setGanados(5);
		games.setPerdidos(5);
		Restart();
		Application.LoadLevel("Home");
		Host.Step(0.02f);
		games = Host.Spawn<jGames>();
		games.prop = prop;
		Host.Step(0.1f);
		// Two wins and one loss survive the restart and show as three-digit counts.
		Assert.Equal(("002", "001"), (games.txtPartidosG.text, games.txtPartidosL.text));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void Language_SwitchingIdiomaChangesTheTextsOnScreen()
	{
		// Idioma 1 selects English and 2 selects Spanish; updateIdioma reloads the table from that
		// setting.
		PlayerPrefs.SetInt("Idioma", 1);
		Idioma.instance.updateIdioma();
		PlayerPrefs.SetInt("Master", 6);
		LevelRanking rank = Host.Spawn<LevelRanking>();
		ToLevelUp toLevel = Host.Spawn<ToLevelUp>();
		Host.Step(0.1f);
		// setOrigen pads the count to two digits, so 3 shows as "03".
		toLevel.setOrigen("goals", 3);
		Assert.Equal(("apprentice", "to level up", "03"), (rank.txtRank.text, toLevel.txtToLevel.text, toLevel.txtNum.text));
		PlayerPrefs.SetInt("Idioma", 2);
		Idioma.instance.updateIdioma();
		Application.LoadLevel("Home");
		Host.Step(0.02f);
		rank = Host.Spawn<LevelRanking>();
		Host.Step(0.1f);
		// toLevel was spawned before the reload and still changes its text when setOrigen runs
		// again, so the text comes from the current table at call time.
		toLevel.setOrigen("goals", 3);
		Assert.Equal(("aprendiz", "para subir de nivel"), (rank.txtRank.text, toLevel.txtToLevel.text));
		// Setting the language back to English keeps later reads of the Idioma setting in English.
		PlayerPrefs.SetInt("Idioma", 1);
		Idioma.instance.updateIdioma();
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void Tickets_AllSixModesLoadAndNoScoreCountsWhileATicketIsHeld()
	{
		Tickets tickets = Host.Spawn<Tickets>("Tickets");
		Host.Step(0.1f);
		// Mode 3 reaches its target of 30 and mode 5 reaches its target of 10, so each gets one
		// ticket; mode 4 gets none.
		for (int i = 0; i < 30; i++) tickets.setTicket(3, 1, 30);
		for (int i = 0; i < 10; i++) tickets.setTicket(5, 1, 10);
		Assert.Equal((1, 1, 0), (tickets.getCantidad(3), tickets.getCantidad(5), tickets.getCantidad(4)));
		// While mode 3 holds a ticket, new points are not added and its score stays 0.
		tickets.setTicket(3, 5, 30);
		Assert.Equal(0, tickets.getScore(3));
		tickets.setCantidad(3);
		// In mode 0, 100 and then 120 add up to 220, which passes 150, so one ticket is granted.
		tickets.setTicket(0, 100, 150);
		tickets.setTicket(0, 120, 150);
		Assert.Equal((1, 0), (tickets.getCantidad(0), tickets.getCantidad(3)));
		tickets.setCantidad(0);
		// Once the ticket is spent, points count again: 120 stays below 150 and is kept as the
		// score.
		tickets.setTicket(0, 120, 150);
		Assert.Equal((0, 120), (tickets.getCantidad(0), tickets.getScore(0)));
	}

	[Fact]
	public void Stores_ListsHoldTheTotalsTheGameCountsAndTheRosterIsOrderedByUnlockLevel()
	{
		// Splash writes the store totals and TotalJugadores that the checks below compare against.
		Host.Spawn<Splash>();
		AllStores stores = Host.Spawn<AllStores>("Stores");
		MyPlayers players = Host.Spawn<MyPlayers>("jsonPlayers");
		Host.Step(0.1f);
		Assert.Equal(PlayerPrefs.GetInt("BallsTotales"), SimpleJSON.JSON.Parse(stores.BallStore())["jStore"].Count);
		Assert.Equal(PlayerPrefs.GetInt("CostumesTotales"), SimpleJSON.JSON.Parse(stores.CostumeStore())["jStore"].Count);
		Assert.Equal(PlayerPrefs.GetInt("PowersTotales"), SimpleJSON.JSON.Parse(stores.PowerStore())["jStore"].Count);
		Assert.Equal(PlayerPrefs.GetInt("BootsTotales"), SimpleJSON.JSON.Parse(stores.BootStore())["jStore"].Count);
		Assert.Equal(1000, SimpleJSON.JSON.Parse(stores.BootStore())["jStore"][7]["LevelToUnlock"].AsInt);
		// totalPlayers is one more than the TotalJugadores that Splash saved.
		Assert.Equal(PlayerPrefs.GetInt("TotalJugadores") + 1, players.totalPlayers);
		int[] levels = players.arrayIndices.Select(players.getLevelToUnlock).ToArray();
		// arrayIndices lists the roster sorted by unlock level, and getIdByLevel finds the player
		// whose unlock level is 7.
		Assert.Equal(levels.OrderBy(l => l), levels);
		Assert.Equal(7, players.getLevelToUnlock(players.getIdByLevel(7)));
	}
}
