// Home: coins store and the in-app store, lives, options, the Home hub, stats and ranks, game-mode select, free coins.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class HomeTests : Scene
{
	/// <summary>The Home scene after the start scene: defaults written by Splash, the managers kept from it.</summary>
	GestorDeCompras Home()
	{
		// Avatar1 is set before Splash runs.
		PlayerPrefs.SetInt("Avatar1", 1);
		Host.Spawn<Splash>();
		// Nine seconds are enough for Splash to write its defaults, including the 800 starting
		// coins, before the managers are spawned.
		Host.Step(9);
		Idioma.instance.updateIdioma();
		Host.Spawn<MyPlayers>("jsonPlayers");
		Host.Spawn<ResultadosHome>("ResultHome");
		return Host.Spawn<GestorDeCompras>("Compras");
	}

	/// <summary>A pop-up's back button, as the pop-up prefab holds it, tapped.</summary>
	static void Back(GameObject popUp)
	{
		// The back button is placed under the pop-up and started by one step before the tap, as
		// BtnBack works on the pop-up it sits in.
		GameObject back = new GameObject("back");
		back.transform.parent = popUp.transform;
		back.AddComponent<BtnBack>();
		Host.Step(0.02f);
		back.GetComponent<tk2dUIItem>().Press();
		Host.Step(0.02f);
	}

	[Fact]
	public void Job10_CoinsStore_PacksGoThroughTheInAppStoreAndTheCounterShowsPoints()
	{
		Home();
		Points counter = Host.Spawn<Points>();
		// Setting CountQr to 2 makes uBuyPack3 and uBuyPack6 hide the QR code.
		PlayerPrefs.SetInt("CountQr", 2);
		CoinsShop shop = Host.Spawn<CoinsShop>(null, "CoinsStore");
		shop.qrCode = Host.Spawn<GenerarQr>();
		Host.Step(0.1f);
		Assert.Equal(("800", "$0.99", "$4.99", "600"), (counter.totalPoints.text, shop.txtPrecio1.text, shop.txtPrecio3.text, shop.txtPrecio6.text));
		shop.uBuyPack3();
		Assert.False(shop.qrCode.gameObject.activeSelf);
		// The first uBuy only sends the "coins3" request to the in-app store; the coins stay at
		// 800 until the payment comes back.
		shop.SendMessage("uBuy");
		Host.Step(1.1f);
		Assert.Equal("coins3", InAppStore.requested.Single());
		Assert.Equal("800", counter.totalPoints.text);
		// PayNext approves the next purchase. The repeated uBuy then delivers pack 3: 800 + 3500 =
		// 4300.
		InAppStore.PayNext();
		shop.SendMessage("uBuy");
		Host.Step(0.1f);
		Assert.Equal((4300, "4300"), (PlayerPrefs.GetInt("Points"), counter.totalPoints.text));
		shop.uBuyPack6();
		Host.Step(0.1f);
		Assert.False(shop.qrCode.gameObject.activeSelf);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void Job11_Lives_RegenerateShowAreSpentAndAreBoughtWhenOut()
	{
		Home();
		PlayerPrefs.SetInt("vida", 2);
		// The last life was lost 65 minutes ago, which is enough for two lives to come back,
		// taking the count from 2 to 4.
		PlayerPrefs.SetString("timepoPerdio", DateTime.Now.AddMinutes(-65).ToString());
		Host.Spawn<TimeReloj>();
		Vidas vidas = Host.Spawn<Vidas>();
		Life_barra barra = Host.Spawn<Life_barra>();
		Host.Step(0.1f);
		Assert.Equal(4, PlayerPrefs.GetInt("vida"));
		Assert.Equal("4", vidas.txtVida.text);
		Host.Spawn<Camera>("MainCamera");
		VidaMenos menos = Host.Spawn<VidaMenos>();
		Host.Step(0.02f);
		// A touch that begins and ends at the centre of the screen is the tap that VidaMenos uses
		// to spend a life.
		Input.touchesValue = new[] { new Touch { position = new Vector2(Screen.width / 2f, Screen.height / 2f), phase = TouchPhase.Began } };
		Host.Frame();
		Input.touchesValue = new[] { new Touch { position = new Vector2(Screen.width / 2f, Screen.height / 2f), phase = TouchPhase.Ended } };
		Host.Frame();
		Input.touchesValue = new Touch[0];
		Host.Step(0.1f);
		Assert.Equal((3, "3"), (PlayerPrefs.GetInt("vida"), vidas.txtVida.text));
		// The regeneration bar goes back to empty when a life is spent.
		Assert.Equal(0, barra.transform.localScale.x, 3);
		PlayerPrefs.SetInt("vida", 0);
		ChangesToLevelUp home = Host.Spawn<ChangesToLevelUp>(null, "ChangesToLevelUp");
		Host.Step(0.1f);
		// With no lives left, Vidas asks the store for "lives" and leaves the count at 0 until the
		// payment comes back; after payment it fills to 5.
		home.Vidas();
		Assert.Equal(("lives", 0), (InAppStore.requested.Last(), PlayerPrefs.GetInt("vida")));
		InAppStore.PayNext();
		home.Vidas();
		Host.Step(0.1f);
		Assert.Equal((5, "5"), (PlayerPrefs.GetInt("vida"), vidas.txtVida.text));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void Job12_Options_TogglePersistMuteAndChangeTheLanguage()
	{
		Home();
		Opciones opciones = Host.Spawn<Opciones>(null, "Options");
		Host.Step(0.1f);
		// The defaults are music on and a 45-second match.
		Assert.Equal(("on", "45"), (opciones.txtMusic.text, opciones.txtTime.text));
		opciones.ToggleMusic();
		opciones.ToggleEffects();
		opciones.ToggleVibrar();
		// Each toggle flips one saved setting. The time toggle moves TiempoPartido from 0 to 1,
		// which shows as 60.
		opciones.ToggleTime();
		Host.Step(0.1f);
		Assert.Equal((0, 0, 0, 1), (PlayerPrefs.GetInt("SoundMusic"), PlayerPrefs.GetInt("SoundEffects"), PlayerPrefs.GetInt("Vibrar"), PlayerPrefs.GetInt("TiempoPartido")));
		Assert.True(SoundManager.IsMusicMuted() && SoundManager.IsSFXMuted());
		Assert.Equal(("off", opciones.sMusicOff, "60"), (opciones.txtMusic.text, opciones.btnSoundMusic.sprite, opciones.txtTime.text));
		// uIdioma moves to the next language (1 to 2), reloads the table and refreshes the shown
		// texts, which is why the music label reads "no".
		opciones.uIdioma();
		Host.Step(0.1f);
		Assert.Equal(2, PlayerPrefs.GetInt("Idioma"));
		Assert.Equal(("español", "no"), (opciones.txtIdioma.text, opciones.txtMusic.text));
		// The dialog's accept label comes from the language table, so switching languages also
		// changes what the dialogs say.
		Assert.Equal((string)Idioma.instance.idioma["alerts"]["accept"], DialogManager.Instance.accept);
		opciones.uCal();
		// The rating button opens the store page with the link for the current language.
		Assert.Contains("https://play.google.com/store/apps/details?id=com.belmelio.finalmatchfull&hl=es_419", Application.openedURLs);
		opciones.uBack();
		Host.Step(0.02f);
		Assert.Null(GameObject.Find("Options"));
		Assert.Empty(Host.errors);
	}

	/// <summary>A character card of Home (the player's own: tag Perfil) with its big character, as the scene holds it.</summary>
	static MonoGrandes Card(string tag, jGames games)
	{
		// Each card gets a child named JugadorG with PropiedadesJugador, because MonoGrandes needs
		// it to show a character.
		MonoGrandes card = Host.Spawn<MonoGrandes>(tag);
		GameObject jugador = new GameObject("JugadorG") { blank = 1 };
		jugador.transform.parent = card.transform;
		jugador.AddComponent<PropiedadesJugador>();
		card.jgames = games;
		return card;
	}

	[Fact]
	public void Job13_Home_OwnCardRerollPlayAndTheSecretCode()
	{
		Home();
		PlayerPrefs.SetString("Nick", "Pepe");
		PlayerPrefs.SetInt("Master", 5);
		jGames games = Host.Spawn<jGames>();
		games.prop = games.gameObject.AddComponent<PropiedadesJugador>();
		MonoGrandes perfil = Card("Perfil", games);
		MonoGrandes rival = Card("Untagged", games);
		MyPlayers players = GameObject.FindWithTag("jsonPlayers").GetComponent<MyPlayers>();
		Host.Spawn<Shake>("MainCamera");
		ChangesToLevelUp home = Host.Spawn<ChangesToLevelUp>(null, "ChangesToLevelUp");
		Host.Step(0.1f);
		// The own card (tag Perfil) shows the saved Nick, its skills total and its country.
		Assert.Equal(("Pepe", "8/60", "belmelio"), (perfil.txtNombre.text, perfil.txtSkills.text, perfil.txtPais.text));
		// With Master at 5, fourteen rerolls give only 7 different rivals. Each has an unlock
		// level of 5 or less and an id outside 88 to 98.
		var rivales = Enumerable.Range(0, 14).Select(i => { rival.RandomCumputer(); return PlayerPrefs.GetInt("idComputer"); }).ToList();
		Assert.Equal(7, rivales.Distinct().Count());
		Assert.All(rivales, id => Assert.True(players.getLevelToUnlock(id) <= 5 && (id < 88 || id > 98)));
		Assert.InRange(PlayerPrefs.GetInt("powerAI"), 0, 13);
		Assert.Equal(players.getNombre(PlayerPrefs.GetInt("idComputer")), rival.txtNombre.text);
		PlayerPrefs.SetInt("vida", 0);
		// With no lives, Play opens a dialog; answering yes sends a "lives" request to the store.
		perfil.Play();
		DialogManager.Instance.Answer(true);
		Assert.Equal("lives", InAppStore.requested.Single());

		// Two rerolls, then the Locker, Stats and CharactersStore each opened and closed, then two
		// more rerolls: this sequence sets Desarrolladores and opens the "New characters
		// unlocked!" dialog.
		rival.dRandomCumputer();
		rival.dRandomCumputer();
		BtnStore store = Host.Spawn<BtnStore>();
		Host.Step(0.02f);
		store.GetComponent<tk2dUIItem>().Press();
		Back(GameObject.Find("Locker"));
		home.Stats();
		Back(GameObject.Find("Stats"));
		perfil.storePlayer();
		Back(GameObject.Find("CharactersStore"));
		rival.dRandomCumputer();
		rival.dRandomCumputer();
		Assert.Equal((1, "New characters unlocked!"), (PlayerPrefs.GetInt("Desarrolladores"), DialogManager.Instance.open.title));
		// After the unlock, 18 rerolls give 18 different rivals, so the pool is larger than the 7
		// seen at level 5.
		rivales = Enumerable.Range(0, 18).Select(i => { rival.RandomCumputer(); return PlayerPrefs.GetInt("idComputer"); }).ToList();
		Assert.Equal(18, rivales.Distinct().Count());
		PlayerPrefs.SetInt("vida", 1);
		// With one life, Play loads the Game scene.
		perfil.Play();
		Host.Step(0.02f);
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void Job14_Stats_BarsAndTheRankTableMarkThePlayer()
	{
		Home();
		Host.Spawn<jLevelSystem>("LevelSystem");
		// With 2 of 8 boots bought, the boots bar shows the count as text and has a scale of 0.75.
		PlayerPrefs.SetInt("BootsCompradas", 2);
		PlayerPrefs.SetInt("Master", 30);
		Host.Step(0.1f);
		Stats stats = Host.Spawn<Stats>();
		Host.Step(0.1f);
		Assert.Equal(("2 of 8", 0.75f), (stats.txtBoots.text, stats.bootsScale.localScale.x));
		Transform barra = GameObject.Find("Barra1").transform;
		Assert.Equal(("damage done", "00/20", "lvl 0"), (barra.GetChild(1).GetComponent<tk2dTextMesh>().text, barra.GetChild(2).GetComponent<tk2dTextMesh>().text, barra.GetChild(3).GetComponent<tk2dTextMesh>().text));
		// Stats builds 16 bars, and each bar's child 1, 2 and 3 hold its name, its progress and
		// its level.
		Assert.Equal(16, Host.Objects().Count(o => o.name.StartsWith("Barra")));
		ChangesToLevelUp home = Host.Spawn<ChangesToLevelUp>(null, "ChangesToLevelUp");
		home.dRank();
		// Opening the rank table twice leaves only one Ranks object.
		home.dRank();
		GameObject ranks = GameObject.Find("Ranks");
		Assert.Single(Host.Objects(), o => o.name == "Ranks");
		TablaRank tabla = ranks.GetComponent<TablaRank>();
		Host.Step(0.1f);
		// Child 5 is the row for Master 30 ("0030", reserve), and the table's marker bar lines up
		// with that row's height.
		Transform fila = ranks.transform.GetChild(5);
		Assert.Equal(("0030", "reserve"), (fila.GetChild(0).GetComponent<tk2dTextMesh>().text, fila.GetChild(1).GetComponent<tk2dTextMesh>().text));
		Assert.Equal(fila.position.y, tabla.barra.position.y, 3);
		stats.Back();
		Host.Step(0.02f);
		Assert.Equal("Home", Application.loadedLevelName);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void Job16_GameModes_LockedBelowTheirLevelNeedATicketThenLoad()
	{
		Home();
		Tickets tickets = Host.Spawn<Tickets>("Tickets");
		// With Master at 29, Arcade and Tournament are open while Survival and League still show
		// their locks.
		PlayerPrefs.SetInt("Master", 29);
		CheckTickets[] modes = new[] { "Arcade", "Tournament", "Survival", "League" }.Select(n => Host.Spawn<CheckTickets>(null, n)).ToArray();
		Host.Step(0.1f);
		Assert.Equal(new[] { false, false, true, true }, modes.Select(m => m.candado.activeSelf));
		Assert.Equal("arcade", modes[0].txtNombre.text);
		// Without a ticket, Tournament does not load and the scene stays on Home.
		modes[1].goGameMode();
		Host.Step(0.02f);
		Assert.Equal("Home", Application.loadedLevelName);
		// One call with a score equal to the target of 20 grants a Tournament ticket. The mode
		// card then shows the ticket and hides its stats.
		tickets.setTicket(1, 20, 20);
		Host.Step(0.02f);
		Assert.True(modes[1].ticket.activeSelf && !modes[1].estadisticas.activeSelf);
		PlayerPrefs.SetInt("vida", 0);
		// With a ticket but no lives, the mode asks to buy lives just as Play on Home does; with
		// one life it loads Tournament.
		modes[1].goGameMode();
		DialogManager.Instance.Answer(true);
		Assert.Equal("lives", InAppStore.requested.Single());
		PlayerPrefs.SetInt("vida", 1);
		modes[1].goGameMode();
		Host.Step(0.02f);
		Assert.Equal("Tournament", Application.loadedLevelName);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void Job35_FreeCoins_WithNoVideoTheSorryDialogShowsAndNoCoins()
	{
		Home();
		SocialScript social = Host.Spawn<SocialScript>();
		Host.Step(0.1f);
		// When no video is available, tapping the button opens the Sorry dialog, adds no coins and
		// leaves CheckAd at 0.
		social.released();
		Host.Step(2);
		Assert.Equal(("Sorry", "No free coins available right now. Try again later."), (DialogManager.Instance.open.title, DialogManager.Instance.open.message));
		Assert.Equal((800, 0), (PlayerPrefs.GetInt("Points"), PlayerPrefs.GetInt("CheckAd")));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void Purchases_OnlyAPaidAnswerDeliversEachPack()
	{
		GestorDeCompras compras = Home();
		Host.Step(0.1f);
		PlayerPrefs.SetInt("vida", 1);
		// Without PayNext, none of these packs delivers anything: coins, lives and bloque7 stay as
		// they were.
		foreach (int paquete in new[] { 1, 6, 13, 7 }) compras.ComprarPaquete(paquete);
		Assert.Equal((800, 1, 0), (PlayerPrefs.GetInt("Points"), PlayerPrefs.GetInt("vida"), PlayerPrefs.GetInt("bloque7")));
		// Paid purchases raise coins by 500 + 18000, refill lives to 5 and set bloque7 and
		// bloque2. Splash saves the price list as one string separated by hyphens.
		foreach (int paquete in new[] { 1, 6, 13, 8, 5 }) { InAppStore.PayNext(); compras.ComprarPaquete(paquete); }
		Assert.Equal((800 + 500 + 18000, 5, 1, 1), (PlayerPrefs.GetInt("Points"), PlayerPrefs.GetInt("vida"), PlayerPrefs.GetInt("bloque7"), PlayerPrefs.GetInt("bloque2")));
		Assert.Equal("$0.99-$1.99-$4.99-$9.99-$19.99", PlayerPrefs.GetString("Precios"));
	}

	[Fact]
	public void CoinsWon_AreBankedOnceAndTheCounterCountsUp()
	{
		Home();
		// The TempCoins object stands in the scene for the results object of a match in progress.
		ResultadosHome enPartido = Host.Spawn<ResultadosHome>("TempCoins");
		Points counter = Host.Spawn<Points>();
		Host.Step(0.1f);
		ResultadosHome resultados = GameObject.FindWithTag("ResultHome").GetComponent<ResultadosHome>();
		resultados.coinsWin = 120;
		// setResult adds coinsWin to Points at once (800 + 120 = 920) and clears coinsWin, so a
		// second call with no new coins adds nothing.
		resultados.setResult(new Vector3(1, 2, 3));
		Assert.Equal((920, "+120", 0), (PlayerPrefs.GetInt("Points"), resultados.txtMonedas.text, resultados.coinsWin));
		Host.Step(0.1f);
		Assert.True(resultados.conteoMonedas);
		// The counter counts up over about a second. After 0.1 s it is between the old and new
		// totals; after 1 s it reaches 920 and the counting flag is off.
		Assert.InRange(int.Parse(counter.totalPoints.text), 801, 919);
		Host.Step(1);
		Assert.Equal((false, "920"), (resultados.conteoMonedas, counter.totalPoints.text));
		resultados.setResult(Vector2.zero);
		Assert.Equal(920, PlayerPrefs.GetInt("Points"));
		Application.LoadLevel("Game");
		Host.Step(0.02f);
		// Loading Game keeps the ResultHome object and destroys the TempCoins one.
		Assert.Equal((true, false), (GameObject.FindWithTag("ResultHome") != null, enPartido != null));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void Lives_RegenerateOnlyUpToTheLimitAndAFullBarKeepsTheClockStill()
	{
		Home();
		PlayerPrefs.SetInt("vida", 3);
		// Five hours would give more lives than the limit, but the count stops at 5.
		PlayerPrefs.SetString("timepoPerdio", DateTime.Now.AddHours(-5).ToString());
		Host.Spawn<TimeReloj>();
		Host.Step(0.1f);
		Assert.Equal(5, PlayerPrefs.GetInt("vida"));
		PlayerPrefs.SetInt("vida", 4);
		Host.Step(0.1f);
		// Below the limit the clock runs: with 4 lives, minutos reads 29.
		Assert.Equal((4, 29), (PlayerPrefs.GetInt("vida"), PlayerPrefs.GetInt("minutos")));
	}

	[Fact]
	public void Options_LanguageCyclesAndNothingTogglesUnderTheCreditsOrTheMatchLengthInAMatch()
	{
		Home();
		Opciones opciones = Host.Spawn<Opciones>();
		Host.Step(0.1f);
		opciones.uIdioma();
		// Two steps from English reach French, and a third step goes back to English (1).
		opciones.uIdioma();
		Assert.Equal("pièces gratuites", (string)Idioma.instance.idioma["store"]["freeCoins"]);
		opciones.uIdioma();
		Assert.Equal(1, PlayerPrefs.GetInt("Idioma"));
		// While the credits are open, the music toggle does nothing.
		opciones.uCreditos();
		opciones.ToggleMusic();
		Assert.Equal(1, PlayerPrefs.GetInt("SoundMusic"));
		// Once in the Game scene with the credits closed, music still toggles but the match length
		// does not change.
		Application.StartScene("Game");
		UnityEngine.Object.Destroy(GameObject.Find("Creditos"));
		Host.Step(0.02f);
		opciones.ToggleTime();
		opciones.ToggleMusic();
		Assert.Equal((0, 0), (PlayerPrefs.GetInt("TiempoPartido"), PlayerPrefs.GetInt("SoundMusic")));
	}
}
