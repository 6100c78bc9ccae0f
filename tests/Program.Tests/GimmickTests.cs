// Jobs 21 and 22: the opponent's own stage gimmick and the unique opponents' stages, played in a match.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class GimmickTests : MatchScene
{
	/// <summary>
	/// The new modifier hides the base members of the same name.
	/// </summary>
	new GameObject p1 { get { return personajes.jugador1; } }
	new GameObject p2 { get { return personajes.jugador2; } }

	/// <summary>Waits for the gimmick to place the prefab, and gives the script the prefab holds, started.</summary>
	static T Next<T>(string path) where T : Component
	{
		// Until fails the test if the prefab never appears.
		Assert.True(Until(() => Spawned(path)));
		return Started<T>(path);
	}

	[Fact]
	public void Job21_OpponentGimmicks_HurtKnockOutThrowScorePayBlockBlowAndArm()
	{
		// Greench (85): his bazooka's snowball hurts the player; the gift he drops pays 10 coins (to a player who has none).
		PlayerPrefs.SetInt("Points", 0);
		Game(85);
		Host.Trigger(Next<bolaNieveEffect>("DinamicasDeJuego/Prefabs/Fase4/Greench/bolaNieve").gameObject, p1);
		Assert.True(Health(1) < 1);
		Host.Trigger(Next<Regalo>("DinamicasDeJuego/Prefabs/Fase4/Greench/reg").gameObject, p1);
		Assert.Equal(10, PlayerPrefs.GetInt("Points"));

		// Doli (2): her painting breaks under a hard shot, and she paints the next one.
		Restart(); Game(2);
		GameObject pintura = Next<PinturaEffect>("Powers/Pintura").gameObject;
		// The ball moves at 10 before the hit so that it counts as a hard shot.
		balon.GetComponent<Rigidbody2D>().velocity = new Vector2(10, 0);
		Host.Collide(pintura, balon);
		Host.Step(0.2f);
		Assert.False(pintura);
		Assert.True(Until(() => Spawned("Powers/Pintura")));

		// Rodolfo (84): the gift his sleigh drops shrinks the player who takes it (a debuff) for four seconds.
		Restart(); Game(84);
		RenoEffect gift = Next<RenoEffect>("DinamicasDeJuego/Prefabs/Fase4/Reno/regReno");
		float scale = p1.transform.localScale.x;
		// This finds a seed for which the first Range(0, 8) draws 3 and sets it, so the gift's
		// draw is the shrinking one; First throws if none of the first 100 seeds works.
		UnityEngine.Random.InitState(Enumerable.Range(0, 100).First(seed => { UnityEngine.Random.InitState(seed); return UnityEngine.Random.Range(0, 8) == 3; }));
		Host.Trigger(gift.gameObject, p1);
		// The gift takes 0.3 off the scale and hides its own sprite and collider.
		Assert.Equal(scale - 0.3f, p1.transform.localScale.x, 3);
		Assert.False(gift.GetComponent<SpriteRenderer>().enabled || gift.GetComponent<BoxCollider2D>().enabled);
		// Just past four seconds, the scale is back.
		Host.Step(4.1f);
		Assert.Equal(scale, p1.transform.localScale.x, 3);

		// Guaje (15): the bull knocks the player out and throws him.
		Restart(); Game(15);
		Host.Trigger(Spawned("DinamicasDeJuego/Prefabs/Fase3/Guaje/Toro").GetComponent<ToroEffect>().gameObject, Part(p1, "areaKo"));
		Host.Step(0.1f);
		Assert.True(personajes.p1.noqueado);
		Assert.True(p1.GetComponent<Rigidbody2D>().force.y > 0);

		// Figuera (103): the hand from below throws the player up.
		Restart(); Game(103);
		Host.Trigger(Spawned("DinamicasDeJuego/Prefabs/Fase3/Figuera/Mano").GetComponent<FigueraEffect>().gameObject, p1);
		Assert.Equal(6, p1.transform.position.y);

		// Yo Ming (100): hoops stand for both goals; through the back of his hoop the ball counts three.
		Restart(); Game(100);
		Assert.False(port1.activeSelf); Assert.False(port2.activeSelf);
		// the left hoop's prefab holds its goal, tagged as its script tags it (the computer looks it up as it starts)
		GameObject.Find("PorteriaYoMing1").transform.Find("porteria-trasera").tag = "port1";
		GameObject trasera = GameObject.Find("PorteriaYoMing2").transform.Find("porteria-trasera").gameObject;
		// The back of the right hoop gets its script here, and the frame lets it start before the
		// ball passes through.
		trasera.AddComponent<PorteriaYoMing>();
		Host.Frame();
		Host.Trigger(trasera, balon);
		// Through the back of the hoop the goal counts three, shown as "03".
		Assert.Equal("03", marcador.txtMarcador1.text);

		// Muro Kan (26): the Berlin wall stands before his goal and breaks after three hard shots.
		Restart(); Game(26);
		GameObject muro = GameObject.Find("MuroBerlin");
		muro.GetComponent<Pared>();
		Host.Frame();
		balon.GetComponent<Rigidbody2D>().velocity = new Vector2(10, 0);
		// Two hard shots leave the wall standing; the third breaks it.
		Host.Collide(muro, balon); Host.Collide(muro, balon);
		Host.Step(0.5f);
		Assert.True(muro);
		Host.Collide(muro, balon);
		Host.Step(0.5f);
		Assert.False(muro);

		// Bird (109): the blizzard blows toward the player's goal, then calms down.
		Restart(); Game(109);
		// Gravity turns to the left for the blizzard and later returns to zero.
		Assert.True(Until(() => Physics2D.gravity.x < 0));
		Assert.True(Until(() => Physics2D.gravity.x == 0));

		// Steven (81): a weapon falls; the player who catches it hurts the other with it.
		Restart(); Game(81);
		Assert.True(Until(() => Host.Objects().Any(g => g.name.StartsWith("arma"))));
		GameObject arma = Host.Objects().First(g => g.name.StartsWith("arma"));
		Host.Collide(arma.GetComponent<MineCraftArms>().gameObject, p1);
		Assert.True(personajes.p1.arma);
		Host.Trigger(arma, p2);
		Assert.True(Health(2) < 1);

		// Toti (80): a tap on his tower pushes it; his stage prefab holds the tower's body, push and tap area.
		Restart(); Game(80);
		DynamicToti toti = Spawned("DinamicasDeJuego/Prefabs/Fase7/Toti/EscenarioToti").GetComponent<DynamicToti>();
		toti.torre = toti.transform.Find("Torre").GetComponent<Rigidbody>();
		toti.fuerza = new Vector3(-300, 0, 0);
		toti.torre.GetComponent<ForceTower>().toti = toti;
		Host.Frame();
		// The tap pushes the tower with the force set above, -300 on x.
		toti.torre.GetComponent<tk2dUIItem>().Press();
		Assert.Equal(-300, toti.torre.force.x);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void Job22_UniqueOpponents_BarrelCoffinHoopPipeBlocksAndChangeOfEnds()
	{
		// Chavo (10): his barrel stands for his goal; at the change of ends it goes to the other side.
		Game(10);
		GameObject barril = Spawned("Unicos/Chavo/barril");
		Assert.False(port2.activeSelf);
		barril.transform.position = new Vector3(6.5f, -2.4f, 0);	// the prefab stands it at the right end
		// The change of ends mirrors the barrel from x 6.5 to -6.5, retags it and swaps which goal
		// is hidden.
		Host.Call(marcador, "CambioCancha", null);
		Assert.Equal(-6.5f, barril.transform.position.x);
		Assert.Equal("port1", barril.tag);
		Assert.False(port1.activeSelf); Assert.True(port2.activeSelf);

		// Dracula (68): he waits in his coffin and drains the player's life each second.
		Restart(); Game(68);
		Assert.NotNull(Spawned("Unicos/Dracula/ataud"));
		Assert.False(p2.activeSelf);
		Host.Collide(balon, new GameObject("LimiteIzquierdo"));	// the ball off a side wall while he waits
		Assert.True(Until(() => Health(1) < 1));
		float antes = Health(1);
		// One more second takes more life.
		Host.Step(1);
		Assert.True(Health(1) < antes);
		// Out of the coffin, bats fly and Dracula comes out to play.
		personajes.unicos.DraculaSinAtaud();
		Assert.True(p2.activeSelf);
		Assert.NotNull(Spawned("Unicos/Dracula/Murcielagos"));

		// Jordan (48): his hoop stands for his goal and changes sides with the ends.
		Restart(); Game(48);
		GameObject aro = Spawned("Unicos/Jordan/Aro");
		Assert.False(port2.activeSelf);
		aro.transform.position = new Vector3(6.5f, 0, 0);	// the prefab stands it at the right end
		Host.Call(marcador, "CambioCancha", null);
		Assert.Equal(-6.5f, aro.transform.position.x);
		Assert.Equal("port1", aro.tag);

		// Mario (65): the pipe stands for his goal; mushrooms come out and make the player grow.
		Restart(); Game(65);
		Spawned("Unicos/Mario/Tubo").tag = "port2";	// the pipe's prefab is tagged as the goal it stands for (the computer looks it up as it starts)
		Assert.False(port2.activeSelf);
		Assert.True(Until(() => Spawned("Unicos/Mario/hongo")));
		GameObject hongo = Spawned("Unicos/Mario/hongo");
		hongo.tag = "Hongo";
		float escala = p1.transform.localScale.y;
		Host.Collide(hongo, p1);
		Host.Step(1);
		Assert.True(p1.transform.localScale.y > escala);
		Assert.False(hongo);
		KickOff();
		Host.Step(5);	// the computer plays toward the pipe

		// Luigi (62): a yellow block gives a mushroom; once the match runs, bullets fly in from the sides.
		Restart(); Game(62);
		Assert.NotNull(Spawned("Unicos/Luigui/bloques"));
		Host.Collide(new GameObject("bloque") { tag = "bloqueAmarillo", blank = 2 }, p1);
		Assert.NotNull(Spawned("Unicos/Luigui/hongo2"));
		marcador.StartGame();
		Assert.True(Until(() => Spawned("Unicos/Luigui/bala")));
		// The bullets come in at x 8 or x -8.
		Assert.Equal(8, Mathf.Abs(Spawned("Unicos/Luigui/bala").transform.position.x));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void DraculaDrain_StopsForGoodWhenCancelled()
	{
		Game(68);
		Assert.True(Until(() => Health(1) < 1));
		// After the cancel, the drain stays off even when the dead match starts.
		personajes.unicos.CancelDraculaBlood();
		marcador.StartDeadMatch();
		float antes = Health(1);
		Host.Step(3);
		Assert.Equal(antes, Health(1));
	}

	[Fact]
	public void EinsFace_ShrinksThePlayerOnceUntilItWearsOff()
	{
		Game(11);
		GameObject cara = Next<EinsEffect>("DinamicasDeJuego/Prefabs/Eins").gameObject;
		float escala = p1.transform.localScale.y;
		GameObject pie = Part(p1, "Pie");
		Host.Trigger(cara, pie);
		Assert.Equal(escala / 2, p1.transform.localScale.y);
		// Further touches while shrunk, by foot or hand, do not halve the scale again.
		Host.Trigger(cara, pie);
		Host.Trigger(cara, Part(p1, "Hand"));
		Assert.Equal(escala / 2, p1.transform.localScale.y);
		Host.Step(4.1f);
		Assert.Equal(escala, p1.transform.localScale.y);
		// the face goes and the next one comes; hit late in its run, the player gets his size back as it goes
		Assert.True(Until(() => !cara));
		cara = Next<EinsEffect>("DinamicasDeJuego/Prefabs/Eins").gameObject;
		Host.Step(3.5f);
		Host.Trigger(cara, pie);
		Assert.Equal(escala / 2, p1.transform.localScale.y);
		Host.Step(4.1f);
		Assert.Equal(escala, p1.transform.localScale.y);
	}

	[Fact]
	public void Chucky_ThrowsOneKnifeATickHoweverLongHeStayedInHisBox()
	{
		Game(67);
		// Twenty seconds pass in the box, then three hard shots bring Chucky out.
		Host.Step(20);
		Assert.False(p2.activeSelf);
		GameObject caja = Spawned("DinamicasDeJuego/Prefabs/Fase6/Chucky/ChuckyCaja");
		balon.GetComponent<Rigidbody2D>().velocity = new Vector2(10, 0);
		for (int i = 0; i < 3; i++) Host.Collide(caja, balon);
		Assert.True(p2.activeSelf);
		int maximo = 0;
		// Over 400 frames, no more than one knife exists at a time.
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
		Game(85);
		GameObject bola = Next<bolaNieveEffect>("DinamicasDeJuego/Prefabs/Fase4/Greench/bolaNieve").gameObject;
		// A trigger tagged plataforma leaves the snowball whole; the goal breaks it.
		Host.Trigger(bola, new GameObject("piso") { tag = "plataforma", blank = 1 });
		Host.Frame();
		Assert.True(bola);
		Host.Trigger(bola, port1);
		Host.Step(0.2f);
		Assert.False(bola);
	}
}
