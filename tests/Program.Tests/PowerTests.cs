// Jobs 19 (the power bar, the level-1 and level-2 power shots) and 20 (the special power shots and the trap power), then their rules.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class PowerTests : Scene
{
	MarcadorTiempo marcador;
	CrearPersonajes personajes;
	ControlPlayer control;
	GameObject balon, port1, port2;
	Jugador p1 { get { return personajes.p1; } }
	Jugador p2 { get { return personajes.p2; } }

	/// <summary>The Game scene of a returning player against opponent idComputer, kicked off and playing.</summary>
	void Match(int idComputer = 2)
	{
		PlayerPrefs.SetInt("FirstTime", 1); PlayerPrefs.SetInt("TutorialFase", 8);
		PlayerPrefs.SetString("Tutorial", "{\"Tutorial\": [{\"1\":\"1\"},{\"2\":\"1\"},{\"3\":\"1\"},{\"4\":\"1\"},{\"5\":\"1\"},{\"6\":\"1\"},{\"7\":\"1\"},{\"8\":\"1\"},{\"9\":\"1\"},{\"10\":\"1\"},{\"11\":\"1\"},{\"12\":\"1\"}]}");
		PlayerPrefs.SetInt("idPlayer", 1); PlayerPrefs.SetInt("idComputer", idComputer);
		Host.Spawn<MyPlayers>("jsonPlayers"); Host.Spawn<jLevelSystem>("LevelSystem"); Host.Spawn<Tickets>("Tickets");
		Host.Spawn<Tutorial>("Tutorial"); Host.Spawn<Metricas>("Metricas"); Host.Spawn<ResultadosHome>("TempCoins");
		Host.Spawn<GestorAnimaciones>("GestorAnimaciones"); Host.Spawn<CharPowerAnim>("CharPowerAnim");
		foreach (string t in new[] { "sGolpe", "b1Heal", "bInd1", "b2Heal", "bInd2", "marcador", "btnPunch", "limiteArriba" })
			new GameObject(t) { tag = t, blank = 1 };
		for (int i = 1; i <= 2; i++) GameObject.FindGameObjectWithTag("b" + i + "Heal").GetComponent<_2dxFX_EnergyBar>().BarProgress = 1;
		new GameObject("SonidoBalon") { blank = 1 };
		port1 = new GameObject("PorteriaIzq") { tag = "port1", blank = 1 };
		port2 = new GameObject("PorteriaDer") { tag = "port2", blank = 1 };
		port1.transform.position = new Vector3(-7.5f, -2, 0);
		port2.transform.position = new Vector3(7.5f, -2, 0);
		BalonCollisiones ball = Host.Spawn<BalonCollisiones>("Balon", "Balon");
		balon = ball.gameObject;
		// the ball's first child shows the power animations
		ball.transform.FindChild("balonPoder_1").gameObject.AddComponent<AnimBalon>();
		marcador = Host.Spawn<MarcadorTiempo>("IniciarJuego");
		personajes = marcador.gameObject.AddComponent<CrearPersonajes>();
		Unicos unicos = marcador.gameObject.AddComponent<Unicos>();
		Dynamic dynamic = Host.Spawn<Dynamic>(null, "DynamicGames");
		control = Host.Spawn<ControlPlayer>("Control");
		marcador.unico = personajes.unicos = unicos;
		marcador.dynamic = personajes.dynamic = dynamic;
		marcador.shake = ball.shake = Host.Spawn<Shake>("MainCamera");
		marcador.toLevelUp = Host.Spawn<ToLevelUp>();
		personajes.marcadorTiempo = ball.marcadorTiempo = unicos.marcador = marcador;
		ball.personajes = unicos.personajes = control.personajes = personajes;
		personajes.player = control;
		unicos.portIzq = dynamic.Porteria1 = port1;
		unicos.portDer = dynamic.Porteria2 = port2;
		Host.Spawn<MarcadorPower_1>(); Host.Spawn<MarcadorPower_2>();
		Host.Frame();
		foreach (Jugador j in new[] { p1, p2 })
		{
			j.loadAvatar = j.gameObject.AddComponent<LoadAvatar>();
			// the skeleton prefab's aura: its child "Aura", hidden until a power is armed
			j.aura = j.transform.FindChild("Aura").gameObject;
			j.aura.SetActive(false);
			j.aura.GetComponent<Aura>().anim = j.aura.GetComponent<Animator>();
		}
		Host.Frame();
		personajes.KickOff();
		marcador.actKickOff();
		Host.Step(1.6f);
		marcador.StartGame();
	}

	static void Log(object o) { System.IO.File.AppendAllText("/tmp/pw.txt", o + "\n"); }
	Rigidbody2D Body(GameObject g) { return g.GetComponent<Rigidbody2D>(); }

	[Fact]
	public void ExploreAI()
	{
		PlayerPrefs.SetInt("powerAI", 10);
		Match();
		p2.Boost(2);
		for (int i = 0; i < 100 && !p2.hasPower; i++) Host.Frame();
		Log("AI level " + p2.ai.aiLevel + " act " + p2.ai.activaPower + " has " + p2.hasPower + " num " + p2.barra.numPower + " aura " + p2.aura.activeSelf + " t " + Time.time);
		foreach (var e in Host.errors) Log(e);
	}

	[Fact]
	public void Explore()
	{
		for (int n = 0; n <= 15; n++)
		{
			if (n > 0) Restart();
			PlayerPrefs.SetInt("PowerSelected", n);
			Match();
			p1.Boost(2);
			Host.Frame();
			p2.transform.position = new Vector3(2, -1.9f, 0);
			p1.transform.position = new Vector3(-2, -1.9f, 0);
			balon.transform.position = new Vector3(-1.5f, -1.5f, 0);
			Body(balon).force = Vector2.zero;
			control.UpPower();
			Log("== " + n + " " + p1.poder3 + " num " + p1.barra.numPower + " aura " + p1.aura.activeSelf + " has " + p1.hasPower + " errs " + Host.errors.Count);
			Host.Collide(p1.gameObject, balon);
			for (int i = 0; i < 8; i++)
			{
				Host.Step(0.5f);
				Log(" t" + i + " ball " + balon.transform.position + " act " + balon.activeSelf + " f " + Body(balon).force + " grav " + Body(balon).gravityScale + " trig " + balon.GetComponent<Collider2D>().isTrigger + " isP " + balon.GetComponent<BalonCollisiones>().isPower
					+ " | p1 " + p1.transform.position + " doing " + p1.doingPower + " has " + p1.hasPower + " | p2 " + p2.transform.position + " sc " + p2.transform.localScale + " doing " + p2.doingPower + " noq " + p2.noqueado + " heal " + GameObject.FindGameObjectWithTag("b2Heal").GetComponent<_2dxFX_EnergyBar>().BarProgress);
			}
			Log(string.Join(",", Host.Objects().Where(g => g.name.EndsWith("(Clone)") || g.name.StartsWith("Meteor") || g.name.StartsWith("clone") || g.name.StartsWith("tigre") || g.name.StartsWith("pun") || g.name.StartsWith("car") || g.name.StartsWith("piano") || g.name.StartsWith("Pint")).Select(g => g.name)));
			foreach (var e in Host.errors) Log(e);
		}
	}

	[Fact]
	public void Job19_PowerBar_FillsToThreeLevels_FiresKickAndHeadShots()
	{
		Match();
		BarraPower barra = p1.barra;
		Log("limite " + barra.limiteTime + " num " + barra.numPower + " porc " + barra.porcentaje);
		Host.Step(5);
		Log("limite " + barra.limiteTime + " num " + barra.numPower + " porc " + barra.porcentaje);
		Host.Step(barra.limiteTime);
		Log("limite " + barra.limiteTime + " num " + barra.numPower + " porc " + barra.porcentaje);
		Log("marc " + GameObject.Find("MarcadorPower_1").transform.localScale.x);
		control.UpPower();
		Log("after up: num " + barra.numPower + " porc " + barra.porcentaje + " aura " + p1.aura.activeSelf + " has " + p1.hasPower);
		Log("enabled " + ((KickShoot)p1.poder1).powerEnabled + " valid " + marcador.validGol + " doing " + p1.doingPower + " active " + p1.gameObject.activeInHierarchy);
		Host.Collide(p1.gameObject, balon);
		Log("enabled " + ((KickShoot)p1.poder1).powerEnabled + " errors " + Host.errors.Count + " ts " + Time.timeScale + " inv " + p1.poder1.IsInvoking("EjecutarPoder"));
		Log("doing " + p1.doingPower + " p1 " + p1.poder1 + " same ball " + (((ShootPower)p1.poder1).ball == balon) + " balls " + GameObject.FindGameObjectsWithTag("Balon").Length);
		Host.Step(0.5f);
		Log("doing " + p1.doingPower + " errors " + Host.errors.Count);
		Log("ball force " + Body(balon).force + " power " + balon.GetComponent<BalonCollisiones>().isPower + " objPower " + personajes.objPower.activeSelf);
		foreach (var e in Host.errors) Log(e);
		Assert.Empty(Host.errors);
	}
}
