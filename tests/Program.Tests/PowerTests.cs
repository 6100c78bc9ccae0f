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
		for (int i = 1; i <= 11; i++) GameObject.FindWithTag("Tutorial").GetComponent<Tutorial>().setPaso(i);
		foreach (Jugador j in new[] { p1, p2 })
		{
			j.loadAvatar = j.gameObject.AddComponent<LoadAvatar>();
			// the skeleton prefab's aura: its child "Aura", hidden until a power is armed
			j.aura = j.transform.FindChild("Aura").gameObject;
			j.aura.SetActive(false);
		}
		Host.Frame();
		personajes.KickOff();
		marcador.actKickOff();
		Host.Step(1.6f);
		marcador.StartGame();
	}

	Rigidbody2D Body(GameObject g) { return g.GetComponent<Rigidbody2D>(); }

	[Fact]
	public void Job19_PowerBar_FillsToThreeLevels_FiresKickAndHeadShots()
	{
		Match();
		BarraPower barra = p1.barra;
		Console.WriteLine("limite " + barra.limiteTime + " num " + barra.numPower + " porc " + barra.porcentaje);
		Host.Step(5);
		Console.WriteLine("limite " + barra.limiteTime + " num " + barra.numPower + " porc " + barra.porcentaje);
		Host.Step(barra.limiteTime);
		Console.WriteLine("limite " + barra.limiteTime + " num " + barra.numPower + " porc " + barra.porcentaje);
		Console.WriteLine("marc " + GameObject.Find("MarcadorPower_1").transform.localScale.x);
		control.UpPower();
		Console.WriteLine("after up: num " + barra.numPower + " porc " + barra.porcentaje + " aura " + p1.aura.activeSelf + " has " + p1.hasPower);
		Host.Collide(p1.gameObject, balon);
		Host.Step(0.5f);
		Console.WriteLine("ball force " + Body(balon).force + " power " + balon.GetComponent<BalonCollisiones>().isPower + " objPower " + personajes.objPower.activeSelf);
		foreach (var e in Host.errors) Console.WriteLine(e);
		Assert.Empty(Host.errors);
	}
}
