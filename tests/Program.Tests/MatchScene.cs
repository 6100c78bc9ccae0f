// The Game scene as its file holds it, shared by the match tests (MatchTests, BoostTests, GimmickTests, PowerTests), and the helpers they share.
using System;
using System.Linq;
using UnityEngine;

public abstract class MatchScene : Scene
{
	protected CrearPersonajes personajes;
	protected MarcadorTiempo marcador;
	protected ControlPlayer control;
	protected GameObject balon, port1, port2;
	protected Jugador p1 { get { return personajes.p1; } }
	protected Jugador p2 { get { return personajes.p2; } }

	/// <summary>The Game scene against opponent idComputer, for a returning player who has seen the tutorial; its first frames played.</summary>
	protected void Game(int idComputer = 2)
	{
		// the first run's defaults (Splash), then a new run
		Host.Spawn<Splash>();
		// One second lets Splash write the first run's defaults before Restart begins a new run.
		Host.Step(1);
		Restart();
		Idioma.instance.updateIdioma();
		// This writes {"Tutorial": [{"1":"1"}, ..., {"12":"1"}]}, which marks all twelve tutorial
		// steps as seen.
		PlayerPrefs.SetString("Tutorial", "{\"Tutorial\": [" + string.Join(",", Enumerable.Range(1, 12).Select(i => "{\"" + i + "\":\"1\"}")) + "]}");
		// the characters he owns: the first (0) and the one he plays (1)
		PlayerPrefs.SetString("jsonPlayers", "{\"data\": {\"Jugadores\":[{\"Id\":\"0\",\"Speed\":\"3\",\"Jump\":\"1\",\"Kick\":\"1\",\"Power\":\"1\",\"Punch\":\"1\",\"Health\":\"1\"},{\"Id\":\"1\",\"Speed\":\"2\",\"Jump\":\"2\",\"Kick\":\"3\",\"Power\":\"1\",\"Punch\":\"5\",\"Health\":\"1\"}]}}");
		PlayerPrefs.SetInt("idPlayer", 1);
		PlayerPrefs.SetInt("idComputer", idComputer);
		Application.StartScene("Game");
		// the managers kept from the menus
		Host.Spawn<MyPlayers>("jsonPlayers");
		Host.Spawn<jLevelSystem>("LevelSystem");
		Host.Spawn<Tickets>("Tickets");
		Host.Spawn<Tutorial>("Tutorial");
		Host.Spawn<Metricas>("Metricas");
		Host.Spawn<GestorDeCompras>("Compras");
		Host.Spawn<ResultadosHome>("ResultHome");
		Host.Spawn<jConquista>("jConquista");
		// the results pop-up's prefab holds its games counter
		GameObject resultados = (GameObject)Resources.Load("Prefabs/Resultados");
		resultados.AddComponent<Resultados>().jgames = resultados.AddComponent<jGames>();
		// the scene's own: the coins counter, the animations, the camera, the sounds, the bars, the pitch and its top edge
		Host.Spawn<ResultadosHome>("TempCoins");
		Host.Spawn<GestorAnimaciones>("GestorAnimaciones");
		Host.Spawn<CharPowerAnim>("CharPowerAnim");
		Shake shake = Host.Spawn<Shake>("MainCamera");
		Host.Spawn<AudioSource>("sGolpe");
		Host.Spawn<AudioSource>(null, "SonidoBalon");
		foreach (string t in new[] { "b1Heal", "b2Heal", "bInd1", "bInd2", "btnPunch", "marcador" }) Host.Spawn<SpriteRenderer>(t);
		// Both health bars start full, and Health() reads them as 1.
		foreach (string t in new[] { "b1Heal", "b2Heal" }) GameObject.FindWithTag(t).GetComponent<_2dxFX_EnergyBar>().BarProgress = 1;
		Host.Spawn<SpriteRenderer>(null, "cancha");
		Host.Spawn<BoxCollider2D>("limiteArriba");
		// the goals, left at the origin (the computer opponent's moves in MatchTests are worked out there; PowerTests sets them at the ends)
		port1 = Host.Spawn<BoxCollider2D>("port1", "PorteriaIzq").gameObject;
		port2 = Host.Spawn<BoxCollider2D>("port2", "PorteriaDer").gameObject;
		// the ball as the scene holds it: its body, colliders and sprite, and its child that shows the power shots
		balon = new GameObject("Balon", typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(PolygonCollider2D), typeof(SpriteRenderer)) { tag = "Balon" };
		new GameObject("balonPoder_1", typeof(SpriteRenderer), typeof(Animator), typeof(AnimBalon)).transform.SetParent(balon.transform);
		BalonCollisiones ball = balon.AddComponent<BalonCollisiones>();
		// the match object (CrearPersonajes, MarcadorTiempo, Unicos), the stage gimmicks, the controls
		personajes = Host.Spawn<CrearPersonajes>("IniciarJuego");
		marcador = personajes.gameObject.AddComponent<MarcadorTiempo>();
		Unicos unicos = personajes.gameObject.AddComponent<Unicos>();
		Dynamic dynamic = Host.Spawn<Dynamic>(null, "DynamicGames");
		control = Host.Spawn<ControlPlayer>("Control");
		// Each script is handed the others it refers to, as the scene file links them.
		personajes.marcadorTiempo = control.marcadorTiempo = ball.marcadorTiempo = unicos.marcador = marcador;
		personajes.player = control;
		control.personajes = ball.personajes = unicos.personajes = personajes;
		personajes.unicos = marcador.unico = unicos;
		personajes.dynamic = marcador.dynamic = dynamic;
		ball.shake = marcador.shake = shake;
		marcador.ball = ball;
		marcador.toLevelUp = Host.Spawn<ToLevelUp>();
		unicos.portIzq = dynamic.Porteria1 = port1;
		unicos.portDer = dynamic.Porteria2 = port2;
		// the power-shot effect, hidden until a power shot; the marks that uncover the power bars
		personajes.objPower.SetActive(false);
		Host.Spawn<MarcadorPower_1>();
		Host.Spawn<MarcadorPower_2>();
		// This frame creates the players. p1 and p2 are read only after it.
		Host.Frame();
		foreach (Jugador p in new[] { p1, p2 })
		{
			// the skeleton prefab holds the avatar drawer, the hand (Punch), the foot (Feet, tagged Pie) and its aura:
			// the child "Aura", hidden until a power is armed, animated by its own Animator
			p.loadAvatar = p.GetComponent<LoadAvatar>();
			p.transform.FindChild("bd1").GetComponent<Punch>();
			p.transform.FindChild("ColliderPie").GetComponent<Feet>().tag = "Pie";
			p.aura = p.transform.FindChild("Aura").gameObject;
			p.aura.SetActive(false);
			p.aura.GetComponent<Aura>().anim = p.aura.GetComponent<Animator>();
		}
		Host.Frame();
	}

	/// <summary>The intro's animation events: kick-off, then the players may play after 1.5 s and the clock runs.</summary>
	protected void KickOff()
	{
		personajes.KickOff();
		marcador.actKickOff();
		Host.Step(1.6f);
		marcador.StartGame();
	}

	/// <summary>Plays frames until the condition holds (at most the given seconds); tells whether it holds.</summary>
	protected static bool Until(Func<bool> done, float seconds = 25) { for (int i = 0; i < seconds / Host.FrameTime && !done(); i++) Host.Frame(); return done(); }
	/// <summary>The newest object of that name left in the scene; given a prefab's path, its newest instance.</summary>
	protected static GameObject Spawned(string name)
	{
		// For example, "Prefabs/Resultados" becomes "Resultados(Clone)".
		if (name.Contains("/")) name = name.Substring(name.LastIndexOf('/') + 1) + "(Clone)";
		// Null when no object has that name.
		return Host.Objects().LastOrDefault(g => g.name == name);
	}
	/// <summary>The script the newest object of that name holds (a prefab's path: its newest instance), started.</summary>
	protected static T Started<T>(string name) where T : Component { T t = Spawned(name).GetComponent<T>(); Host.Frame(); return t; }
	/// <summary>The health bar of player 1 or 2, as the player sees it.</summary>
	protected static float Health(int player) { return GameObject.FindGameObjectWithTag("b" + player + "Heal").GetComponent<_2dxFX_EnergyBar>().BarProgress; }
	/// <summary>A part of a player's body (foot, hand, knock-out area) with the tag the physics sees it by.</summary>
	protected static GameObject Part(GameObject player, string tag) { GameObject g = player.transform.Find(tag).gameObject; g.tag = tag; return g; }
	protected static GameObject Part(Jugador j, string tag) { return Part(j.gameObject, tag); }
}
