// Jobs 21 and 22: the opponent's own stage gimmick and the unique opponents' stages, played in a match.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class GimmickTests : Scene
{
	MarcadorTiempo marcador;
	CrearPersonajes personajes;
	GameObject balon, port1, port2;
	GameObject p1 { get { return personajes.jugador1; } }
	GameObject p2 { get { return personajes.jugador2; } }

	/// <summary>The Game scene against opponent idComputer, as the scene file holds it; its first frames played.</summary>
	void Match(int idComputer)
	{
		PlayerPrefs.SetInt("FirstTime", 1); PlayerPrefs.SetInt("TutorialFase", 8);
		PlayerPrefs.SetInt("idPlayer", 1); PlayerPrefs.SetInt("idComputer", idComputer);
		Host.Spawn<MyPlayers>("jsonPlayers"); Host.Spawn<jLevelSystem>("LevelSystem"); Host.Spawn<Tickets>("Tickets");
		Host.Spawn<Tutorial>("Tutorial"); Host.Spawn<Metricas>("Metricas"); Host.Spawn<ResultadosHome>("TempCoins");
		Host.Spawn<GestorAnimaciones>("GestorAnimaciones"); Host.Spawn<CharPowerAnim>("CharPowerAnim");
		foreach (string t in new[] { "sGolpe", "b1Heal", "bInd1", "b2Heal", "bInd2", "marcador", "btnPunch", "limiteArriba" })
			new GameObject(t) { tag = t, blank = 1 };
		for (int i = 1; i <= 2; i++) GameObject.FindGameObjectWithTag("b" + i + "Heal").GetComponent<_2dxFX_EnergyBar>().BarProgress = 1;
		new GameObject("SonidoBalon") { blank = 1 };
		new GameObject("cancha") { blank = 1 };
		port1 = new GameObject("PorteriaIzq") { tag = "port1", blank = 1 };
		port2 = new GameObject("PorteriaDer") { tag = "port2", blank = 1 };
		BalonCollisiones ball = Host.Spawn<BalonCollisiones>("Balon");
		balon = ball.gameObject;
		ball.transform.GetChild(0).gameObject.AddComponent<AnimBalon>();
		marcador = Host.Spawn<MarcadorTiempo>("IniciarJuego");
		personajes = marcador.gameObject.AddComponent<CrearPersonajes>();
		Unicos unicos = marcador.gameObject.AddComponent<Unicos>();
		Dynamic dynamic = Host.Spawn<Dynamic>(null, "DynamicGames");
		ControlPlayer control = Host.Spawn<ControlPlayer>("Control");
		marcador.unico = personajes.unicos = unicos;
		marcador.dynamic = personajes.dynamic = dynamic;
		marcador.shake = ball.shake = Host.Spawn<Shake>("MainCamera");
		marcador.toLevelUp = Host.Spawn<ToLevelUp>();
		personajes.marcadorTiempo = ball.marcadorTiempo = unicos.marcador = marcador;
		ball.personajes = unicos.personajes = control.personajes = personajes;
		personajes.player = control;
		unicos.portIzq = dynamic.Porteria1 = port1;
		unicos.portDer = dynamic.Porteria2 = port2;
		Host.Frame();
		for (int i = 1; i <= 11; i++) GameObject.FindWithTag("Tutorial").GetComponent<Tutorial>().setPaso(i);
		foreach (Jugador j in new[] { personajes.p1, personajes.p2 }) j.loadAvatar = j.gameObject.AddComponent<LoadAvatar>();
		Host.Frame();
	}

	/// <summary>Plays frames until the condition holds (at most the given seconds); tells whether it holds.</summary>
	static bool Until(Func<bool> done, float seconds = 25) { for (int i = 0; i < seconds / Host.FrameTime && !done(); i++) Host.Frame(); return done(); }
	/// <summary>The newest instance a prefab left in the scene.</summary>
	static GameObject Spawned(string path) { return Host.Objects().LastOrDefault(g => g.name == path.Substring(path.LastIndexOf('/') + 1) + "(Clone)"); }
	/// <summary>Waits for the gimmick to place the prefab, and gives the script the prefab holds, started.</summary>
	static T Next<T>(string path) where T : Component
	{
		Assert.True(Until(() => Spawned(path)));
		T t = Spawned(path).GetComponent<T>();
		Host.Frame();
		return t;
	}
	/// <summary>The health bar of player 1 or 2, as the player sees it.</summary>
	static float Health(int player) { return GameObject.FindGameObjectWithTag("b" + player + "Heal").GetComponent<_2dxFX_EnergyBar>().BarProgress; }
	/// <summary>A part of a player's body (foot, hand, knock-out area) with the tag the physics sees it by.</summary>
	static GameObject Part(GameObject player, string tag) { GameObject g = player.transform.Find(tag).gameObject; g.tag = tag; return g; }

	[Fact]
	public void Job21_OpponentGimmicks_HurtKnockOutThrowScorePayBlockBlowAndArm()
	{
		// Greench (85): his bazooka's snowball hurts the player; the gift he drops pays 10 coins.
		Match(85);
		Host.Trigger(Next<bolaNieveEffect>("DinamicasDeJuego/Prefabs/Fase4/Greench/bolaNieve").gameObject, p1);
		Assert.True(Health(1) < 1);
		Host.Trigger(Next<Regalo>("DinamicasDeJuego/Prefabs/Fase4/Greench/reg").gameObject, p1);
		Assert.Equal(10, PlayerPrefs.GetInt("Points"));

		// Guaje (15): the bull knocks the player out and throws him.
		Restart(); Match(15);
		Host.Trigger(Spawned("DinamicasDeJuego/Prefabs/Fase3/Guaje/Toro").GetComponent<ToroEffect>().gameObject, Part(p1, "areaKo"));
		Host.Step(0.1f);
		Assert.True(personajes.p1.noqueado);
		Assert.True(p1.GetComponent<Rigidbody2D>().force.y > 0);

		// Figuera (103): the hand from below throws the player up.
		Restart(); Match(103);
		Host.Trigger(Spawned("DinamicasDeJuego/Prefabs/Fase3/Figuera/Mano").GetComponent<FigueraEffect>().gameObject, p1);
		Assert.Equal(6, p1.transform.position.y);

		// Yo Ming (100): hoops stand for both goals; through the back of his hoop the ball counts three.
		Restart(); Match(100);
		Assert.False(port1.activeSelf); Assert.False(port2.activeSelf);
		GameObject trasera = GameObject.Find("PorteriaYoMing2").transform.Find("porteria-trasera").gameObject;
		trasera.AddComponent<PorteriaYoMing>();
		Host.Frame();
		Host.Trigger(trasera, balon);
		Assert.Equal("03", marcador.txtMarcador1.text);

		// Muro Kan (26): the Berlin wall stands before his goal and breaks after three hard shots.
		Restart(); Match(26);
		GameObject muro = GameObject.Find("MuroBerlin");
		muro.GetComponent<Pared>();
		Host.Frame();
		balon.GetComponent<Rigidbody2D>().velocity = new Vector2(10, 0);
		Host.Collide(muro, balon); Host.Collide(muro, balon);
		Host.Step(0.5f);
		Assert.True(muro);
		Host.Collide(muro, balon);
		Host.Step(0.5f);
		Assert.False(muro);

		// Bird (109): the blizzard blows toward the player's goal, then calms down.
		Restart(); Match(109);
		Assert.True(Until(() => Physics2D.gravity.x < 0));
		Assert.True(Until(() => Physics2D.gravity.x == 0));

		// Steven (81): a weapon falls; the player who catches it hurts the other with it.
		Restart(); Match(81);
		Assert.True(Until(() => Host.Objects().Any(g => g.name.StartsWith("arma"))));
		GameObject arma = Host.Objects().First(g => g.name.StartsWith("arma"));
		Host.Collide(arma.GetComponent<MineCraftArms>().gameObject, p1);
		Assert.True(personajes.p1.arma);
		Host.Trigger(arma, p2);
		Assert.True(Health(2) < 1);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void Job22_UniqueOpponents_BarrelCoffinHoopPipeBlocksAndChangeOfEnds()
	{
		// Chavo (10): his barrel stands for his goal; at the change of ends it goes to the other side.
		Match(10);
		GameObject barril = Spawned("Unicos/Chavo/barril");
		Assert.False(port2.activeSelf);
		float x = barril.transform.position.x;
		marcador.SendMessage("CambioCancha");
		Assert.Equal(-x, barril.transform.position.x);
		Assert.Equal("port1", barril.tag);
		Assert.False(port1.activeSelf); Assert.True(port2.activeSelf);

		// Dracula (68): he waits in his coffin and drains the player's life each second.
		Restart(); Match(68);
		Assert.NotNull(Spawned("Unicos/Dracula/ataud"));
		Assert.False(p2.activeSelf);
		Assert.True(Until(() => Health(1) < 1));
		float antes = Health(1);
		Host.Step(1);
		Assert.True(Health(1) < antes);
		// Out of the coffin, bats fly and Dracula comes out to play.
		personajes.unicos.DraculaSinAtaud();
		Assert.True(p2.activeSelf);
		Assert.NotNull(Spawned("Unicos/Dracula/Murcielagos"));

		// Jordan (48): his hoop stands for his goal and changes sides with the ends.
		Restart(); Match(48);
		GameObject aro = Spawned("Unicos/Jordan/Aro");
		Assert.False(port2.activeSelf);
		x = aro.transform.position.x;
		marcador.SendMessage("CambioCancha");
		Assert.Equal(-x, aro.transform.position.x);
		Assert.Equal("port1", aro.tag);

		// Mario (65): the pipe stands for his goal; mushrooms come out and make the player grow.
		Restart(); Match(65);
		Assert.NotNull(Spawned("Unicos/Mario/Tubo"));
		Assert.False(port2.activeSelf);
		Assert.True(Until(() => Spawned("Unicos/Mario/hongo")));
		GameObject hongo = Spawned("Unicos/Mario/hongo");
		hongo.tag = "Hongo";
		float escala = p1.transform.localScale.y;
		Host.Collide(hongo, p1);
		Host.Step(1);
		Assert.True(p1.transform.localScale.y > escala);
		Assert.False(hongo);

		// Luigi (62): a yellow block gives a mushroom; once the match runs, bullets fly in from the sides.
		Restart(); Match(62);
		Assert.NotNull(Spawned("Unicos/Luigui/bloques"));
		Host.Collide(new GameObject("bloque") { tag = "bloqueAmarillo", blank = 2 }, p1);
		Assert.NotNull(Spawned("Unicos/Luigui/hongo2"));
		marcador.StartGame();
		Assert.True(Until(() => Spawned("Unicos/Luigui/bala")));
		Assert.Equal(8, Mathf.Abs(Spawned("Unicos/Luigui/bala").transform.position.x));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void DraculaDrain_StopsForGoodWhenCancelled()
	{
		Match(68);
		Assert.True(Until(() => Health(1) < 1));
		personajes.unicos.CancelDraculaBlood();
		marcador.StartDeadMatch();
		float antes = Health(1);
		Host.Step(3);
		Assert.Equal(antes, Health(1));
	}

	[Fact]
	public void EinsFace_ShrinksThePlayerOnceUntilItWearsOff()
	{
		Match(11);
		GameObject cara = Next<EinsEffect>("DinamicasDeJuego/Prefabs/Eins").gameObject;
		float escala = p1.transform.localScale.y;
		GameObject pie = Part(p1, "Pie");
		Host.Trigger(cara, pie);
		Assert.Equal(escala / 2, p1.transform.localScale.y);
		Host.Trigger(cara, pie);
		Host.Trigger(cara, Part(p1, "Hand"));
		Assert.Equal(escala / 2, p1.transform.localScale.y);
		Host.Step(4.1f);
		Assert.Equal(escala, p1.transform.localScale.y);
	}

	[Fact]
	public void Chucky_ThrowsOneKnifeATickHoweverLongHeStayedInHisBox()
	{
		Match(67);
		Host.Step(20);
		Assert.False(p2.activeSelf);
		GameObject caja = Spawned("DinamicasDeJuego/Prefabs/Fase6/Chucky/ChuckyCaja");
		balon.GetComponent<Rigidbody2D>().velocity = new Vector2(10, 0);
		for (int i = 0; i < 3; i++) Host.Collide(caja, balon);
		Assert.True(p2.activeSelf);
		int maximo = 0;
		for (int f = 0; f < 400; f++)
		{
			Host.Frame();
			maximo = Math.Max(maximo, Host.Objects().Count(g => g.name == "Cuchillo(Clone)"));
		}
		Assert.Equal(1, maximo);
	}

	[Fact]
	public void Snowball_StaysOnTheFloorAndBreaksOnAnythingElse()
	{
		Match(85);
		GameObject bola = Next<bolaNieveEffect>("DinamicasDeJuego/Prefabs/Fase4/Greench/bolaNieve").gameObject;
		Host.Trigger(bola, new GameObject("piso") { tag = "plataforma", blank = 1 });
		Host.Frame();
		Assert.True(bola);
		Host.Trigger(bola, port1);
		Host.Step(0.2f);
		Assert.False(bola);
	}
}
