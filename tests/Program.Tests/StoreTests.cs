// Stores: the character store (job 04), the boots, ball and costume stores (05 to 07; the power store is in BoostTests),
// the store hub and locker (09), the secret developer code (13), then the rules they rest on.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts from Home, a returning player with a chosen Master level and coins, then builds
/// a store pop-up as its prefab would hold it and taps its buttons through Press; purchases are
/// checked in the PlayerPrefs keys each store writes and in the level-up coins a purchase can pay.
/// </summary>
public class StoreTests : Scene
{
	/// <summary>A returning player: the first run's defaults (Splash), then a new run with the kept managers.</summary>
	void Home(int master, int points)
	{
		// A one-second Splash run writes the first-run defaults; Restart then checks for errors
		// and resets the world on the same prefs file.
		Host.Spawn<Splash>();
		Host.Step(1);
		Restart();
		// Master and Points are set before the managers spawn, and the language table is loaded
		// again, since Restart, unlike the Scene constructor, does not call updateIdioma.
		PlayerPrefs.SetInt("Master", master);
		PlayerPrefs.SetInt("Points", points);
		Idioma.instance.updateIdioma();
		Host.Spawn<MyPlayers>("jsonPlayers");
		Host.Spawn<jLevelSystem>("LevelSystem");
		Host.Spawn<Metricas>("Metricas");
		Host.Spawn<Tutorial>("Tutorial");
	}

	/// <summary>A tk2d button that sends its tap to the target.</summary>
	internal static void Press(Component target, string method)
	{
		// The button is named after the method; its up message runs the method on the target
		// during Press, and tests check the effects right away with no frame between.
		tk2dUIItem button = Host.Spawn<tk2dUIItem>(null, method);
		button.sendMessageTarget = target.gameObject;
		button.SendMessageOnUpMethodName = method;
		button.Press();
	}

	/// <summary>The character store pop-up as its prefab holds it (the character's data and the Facebook wrapper on it).</summary>
	static CharacterSelect CharacterStore()
	{
		// Spawned under the name CharactersStore; its button text is moved under a btnComprar
		// object, and a 0.1 second step lets it fill its texts.
		CharacterSelect store = Host.Spawn<CharacterSelect>(null, "CharactersStore");
		store.prop = store.gameObject.AddComponent<PropiedadesJugador>();
		store.gameObject.AddComponent<NuestroFacebook>();
		store.txtBoton.transform.parent = new GameObject("btnComprar").transform;
		Host.Step(0.1f);
		return store;
	}

	[Fact]
	public void Job04_CharacterStore_BrowseBuySelectUpgradeToTheCapAndTheInviteGift()
	{
		Home(5, 5000);
		CharacterSelect store = CharacterStore();
		MyPlayers players = store.players;
		// The first character shown is owned and offers select.
		Assert.Equal(("owned", "select"), (store.txtPlayerPrecio.text, store.txtBoton.text));
		store.Adelante();
		Assert.Equal(("Mr. Bin", "$450", "buy", "08/60"), (store.txtNombre.text, store.txtPlayerPrecio.text, store.txtBoton.text, store.txtSkills.text));
		// Buying the second character saves it with Speed 2 in jsonPlayers, counts two owned
		// characters, and moves its speed upgrade to 02/10 at $600.
		Press(store, "comprar");
		Assert.True(players.getOwnedId(1));
		Assert.Contains("{\"Id\":\"1\",\"Speed\":\"2\"", PlayerPrefs.GetString("jsonPlayers"));
		Assert.Equal(2, PlayerPrefs.GetInt("PlayersCompradas"));
		Assert.Equal((6, 5000 - 450 + 62), (PlayerPrefs.GetInt("Master"), PlayerPrefs.GetInt("Points"))); // the purchase levels Master up, which pays 62
		Assert.Equal(("owned", "$600", "02/10"), (store.txtPlayerPrecio.text, store.txtSpeedPrecio.text, store.txtSpeedProgreso.text));

		// Nine presses from 02/10: eight reach the 10/10 cap, which hides the button and empties
		// the price, and the ninth must leave speed at 10.
		PlayerPrefs.SetInt("Master", 200);
		PlayerPrefs.SetInt("Points", 100000);
		for (int i = 0; i < 9; i++) Press(store, "buySpeed");
		Assert.Equal(("10/10", "", false), (store.txtSpeedProgreso.text, store.txtSpeedPrecio.text, store.btnSpeed.gameObject.activeSelf));
		Assert.Contains("{\"Id\":\"1\",\"Speed\":\"10\"", PlayerPrefs.GetString("jsonPlayers"));
		int points = PlayerPrefs.GetInt("Points");
		// The kick step costs 400 coins and shows 02/10.
		Press(store, "buyKick");
		Assert.Equal(("02/10", points - 400), (store.txtKickProgreso.text, PlayerPrefs.GetInt("Points")));

		// Pressing buy on an owned character selects it (idPlayer and Indice 1) and closes the
		// store; store == null uses Unity's equality, which is true for a destroyed object.
		Press(store, "comprar");
		Host.Step(0.02f);
		Assert.Equal((1, 1), (PlayerPrefs.GetInt("idPlayer"), PlayerPrefs.GetInt("Indice")));
		Assert.True(store == null);

		// the character for inviting friends: its button invites (refused signed out); a sent invitation gives it
		store = CharacterStore();
		Assert.Equal("Mr. Bin", store.txtNombre.text);
		// Two steps on is character 113, whose button invites friends; signed out, the press only
		// asks Facebook to log in and grants nothing.
		store.Adelante();
		store.Adelante();
		Assert.Equal((113, "invite friends"), (store.prop.id, store.txtBoton.text));
		Press(store, "comprar");
		Assert.StartsWith("Login", FB.calls.Last());
		Assert.False(players.getOwnedId(113));
		// The gift comes from the invitation answer even after Atras has moved off the character:
		// 113 becomes owned, 7 does not, and the owned count grows by one.
		store.Atras();
		int owned = PlayerPrefs.GetInt("PlayersCompradas");
		store.SendMessage("Respuesta", new FBResult("{\"request\":\"1\",\"to\":[\"2\"]}", null)); // the SDK's answer to a sent invitation
		Assert.True(players.getOwnedId(113));
		Assert.False(players.getOwnedId(7));
		Assert.Equal(owned + 1, PlayerPrefs.GetInt("PlayersCompradas"));
		Assert.Empty(Host.errors);
	}

	/// <summary>An item store pop-up as its prefab holds it: the store script with the store lists (AllStores), each item's picture in its frame.</summary>
	internal static T ItemStore<T>(string name) where T : Component
	{
		T store = Host.Spawn<T>(null, name);
		store.gameObject.AddComponent<AllStores>();
		foreach (string item in new[] { "s1", "s2", "s3" })
			((SpriteRenderer)typeof(T).GetField(item).GetValue(store)).transform.parent = new GameObject("frame").transform;
		// The 0.1 second step lets the store fill its first page before the test reads it.
		Host.Step(0.1f);
		return store;
	}

	[Fact]
	public void Job05_BootsStore_PagesByLevelLockBuyAndSelect()
	{
		Home(30, 15000);
		BootsStore store = ItemStore<BootsStore>("BootsStore");
		// With Master 30 the first page shows the first two items unlocked and the third locked
		// until level 105.
		Assert.Equal(("classic", "owned", "sneakers", "10000", "cowboy boots"), (store.txtP1.text, store.txtPrecio1.text, store.txtP2.text, store.txtPrecio2.text, store.txtP3.text));
		Assert.Equal((false, false, true, "105"), (store.candado1.activeSelf, store.candado2.activeSelf, store.candado3.activeSelf, store.candado3.GetComponent<Candado>().txtLvlUnlock.text));
		Assert.Equal(("select", "UniformesTachones_0"), (store.txtBtnBuy.text, store.s1.sprite.name));
		// Right pages forward to the next three boots, each with its own lock level; left goes
		// back.
		store.uDerecha();
		Assert.Equal(("clogs", "old boots", "space boots", "200"), (store.txtP1.text, store.txtP2.text, store.txtP3.text, store.candado1.GetComponent<Candado>().txtLvlUnlock.text));
		store.uIzquierda();
		// Choosing the second item puts its price on the buy button and shows its mask.
		store.BtnPoder2();
		Assert.Equal(("10000", true), (store.txtBtnBuy.text, store.mascara1.activeSelf));
		// Buying writes the owned list 0,1, counts two bought, selects the item, and raises Master
		// from 30 to 31.
		Press(store, "comprar");
		Assert.Equal(("0,1", 2, 1, 1), (PlayerPrefs.GetString("BootsAvance"), PlayerPrefs.GetInt("BootsCompradas"), PlayerPrefs.GetInt("BootsSelected"), PlayerPrefs.GetInt("BootsSelect")));
		Assert.Equal((31, 15000 - 10000 + 112), (PlayerPrefs.GetInt("Master"), PlayerPrefs.GetInt("Points"))); // a level-up pays 112
		Assert.Equal(("owned", "select"), (store.txtPrecio2.text, store.txtBtnBuy.text));
		// Buying an owned item only selects it, free, and closes the store.
		store.BtnPoder1();
		Press(store, "comprar");
		Host.Step(0.02f);
		Assert.Equal(0, PlayerPrefs.GetInt("BootsSelected"));
		Assert.True(store == null);
		// After a restart with no coins both bought boots still read owned, so ownership lives in
		// PlayerPrefs.
		Restart();
		Home(30, 0);
		store = ItemStore<BootsStore>("BootsStore");
		Assert.Equal(("owned", "owned", "select"), (store.txtPrecio1.text, store.txtPrecio2.text, store.txtBtnBuy.text));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void Job06_BallStore_BuyAndSelectChangesTheBallOfTheMatchAtOnce()
	{
		Home(10, 5000);
		// The Game scene is started first, so the ball store changes the ball on the field;
		// SonidoBalon is the sound object the ball looks up.
		Application.StartScene("Game");
		Host.Spawn<AudioSource>(null, "SonidoBalon");
		BalonCollisiones ball = Host.Spawn<BalonCollisiones>("Balon");
		BallsStore store = ItemStore<BallsStore>("BallsStore");
		Assert.Equal(("0", "star", "beach", "3000", "berlin"), (ball.GetComponent<SpriteRenderer>().sprite.name, store.txtP1.text, store.txtP2.text, store.txtPrecio2.text, store.txtP3.text));
		// The second ball is id 8: buying adds it to BallsAvance and selects it, then the second
		// press applies it, swapping the ball's sprite to 8 and its mass to 1.1 before the store
		// closes.
		store.BtnPoder2();
		Press(store, "comprar");
		Assert.Equal(("0,8", 2, 8, 1), (PlayerPrefs.GetString("BallsAvance"), PlayerPrefs.GetInt("BallsCompradas"), PlayerPrefs.GetInt("BallsSelected"), PlayerPrefs.GetInt("BallsSelect")));
		Assert.Equal((11, 5000 - 3000 + 72), (PlayerPrefs.GetInt("Master"), PlayerPrefs.GetInt("Points"))); // a level-up pays 72
		Press(store, "comprar");
		Assert.Equal(("8", 1.1f), (ball.GetComponent<SpriteRenderer>().sprite.name, ball.GetComponent<Rigidbody2D>().mass));
		Host.Step(0.02f);
		Assert.True(store == null);
		Assert.Empty(Host.errors);
	}

	/// <summary>The store hub pop-up (tag Store) over Home, as BtnStore opens it.</summary>
	static Stores Hub()
	{
		// The hub is spawned with tag Store and name Locker, after the Compras manager.
		Host.Spawn<GestorDeCompras>("Compras");
		Stores hub = Host.Spawn<Stores>("Store", "Locker");
		Host.Step(0.1f);
		return hub;
	}

	[Fact]
	public void Job07_CostumeStore_BuyThenSelectDressesTheHubsCharacter()
	{
		Home(30, 12000);
		Stores hub = Hub();
		// The hub's costume button opens the CustomStore pop-up; the test then builds its own
		// CustomStore to drive.
		Press(hub, "costumesStore");
		Assert.NotNull(GameObject.Find("CustomStore(Clone)"));
		CustomeStore store = ItemStore<CustomeStore>("CustomStore");
		Assert.Equal(("classic", "owned", "spiderman", "10000", "boca"), (store.txtP1.text, store.txtPrecio1.text, store.txtP2.text, store.txtPrecio2.text, store.txtP3.text));
		Assert.Equal((true, "35"), (store.candado3.activeSelf, store.candado3.GetComponent<Candado>().txtLvlUnlock.text));
		// Buying the second costume writes its keys and raises Master from 30 to 31, paying 112;
		// the hub's character sprite reads 0_2 after the purchase and 1 once the second press
		// selects it.
		store.BtnPoder2();
		Press(store, "comprar");
		Assert.Equal(("0,1", 2, 1, 1), (PlayerPrefs.GetString("CostumesAvance"), PlayerPrefs.GetInt("CostumesCompradas"), PlayerPrefs.GetInt("CostumeSelected"), PlayerPrefs.GetInt("CostumeSelect")));
		Assert.Equal((31, 12000 - 10000 + 112), (PlayerPrefs.GetInt("Master"), PlayerPrefs.GetInt("Points")));
		Assert.Equal(("owned", "select", "0_2"), (store.txtPrecio2.text, store.txtBtnBuy.text, hub.player.GetChild(2).GetComponent<SpriteRenderer>().sprite.name));
		Press(store, "comprar");
		Host.Step(0.02f);
		Assert.Equal("1", hub.player.GetChild(2).GetComponent<SpriteRenderer>().sprite.name);
		Assert.True(store == null);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void Job09_StoreHubAndLocker_CountsEquippedItemsAndEachButtonOpensItsStore()
	{
		Home(1, 800);
		Host.Spawn<GestorDeCompras>("Compras");
		// Owned lists and selections are set before the button opens the locker.
		PlayerPrefs.SetString("BootsAvance", "0,1");
		PlayerPrefs.SetString("BallsAvance", "0,8,16");
		PlayerPrefs.SetInt("BallsSelected", 8);
		PlayerPrefs.SetInt("BootsSelected", 1);
		PlayerPrefs.SetInt("CostumeSelected", 3);
		PlayerPrefs.SetInt("PowerSelected", 7);
		BtnStore button = Host.Spawn<BtnStore>();
		Host.Step(0.1f);
		button.GetComponent<tk2dUIItem>().Press();
		GameObject popUp = GameObject.Find("Locker");
		Stores hub = popUp.GetComponent<Stores>();
		Locker locker = popUp.GetComponent<Locker>();
		Host.Step(0.1f);
		// Each count is owned items over store size: 0,1 gives 02/08 boots and 0,8,16 gives 03/17
		// balls, while costumes, powers and characters hold only their default.
		Assert.Equal(("02/08", "03/17", "01/16", "01/14", "01/117"), (locker.txtBoots.text, locker.txtBalls.text, locker.txtCostumes.text, locker.txtPowers.text, locker.txtPlayers.text));
		// Sprites follow the selected ids: ball 8, boots 1, costume 3, power 7.
		Assert.Equal(("08", "1", "03", "Poderes_7"), (locker.sBall.sprite.name, locker.sBoots1.sprite.name, locker.sCustome.sprite.name, locker.sPower.sprite.name));
		Assert.Equal(("balls", "power shots"), (locker.tiBa.text, locker.tiSho.text));
		Assert.Equal("0_0", hub.player.GetChild(0).GetComponent<SpriteRenderer>().sprite.name);
		// Each hub method is called once and must leave its pop-up open; the coins store's object
		// keeps the name CoinsStore.
		hub.playersStore(button.GetComponent<tk2dUIItem>());
		hub.bootsStore();
		hub.ballsStore();
		hub.costumesStore();
		hub.powerStore();
		hub.coinsStore();
		hub.buyVida();
		foreach (string store in new[] { "CharactersStore(Clone)", "BootsStore(Clone)", "BallsStore(Clone)", "CustomStore(Clone)", "PowerStore(Clone)", "CoinsStore", "StoreCorazones(Clone)" })
			Assert.NotNull(GameObject.Find(store));

		// the older store screen (Tienda) opens each store's scene
		Tienda tienda = Host.Spawn<Tienda>();
		// It shows the selected ball, costume and boots, and its boots button loads
		// TiendaTachones.
		tienda.prop = tienda.gameObject.AddComponent<PropiedadesJugador>();
		Host.Step(0.02f);
		Assert.Equal(("Balones_8", "3", "1"), (tienda.balon.sprite.name, tienda.uniforme.sprite.name, tienda.tachones1.sprite.name));
		tienda.uTachon();
		Host.Step(0.02f);
		Assert.Equal("TiendaTachones", Application.loadedLevelName);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void Stores_WithNoTutorialObjectTheLockerAndCharacterStoreStillOpen()
	{
		Home(5, 800);
		Host.Spawn<GestorDeCompras>("Compras");
		// With no Tutorial-tagged object the locker still counts 01/117 characters, and the
		// character store opens with its speed button at z -10.
		Object.Destroy(GameObject.FindWithTag("Tutorial"));
		BtnStore button = Host.Spawn<BtnStore>();
		Host.Step(0.1f);
		button.GetComponent<tk2dUIItem>().Press();
		Locker locker = GameObject.Find("Locker").GetComponent<Locker>();
		Host.Step(0.1f);
		Assert.Equal("01/117", locker.txtPlayers.text);
		CharacterSelect store = CharacterStore();
		Assert.Equal(-10, store.btnSpeed.transform.localPosition.z);
		Assert.Empty(Host.errors);
	}

	/// <summary>A pop-up's back button, as the pop-up prefab holds it, tapped.</summary>
	static void Back(GameObject popUp)
	{
		// The back button is parented to the pop-up before its first step, then pressed, with one
		// more step for the pop-up to close.
		BtnBack back = Host.Spawn<BtnBack>(null, "back");
		back.transform.parent = popUp.transform;
		Host.Step(0.02f);
		back.GetComponent<tk2dUIItem>().Press();
		Host.Step(0.02f);
	}

	[Fact]
	public void Job13_SecretCode_TheTapSequenceUnlocksTheDeveloperCharactersInTheStore()
	{
		Home(5, 800);
		Host.Spawn<GestorDeCompras>("Compras");
		jGames games = Host.Spawn<jGames>();
		games.prop = games.gameObject.AddComponent<PropiedadesJugador>();
		MonoGrandes card = Host.Spawn<MonoGrandes>();
		new GameObject("JugadorG") { blank = 1 }.AddComponent<PropiedadesJugador>().transform.parent = card.transform;
		card.jgames = games;
		Host.Spawn<Shake>("MainCamera");
		ShowStats stats = Host.Spawn<ShowStats>();
		BtnStore store = Host.Spawn<BtnStore>();
		Host.Step(0.1f);
		// Two random-rival taps, then opening and closing the locker, leave CodigoSecreto at 4;
		// the coin shop tap breaks the sequence and resets it to 0.
		card.dRandomCumputer();
		card.dRandomCumputer();
		store.GetComponent<tk2dUIItem>().Press();
		Back(GameObject.Find("Locker"));
		Assert.Equal(4, PlayerPrefs.GetInt("CodigoSecreto"));
		card.uCoinShop();
		Assert.Equal(0, PlayerPrefs.GetInt("CodigoSecreto"));

		// The full sequence is two random taps, the locker, the stats screen, the character store,
		// then two more random taps; Desarrolladores turns 1 only on the last, with the unlocked
		// dialog.
		card.dRandomCumputer();
		card.dRandomCumputer();
		store.GetComponent<tk2dUIItem>().Press();
		Back(GameObject.Find("Locker"));
		Press(stats, "uEstadistico");
		Back(GameObject.Find("Stats"));
		card.storePlayer();
		Back(GameObject.Find("CharactersStore"));
		card.dRandomCumputer();
		Assert.Equal(0, PlayerPrefs.GetInt("Desarrolladores"));
		card.dRandomCumputer();
		Assert.Equal((1, "New characters unlocked!"), (PlayerPrefs.GetInt("Desarrolladores"), DialogManager.Instance.open.title));

		// With the developer characters unlocked, Indice 2 and the one after it, id 88, are both
		// shown.
		PlayerPrefs.SetInt("Indice", 2);
		CharacterSelect characters = CharacterStore();
		Assert.Equal("Chuy", characters.txtNombre.text);
		characters.Adelante();
		Assert.Equal(("Beto", 88), (characters.txtNombre.text, characters.prop.id));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void Stores_LockedAboveMasterNoBuyTooFewCoinsOffersTheCoinsStoreOwnedOnesSelectFree()
	{
		Home(5, 2000);
		BallsStore balls = ItemStore<BallsStore>("BallsStore");
		// The third ball needs level 07 while Master is 5, so its buy button is blank and locked,
		// and a press buys nothing and opens no dialog.
		balls.BtnPoder3();
		Assert.Equal(("", true, "07"), (balls.txtBtnBuy.text, balls.candadoBuy.activeSelf, balls.candadoBuy.GetComponent<Candado>().txtLvlUnlock.text));
		Press(balls, "comprar");
		Assert.Equal(("0", 2000), (PlayerPrefs.GetString("BallsAvance"), PlayerPrefs.GetInt("Points")));
		Assert.Null(DialogManager.Instance.open);
		// The second ball costs more than the 2000 coins held: the press asks to get more, no
		// opens nothing, yes opens CoinsStore logged as Balls Store, and nothing is bought either
		// way.
		balls.BtnPoder2();
		Press(balls, "comprar");
		Assert.Equal("You don't have enough coins. Do you want to get more?", DialogManager.Instance.open.message);
		DialogManager.Instance.Answer(false);
		Assert.Null(GameObject.Find("CoinsStore(Clone)"));
		Press(balls, "comprar");
		DialogManager.Instance.Answer(true);
		Assert.Equal("Balls Store", GameObject.Find("CoinsStore(Clone)").GetComponent<LogScreen>().screenName);
		Assert.Equal(("0", 2000), (PlayerPrefs.GetString("BallsAvance"), PlayerPrefs.GetInt("Points")));
		// Selecting the owned first ball costs nothing.
		balls.BtnPoder1();
		Press(balls, "comprar");
		Assert.Equal((0, 2000), (PlayerPrefs.GetInt("BallsSelected"), PlayerPrefs.GetInt("Points")));

		// characters: one above Master can't be bought; a skill step above Master can't be bought
		PlayerPrefs.SetInt("Indice", 18);
		CharacterSelect characters = CharacterStore();
		// The button is blank, and a press plays the error sound and charges nothing.
		characters.Adelante();
		Assert.Equal(("Bethoo", ""), (characters.txtNombre.text, characters.txtBoton.text));
		Press(characters, "comprar");
		Assert.False(characters.players.getOwnedId(5));
		Assert.Equal(("error", 2000), (SoundManager.played.Last(), PlayerPrefs.GetInt("Points")));
		// Back on the first character, one speed step reaches 04/10 and the next is refused at no
		// cost, with its lock showing level 20.
		PlayerPrefs.SetInt("Indice", 0);
		characters = CharacterStore();
		Press(characters, "buySpeed");
		int points = PlayerPrefs.GetInt("Points");
		Assert.Equal("04/10", characters.txtSpeedProgreso.text);
		Press(characters, "buySpeed");
		Assert.Equal(("04/10", points), (characters.txtSpeedProgreso.text, PlayerPrefs.GetInt("Points")));
		Assert.Equal("20", characters.transform.FindChild("candado").GetComponent<Candado>().txtLvlUnlock.text);
		Assert.Empty(Host.errors);
	}
}
