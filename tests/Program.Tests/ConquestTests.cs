// Jobs 31 (conquest map), 33 (Facebook, never signed in) and 34 (leaderboards), then the rules they rest on.
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds only the objects one screen needs and reads its results from PlayerPrefs, the
/// loaded level and text fields.
/// </summary>
public class ConquestTests : Scene
{
	// The first run's defaults, as Splash writes them.
	void FirstRun()
	{
		Splash splash = Host.Spawn<Splash>();
		// One frame lets Splash write its defaults; it is then destroyed, so the test never
		// reaches the point where Splash loads AvatarScene.
		Host.Frame();
		Object.Destroy(splash.gameObject);
		Host.Frame();
	}

	// What Home keeps for the conquest map: roster, ladder, purchases, coins won, the scroll.
	void HomeData()
	{
		// StartScene makes Home the current level before the data holders are spawned under their
		// scene names.
		Application.StartScene("Home");
		Host.Spawn<MyPlayers>("jsonPlayers");
		Host.Spawn<jConquista>("jConquista");
		Host.Spawn<GestorDeCompras>("Compras");
		Host.Spawn<ResultadosHome>("ResultHome");
		Host.Spawn<Scroll>("Scroll");
	}

	// A hex of the map as Home holds it: named by its level, with its lock, its character rig (with the avatar drawer) and its Facebook part.
	Hex MakeHex(int nivel)
	{
		LoadCharacter rig = Host.Spawn<LoadCharacter>();
		// The rig is its own player transform, and the hex and the rig point at each other; the
		// avatar drawer added to the rig is what the opponent check reads.
		rig.player = rig.transform;
		rig.gameObject.AddComponent<LoadAvatar>();
		Hex hex = Host.Spawn<Hex>(null, nivel.ToString());
		hex.gameObject.AddComponent<NuestroFacebook>();
		hex.idPersonaje = nivel;
		hex.candado = Host.Spawn<Candado>();
		hex.loadCharacter = rig;
		rig.hex = hex;
		return hex;
	}

	[Fact]
	public void Job31_ConquestMap_HexesStarsLocksPickTheOpponentAndBuyPhaseBlocks()
	{
		FirstRun();
		// Master 5 leaves hexes 1 and 2 open and hex 20 locked.
		PlayerPrefs.SetInt("Master", 5);
		PlayerPrefs.SetInt("BootsSelected", 3);
		PlayerPrefs.SetInt("ConquistaSiguienteV1", 1);
		PlayerPrefs.SetString("Avance", "{\"data\":{\"Avance\":[{\"Id\":\"7\",\"Stars\":\"3\"},{\"Id\":\"1\",\"Stars\":\"1\"}]}}");
		HomeData();
		Hex chuy = MakeHex(1), bin = MakeHex(2), kike = MakeHex(20);
		Host.Step(0.1f);
		Assert.Equal(new[] { "estrellaOn", "estrellaOn", "estrellaOn" }, new[] { chuy.star1, chuy.star2, chuy.star3 }.Select(s => s.sprite.name));
		Assert.Equal(new[] { "estrellaOn", "estrellaOff", "estrellaOff" }, new[] { bin.star1, bin.star2, bin.star3 }.Select(s => s.sprite.name));
		Assert.False(bin.bloqueado);
		Assert.True(kike.bloqueado);
		Assert.True(kike.candado.gameObject.activeSelf);
		Assert.Equal("32", kike.candado.txtLvlUnlock.text);
		// A locked hex also tints the first child of its rig grey.
		Assert.Equal(new Color(0.3f, 0.3f, 0.3f, 1f), kike.loadCharacter.transform.GetChild(0).GetComponent<SpriteRenderer>().color);
		// the opponent's rig does not wear the player's avatar (idPlayer 0), nor his boots
		Assert.Null(chuy.loadCharacter.GetComponent<LoadAvatar>().ojos.sprite);
		Assert.Equal("1_4", bin.loadCharacter.transform.GetChild(4).GetComponent<SpriteRenderer>().sprite?.name);

		// A locked hex gives an Attention! dialog and no details. An open hex shows PlayerDetails,
		// whose uJugar stores the opponent and loads Versus.
		kike.PressUp();
		Assert.Equal("Attention!", DialogManager.Instance.open.title);
		Assert.Null(kike.playerDetails);
		DialogManager.Instance.Answer(true);
		bin.PressUp();
		Host.Step(0.1f);
		PlayerDetails details = bin.playerDetails;
		Assert.Equal("Mr. Bin", details.txtNombre.text);
		Assert.Equal("002", details.txtNivel.text);
		details.uJugar();
		Host.Step(0.1f);
		Assert.Equal(1, PlayerPrefs.GetInt("idComputer"));
		Assert.Equal(1, PlayerPrefs.GetInt("ConquistaActualV1"));
		Assert.Equal("Versus", Application.loadedLevelName);

		// a swipe to the left moves the map to the next phase
		HomeData();
		Niveles niveles = Host.Spawn<Niveles>();
		Host.Frame();
		// Touches are fed through Input.touchesValue: Began at x 600, then Ended at x 100, is a
		// 500-pixel swipe to the left. The empty array afterwards means no touch in later frames.
		Input.touchesValue = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(600, 300) } };
		Host.Frame();
		Input.touchesValue = new[] { new Touch { phase = TouchPhase.Ended, position = new Vector2(100, 300) } };
		Host.Frame();
		Input.touchesValue = new Touch[0];
		// One second lets the map slide before its position is checked to three decimals.
		Host.Step(1);
		Assert.Equal(1, PlayerPrefs.GetInt("Fase"));
		Assert.Equal(-12.8f, niveles.niveles.transform.position.x, 3);

		// phase 2's block: the lock opens the offer; the in-app store answers unpaid, coins pay 12000
		Points points = Host.Spawn<Points>();
		Blockes fase = Host.Spawn<Blockes>(null, "Fase2");
		PurchaseBloques compra = Host.Spawn<PurchaseBloques>();
		// The in-app request below names bloque2, which matches this Bloque2 parent.
		compra.transform.parent = new GameObject("Bloque2").transform;
		compra.bloques = fase;
		fase.pBloques = compra;
		fase.popup.SetActive(false);
		// With 13000 coins, button 2 pays 12000 and leaves 1000. A second button-2 press therefore
		// cannot pay, and its dialog leads to the coins store with the coins unchanged.
		PlayerPrefs.SetInt("Points", 13000);
		Host.Step(0.1f);
		fase.Bloque(null);
		Assert.True(fase.popup.activeSelf);
		// Button 1 asks the in-app store, which answers unpaid, so bloque2 stays 0 and the block
		// stays up.
		compra.uPress(new GameObject("1").AddComponent<tk2dUIItem>());
		Assert.Equal("bloque2", InAppStore.requested.Single());
		Assert.Equal(0, PlayerPrefs.GetInt("bloque2"));
		Assert.True(fase.bloque.activeSelf);
		compra.uPress(new GameObject("2").AddComponent<tk2dUIItem>());
		Host.Step(0.1f);
		Assert.Equal(1, PlayerPrefs.GetInt("bloque2"));
		Assert.Equal(1000, PlayerPrefs.GetInt("Points"));
		Assert.Equal("1000", points.totalPoints.text);
		Assert.False(fase.bloque.activeSelf);
		compra.uPress(new GameObject("2").AddComponent<tk2dUIItem>());
		DialogManager.Instance.Answer(true);
		Assert.Equal("Character Store", GameObject.Find("CoinsStore(Clone)").GetComponent<LogScreen>().screenName);
		Assert.Equal(1000, PlayerPrefs.GetInt("Points"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void Job33_Facebook_SignedOutEveryRequestIsRefusedAndOnlyTheLikeRewardIsGiven()
	{
		// Over the two like presses, 800 coins become 2800, a gain of 2000, while no FacebookID is
		// stored.
		PlayerPrefs.SetInt("Points", 800);
		btnLike like = Host.Spawn<btnLike>();
		like.face = like.gameObject.AddComponent<NuestroFacebook>();
		FacePopUps share = Host.Spawn<FacePopUps>();
		share.face = share.gameObject.AddComponent<NuestroFacebook>();
		Host.Step(0.1f);
		like.uButton();
		like.uButton();
		Assert.Equal(2800, PlayerPrefs.GetInt("Points"));
		Assert.False(PlayerPrefs.HasKey("FacebookID"));
		Assert.Equal("like", like.txtMegusta.text);
		// uVencidos destroys the share pop-up after a step.
		share.uVencidos();
		Host.Step(0.1f);
		Assert.False(share);
		Assert.Equal(3, FB.calls.Count(c => c.StartsWith("Login")));
		Assert.DoesNotContain(FB.calls, c => c.StartsWith("Feed"));

		// sync: the sign-in is asked for and refused, nothing is sent; cancel goes home
		HomeData();
		Host.Spawn<jLevelSystem>("LevelSystem");
		Sincronizar sync = Host.Spawn<Sincronizar>();
		sync.face = sync.gameObject.AddComponent<NuestroFacebook>();
		Host.Step(0.1f);
		// Sync shows syncing... and never writes Sincronizado; uCancel loads Home after a frame.
		Assert.Equal("syncing...", sync.txtsincro.text);
		Assert.Equal(4, FB.calls.Count(c => c.StartsWith("Login")));
		Assert.False(PlayerPrefs.HasKey("Sincronizado"));
		sync.uCancel();
		Host.Frame();
		Assert.Equal("Home", Application.loadedLevelName);

		// a friend's marks in the match (synced earlier): shown, but the photo and name lookups fail signed out
		PlayerPrefs.SetString("FacebookID", "100");
		PlayerPrefs.SetInt("idComputer", 7);
		// Friend 55's mark is tied to perso 7, the idComputer set just above, so the match shows
		// its dif as +3.
		PlayerPrefs.SetString("FriendsConq", "[{\"perso\":\"7\",\"marcadores\":[{\"id\":\"55\",\"dif\":\"3\"}]}]");
		PlayerPrefs.SetString("RankConq", "[{\"id\":\"55\",\"niv\":\"1\"}]");
		Application.StartScene("Game");
		fbUpdateConquest marca = Host.Spawn<fbUpdateConquest>(null, "Primero");
		marca.face = marca.gameObject.AddComponent<NuestroFacebook>();
		Host.Step(0.1f);
		Assert.Equal("+3", marca.txtMarcador.text);
		Assert.Equal("", marca.txtName.text);
		Assert.Contains("API /55?fields=name,picture", FB.calls);

		// friends' pins on the map need a live session: none are placed
		FirstRun();
		HomeData();
		Hex hex = MakeHex(1);
		Host.Step(0.1f);
		// No pins are placed, so the players object of the hex has no children.
		Assert.Equal(0, hex.players.transform.childCount);
		Assert.Equal(4, FB.calls.Count(c => c.StartsWith("Login")));

		// a synced friend's pin, tapped twice, opens the friend's avatar in the synced colours, also on a phone whose language writes decimals with a comma
		PlayerPrefs.SetString("jAvatar", "[{\"id\":\"55\",\"level\":\"7\",\"colorPiel\":\"0.5,0.25,1\"}]");
		Pin pin = Host.Spawn<Pin>();
		pin.hex = hex;
		pin.face = pin.gameObject.AddComponent<NuestroFacebook>();
		pin.faceId = "55";
		Host.Frame();
		pin.SendMessage("uBtnBack");
		pin.SendMessage("uBtnBack");
		// The culture is switched only around the frame that builds the pop-up, then restored so
		// the rest of the run keeps its own culture.
		CultureInfo cultura = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("es-ES");
		Host.Frame();
		CultureInfo.CurrentCulture = cultura;
		Assert.Equal(new Color(0.5f, 0.25f, 1f), GameObject.Find("PopAvatar").GetComponent<AvatarFacebook>().cara.color);
		Assert.Empty(Host.errors);
	}

	// Leaderboard data as a sync would have stored it: categories, each with its ranked marks.
	static string Tabla(int marcas)
	{
		// Seven categories, each with marcas entries; entry i has id 10 + i and points 100 - i, so
		// Tabla(4) gives ids 11 to 14 with 99, 98, 97 and 96.
		string[] nombres = { "master", "goals", "damage", "wons", "kos", "winsRow", "arcades" };
		return "[" + string.Join(",", nombres.Select(n => "{\"nombre\":\"" + n + "\",\"marcadores\":[" +
			string.Join(",", Enumerable.Range(1, marcas).Select(i => "{\"id\":\"" + (10 + i) + "\",\"puntos\":\"" + (100 - i) + "\"}")) + "]}")) + "]";
	}

	[Fact]
	public void Job34_Leaderboards_TabsPageFiveCategoriesAndARowOpensTheFullRanking()
	{
		LeaderboardsControl control = null;
		Categorias categorias = null;
		BotonAcceso fila = null;
		// Builds the screen with the ranking panel inactive and the first row wired to both
		// panels; it is called once per set-up, with a step so the screen starts.
		System.Action open = () => {
			control = Host.Spawn<LeaderboardsControl>();
			control.productos.SetActive(false);
			categorias = Host.Spawn<Categorias>();
			fila = categorias.b1.GetComponent<BotonAcceso>();
			fila.general = control.general;
			fila.prudctos = control.productos;
			Host.Step(0.1f);
		};
		// no ranking stored yet (no server has answered a sync): a row opens an empty ranking
		open();
		fila.uButton();
		Host.Step(0.2f);
		Assert.True(control.productos.activeSelf);
		Assert.Equal(0, control.productos.GetComponent<Productos>().lista.transform.childCount);

		Restart();	// no script failed
		// Friends holds 2 marks and World holds 4, so the friends view has no third entry and the
		// world view shows 97 in third place.
		PlayerPrefs.SetString("Friends", Tabla(2));
		PlayerPrefs.SetString("World", Tabla(4));
		open();
		Assert.Equal("overall rank", fila.nombre.text);
		Assert.Equal("98", fila.p2.text);
		Assert.False(fila.p3.gameObject.activeSelf);
		Assert.True(categorias.abajo.activeSelf);
		Assert.False(categorias.arriba.activeSelf);

		// Seven categories in pages of five: the second page holds the last two, so its first row
		// is consecutive wins, its third row is hidden and only the up arrow shows.
		categorias.uAbajo();
		Assert.Equal("consecutive wins", fila.nombre.text);
		Assert.False(categorias.b3.activeSelf);
		Assert.False(categorias.abajo.activeSelf);
		Assert.True(categorias.arriba.activeSelf);
		categorias.world();
		Assert.True(fila.p3.gameObject.activeSelf);
		Assert.Equal("97", fila.p3.text);

		// The row opens the full world ranking: four rows, with the third at place 3 and 97
		// points. The first uAtras returns to the categories, and the second loads Home.
		fila.uButton();
		Host.Step(0.2f);
		Assert.False(control.general.activeSelf);
		Productos ranking = control.productos.GetComponent<Productos>();
		Assert.Equal(4, ranking.lista.transform.childCount);
		BotonProducto tercero = ranking.lista.transform.GetChild(2).GetComponent<BotonProducto>();
		Assert.Equal("3", tercero.lugar.text);
		Assert.Equal("97", tercero.puntosText.text);
		control.uAtras();
		Assert.True(control.general.activeSelf);
		Assert.False(control.productos.activeSelf);
		control.uAtras();
		Host.Frame();
		Assert.Equal("Home", Application.loadedLevelName);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void ConquestScreen_PlaysOnlyTheNextOpponentWithinTheLevelAndShowsFriendsMarks()
	{
		FirstRun();
		// Next and current conquest are both 1 at master 3, and a stored FacebookID with
		// Sincronizado shows the friends' panel instead of the login button.
		PlayerPrefs.SetInt("Master", 3);
		PlayerPrefs.SetInt("ConquistaSiguienteV1", 1);
		PlayerPrefs.SetInt("ConquistaActualV1", 1);
		PlayerPrefs.SetString("FacebookID", "100");
		PlayerPrefs.SetInt("Sincronizado", 1);
		// There are two marks, so adelante shows two rows, the first with -2, and hides the third.
		PlayerPrefs.SetString("FriendsConq", "[{\"perso\":\"2\",\"marcadores\":[{\"id\":\"55\",\"dif\":\"-2\"},{\"id\":\"56\",\"dif\":\"1\"}]}]");
		HomeData();
		Conquista conquista = Host.Spawn<Conquista>("Jugador2");
		conquista.propAnt = Host.Spawn<PropiedadesJugador>();
		conquista.propAct = Host.Spawn<PropiedadesJugador>();
		conquista.propSig = Host.Spawn<PropiedadesJugador>();
		conquista.candadoAnt = Host.Spawn<Candado>();
		conquista.candadoAct = Host.Spawn<Candado>();
		conquista.candadoSig = Host.Spawn<Candado>();
		fbConquista amigos = conquista.fConquista = Host.Spawn<fbConquista>();
		Host.Step(0.1f);
		Assert.Equal("Mr. Bin", conquista.txtActNombre.text);
		Assert.True(conquista.fbConques.activeSelf);
		Assert.False(conquista.btnLogin.activeSelf);
		Assert.False(amigos.primero.activeSelf);

		// The opponent one step ahead is refused with alerts/rival; the one after it, behind a
		// lock, is refused with alerts/needLevel.
		conquista.adelante();
		Assert.True(amigos.segundo.activeSelf);
		Assert.False(amigos.tercero.activeSelf);
		Assert.Equal("-2", amigos.primero.GetComponent<fbUpdateConquest>().txtMarcador.text);
		conquista.SendMessage("Play");
		Assert.Equal((string)Idioma.instance.idioma["alerts"]["rival"], DialogManager.Instance.open.message);
		DialogManager.Instance.Answer(true);
		conquista.adelante();
		Assert.True(conquista.candadoAct.gameObject.activeSelf);
		conquista.SendMessage("Play");
		Assert.Equal((string)Idioma.instance.idioma["alerts"]["needLevel"], DialogManager.Instance.open.message);
		DialogManager.Instance.Answer(true);

		// Two atras return to the start. With vida 0, Play leads to the lives offer, which the
		// in-app store answers unpaid; with vida 1, it loads Versus against idComputer 1.
		conquista.atras();
		conquista.atras();
		PlayerPrefs.SetInt("vida", 0);
		conquista.SendMessage("Play");
		DialogManager.Instance.Answer(true);
		Assert.Equal("lives", InAppStore.requested.Single());
		Assert.Equal(0, PlayerPrefs.GetInt("vida"));
		PlayerPrefs.SetInt("vida", 1);
		conquista.SendMessage("Play");
		Host.Frame();
		Assert.Equal("Versus", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("idComputer"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void LeaderboardRow_ThePlayersPlaceIsFoundByFacebookIdOrIsLast()
	{
		// Index 1 of Tabla(13) is goals: ids 11 to 23, with points from 99 down to 87.
		SimpleJSON.JSONNode goles = SimpleJSON.JSON.Parse(Tabla(13))[1];
		BotonAcceso fila = ((GameObject)Host.Placeholder(typeof(GameObject), "b1")).GetComponent<BotonAcceso>();
		// FacebookID 22 is entry 22 - 10 = 12 and is shown as 12th; 13 is entry 3 and is shown as
		// 3rd.
		PlayerPrefs.SetString("FacebookID", "22");
		fila.initWith(goles, goles, true);
		Assert.Equal("12th", fila.lug.text);
		Assert.Equal("88", fila.p4.text);
		Assert.Equal("99", fila.p1.text);
		PlayerPrefs.SetString("FacebookID", "13");
		fila.initWith(goles, goles, true);
		Assert.Equal("3rd", fila.lug.text);
		// An id that is not in the list, after resetBoton, puts the player last: 13th of 13.
		PlayerPrefs.SetString("FacebookID", "7");
		fila.resetBoton();
		fila.initWith(goles, goles, true);
		Assert.Equal("13th", fila.lug.text);
		Assert.Equal("-------", fila.p4.text);
		// AddOrdinal gives th to 11 and 112, unlike 1st and 21st.
		Assert.Equal(new[] { "1st", "2nd", "11th", "21st", "112th" }, new[] { 1, 2, 11, 21, 112 }.Select(fila.AddOrdinal));
	}
}
