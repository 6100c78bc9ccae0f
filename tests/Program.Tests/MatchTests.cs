// Jobs 17 (a match), 18 (the computer opponent) and 25 (golden goal), then the rules they rest on.
using System.Linq;
using UnityEngine;
using Xunit;

public class MatchTests : MatchScene
{
	[Fact]
	public void Job17_Match_SetUpKickOffControlsGoalsDamageKnockOutsCoinsAndTheEnd()
	{
		// Boots 3 show up as the sprite "3" on the player's child 4.
		PlayerPrefs.SetInt("BootsSelected", 3);
		Game();
		// both characters dressed from idPlayer / idComputer, the player's boots on; the computer faces him
		Assert.Equal("Mr. Bin", personajes.txtNombre1.text);
		Assert.Equal("Doli", personajes.txtNombre2.text);
		Assert.Equal("1_0", p1.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("3", p1.transform.GetChild(4).GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("2_4", p2.transform.GetChild(4).GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("Jugador2", p2.tag);
		Assert.True(p2.transform.localScale.x < 0);
		Assert.IsType<KickShoot>(p1.poder1);
		Assert.NotNull(p2.ai);

		// kick-off (the intro's animation events): the players may play after 1.5 s, then the clock runs
		personajes.KickOff();
		marcador.actKickOff();
		Assert.False(marcador.canPlayPlayer);
		Host.Step(1.6f);
		Assert.True(marcador.canPlayPlayer);
		marcador.StartGame();

		// the forward button held moves the player right
		Camera camara = control.camara;
		// The button is placed at (40, -40), and the touch lands on that same world point through
		// the camera.
		control.btnAdelante.transform.position = new Vector3(40, -40, 0);
		float x = p1.transform.position.x;
		Input.touchesValue = new[] { new Touch { position = camara.WorldToScreenPoint(new Vector3(40, -40, 0)), phase = TouchPhase.Began } };
		Host.Step(0.5f);
		Input.touchesValue = new Touch[0];
		Assert.True(p1.transform.position.x > x + 0.5f);
		// on a keyboard, the D key held moves him right too
		x = p1.transform.position.x;
		Input.Press(KeyCode.D);
		Host.Step(0.5f);
		Input.Release(KeyCode.D);
		Assert.True(p1.transform.position.x > x + 0.5f);

		// jump from the pitch
		GameObject piso = new GameObject("piso") { tag = "plataforma" };
		// The player must be touching a "plataforma" object before the jump is allowed.
		Host.Collide(p1.gameObject, piso);
		control.dSaltar();
		Assert.True(p1.GetComponent<Rigidbody2D>().force.y > 4000);
		Assert.Contains("Brincar", p1.animator.played);

		// kick: the ball touching the foot is shot away from it
		GameObject pie = p1.transform.FindChild("ColliderPie").gameObject;
		pie.transform.position = new Vector3(0, -2.5f, 0);
		balon.transform.position = new Vector3(0.3f, -2.4f, 0);
		control.dPatear();
		Host.Collide(balon.gameObject, pie);
		Assert.True(balon.GetComponent<Rigidbody2D>().force.x > 0);

		// punch: the hand touching the opponent hurts him; each hit is a coin
		int coins = PlayerPrefs.GetInt("Points");
		control.DbtnPunch();
		Host.Collide(p1.transform.FindChild("bd1").gameObject, p2.gameObject);
		Assert.Equal(1, marcador.hits);
		Assert.Equal(coins + 1, PlayerPrefs.GetInt("Points"));
		Assert.True(GameObject.FindWithTag("b2Heal").GetComponent<_2dxFX_EnergyBar>().BarProgress < 1);

		// the ball in the right goal scores for the player: a slow shot is 2 coins
		balon.GetComponent<Rigidbody2D>().velocity = new Vector2(3, 0);
		Host.Trigger(balon.gameObject, port2);
		Assert.Equal(1, marcador.golesP1);
		Assert.Equal("01", marcador.txtMarcador1.text);
		Assert.Equal(coins + 3, PlayerPrefs.GetInt("Points"));
		// After 2.2 s the goal is over, and the player is back at his kick-off spot, -3.57.
		Host.Step(2.2f);
		Assert.False(marcador.validGol);
		Assert.Equal(-3.57f, p1.transform.position.x, 2);

		// the clock runs out with the player ahead: the results
		Host.Step(48);
		Assert.Equal("00", marcador.txtTiempo.text);
		Assert.True(marcador.terminoJuego);
		Resultados resultados = GameObject.Find("Resultados(Clone)").GetComponent<Resultados>();
		Assert.Equal(new[] { 1, 0 }, new[] { resultados.marcador1, resultados.marcador2 });
		Assert.Equal(1, PlayerPrefs.GetInt("ConsecutiveWins"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void Job18_ComputerOpponent_GoesForTheBallJumpsKicksAndFiresItsPower()
	{
		Game();
		KickOff();
		// the ball still on the ground to its left: it walks to it and kicks it
		balon.transform.position = new Vector3(0, -2.2f, 0);
		float x = p2.transform.position.x;
		Host.Step(0.5f);
		Assert.True(p2.transform.position.x < x - 0.5f);
		Assert.True(p2.movingPlayerP2);
		// The opponent is put right beside the ball, which is within its kicking reach.
		p2.transform.position = new Vector3(0.3f, -1.9f, 0);
		for (int i = 0; i < 100 && !p2.pateaP2; i++) Host.Frame();
		Assert.True(p2.pateaP2);
		Assert.Contains("Patear", p2.animator.played);
		// the ball above it: it jumps from the pitch
		Host.Collide(p2.gameObject, new GameObject("piso") { tag = "plataforma" });
		balon.transform.position = new Vector3(0.3f, 0.5f, 0);
		Host.Frame();
		Assert.True(p2.GetComponent<Rigidbody2D>().force.y > 4000);
		Assert.Contains("Brincar", p2.animator.played);
		// its power bar fills over time; once it holds the level it draws, it fires that power
		GameObject aura = p2.transform.Find("Aura").gameObject;
		aura.SetActive(false);
		// The power bar fills with time, so up to 60 s are allowed for the draw to be reached.
		for (int i = 0; i < 60 && !p2.hasPower; i++) Host.Step(1);
		Assert.True(p2.hasPower);
		Assert.True(aura.activeSelf);
		Assert.Contains("auraStart", SoundManager.played);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void Job25_GoldenGoal_PaysForSuddenDeathOffersTheCoinsStoreOrShowsTheResults()
	{
		Game();
		((GameObject)Resources.Load("Prefabs/GoldenGoal")).AddComponent<GoldenGoal>();
		KickOff();
		// the opponent scores and the clock runs out: the golden-goal pop-up
		Host.Trigger(balon.gameObject, port1);
		Host.Step(50);
		GoldenGoal oferta = GameObject.Find("GoldenGoal(Clone)").GetComponent<GoldenGoal>();
		Assert.Null(GameObject.Find("Resultados(Clone)"));
		Assert.Equal(Texto("alerts", "golden"), oferta.txtMensaje.text);

		// too few coins: the coins store is offered
		PlayerPrefs.SetInt("Points", 1999);
		oferta.SendMessage("uBuy");
		DialogManager.Instance.Answer(true);
		Host.Frame();
		Assert.NotNull(GameObject.Find("CoinsStore(Clone)"));
		Assert.Equal(1999, PlayerPrefs.GetInt("Points"));

		// 2000 coins: sudden death from 0-0, the players play again 2 s later
		PlayerPrefs.SetInt("Points", 2500);
		oferta.SendMessage("uBuy");
		Host.Frame();
		// The price is taken once: 2500 - 2000 = 500.
		Assert.Equal(500, PlayerPrefs.GetInt("Points"));
		Assert.Null(GameObject.Find("GoldenGoal(Clone)"));
		Assert.Equal("00", marcador.txtMarcador2.text);
		Assert.True(marcador.objDeadMatch.activeSelf);
		Host.Step(2.1f);
		Assert.True(marcador.canPlayPlayer);

		// the next goal ends it; lost again, cancel shows the results
		Host.Trigger(balon.gameObject, port1);
		// Losing sudden death brings the offer back; this time it is refused.
		Host.Step(1.1f);
		oferta = GameObject.Find("GoldenGoal(Clone)").GetComponent<GoldenGoal>();
		oferta.SendMessage("uCancel");
		Host.Frame();
		Assert.Null(GameObject.Find("GoldenGoal(Clone)"));
		Resultados resultados = GameObject.Find("Resultados(Clone)").GetComponent<Resultados>();
		Assert.Equal(new[] { 0, 1 }, new[] { resultados.marcador1, resultados.marcador2 });
		Assert.Empty(Host.errors);
	}

	static string Texto(string seccion, string clave) { return (string)Idioma.instance.idioma[seccion][clave]; }

	[Fact]
	public void Rules_GoalSides_EachGoalScoresForItsSideOnceWithCoinsByTheShotsSpeed()
	{
		Game();
		KickOff();
		int coins = PlayerPrefs.GetInt("Points");
		// the left goal is the player's: a ball in it scores for the computer, no coins
		Host.Trigger(balon.gameObject, port1);
		// A second goal while the first is pending does not count.
		Host.Trigger(balon.gameObject, port2);
		Assert.Equal(new[] { 0, 1 }, new[] { marcador.golesP1, marcador.golesP2 });
		Assert.Equal("01", marcador.txtMarcador2.text);
		Assert.Equal(coins, PlayerPrefs.GetInt("Points"));
		// until the ball is back in play no other goal counts
		Host.Step(2.2f);
		// A fast shot, at speed (12, 3), pays 5 coins against the slow shot's 2.
		balon.GetComponent<Rigidbody2D>().velocity = new Vector2(12, 3);
		Host.Trigger(balon.gameObject, port2);
		Host.Trigger(balon.gameObject, port2);
		Assert.Equal(new[] { 1, 1 }, new[] { marcador.golesP1, marcador.golesP2 });
		Assert.Equal(coins + 5, PlayerPrefs.GetInt("Points"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void Rules_KnockOut_TakesAGoalFromTheKnockedSideAndLastsFiveSecondsOrTenAfterAnUppercut()
	{
		Game();
		KickOff();
		Host.Trigger(balon.gameObject, port1);
		Host.Step(2.2f);
		int coins = PlayerPrefs.GetInt("Points");
		// 200 damage knocks the opponent out. It takes his only goal (1 becomes 0) and pays 20
		// coins.
		p2.gotDamage(200, false);
		Assert.True(p2.noqueado);
		Assert.Equal(0, marcador.golesP2);
		Assert.Equal(1, marcador.KOs);
		Assert.Equal(coins + 20, PlayerPrefs.GetInt("Points"));
		// knocked out, further blows do nothing
		p2.gotDamage(10, true);
		// A blow on a knocked-out player does not count as a hit.
		Assert.Equal(0, marcador.hits);
		// The knock-out lasts 5 s: it still holds at 4.9 s and has ended at 5.1 s.
		Host.Step(4.9f);
		Assert.True(p2.noqueado);
		Host.Step(0.2f);
		Assert.False(p2.noqueado);

		// the player knocked out by an uppercut: 5 s more
		Host.Trigger(balon.gameObject, port2);
		Host.Step(2.2f);
		p1.golpeaUpper();
		Assert.True(p1.noqueado);
		Assert.Equal(0, marcador.golesP1);
		// An uppercut knock-out lasts 10 s: it still holds at 9.9 s and has ended at 10.1 s.
		Host.Step(9.9f);
		Assert.True(p1.noqueado);
		Host.Step(0.2f);
		Assert.False(p1.noqueado);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void Rules_Clock_RunsTheChosenLengthStopsForGoalsAndADrawGoesToSuddenDeath()
	{
		PlayerPrefs.SetInt("TiempoPartido", 1);
		Game();
		Assert.Equal("60", marcador.txtTiempo.text);
		KickOff();
		// After 10 s the clock has gone from 60 to 50.
		Host.Step(10.1f);
		Assert.Equal("50", marcador.txtTiempo.text);
		// the clock stops while a goal is celebrated
		Host.Trigger(balon.gameObject, port2);
		Host.Step(2);
		Assert.Equal("50", marcador.txtTiempo.text);
		// Equal at 1-1, so the end of the match is a draw.
		Host.Trigger(balon.gameObject, port1);
		// a draw at the end: no pop-up, sudden death; the next goal ends the match
		Host.Step(55);
		Assert.Equal("00", marcador.txtTiempo.text);
		Assert.True(marcador.deadtMatch);
		Assert.True(marcador.objDeadMatch.activeSelf);
		Assert.Null(GameObject.Find("Resultados(Clone)"));
		Assert.Null(GameObject.Find("GoldenGoal(Clone)"));
		Host.Step(2.1f);
		Assert.True(marcador.canPlayPlayer);
		Host.Trigger(balon.gameObject, port2);
		Host.Step(1.1f);
		Resultados resultados = GameObject.Find("Resultados(Clone)").GetComponent<Resultados>();
		Assert.Equal(new[] { 2, 1 }, new[] { resultados.marcador1, resultados.marcador2 });
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void Rules_GoldenGoal_ShowsTheStatBarOfTheModePlayed()
	{
		Game();
		foreach (int modo in new[] { 3, 4 })
		{
			// Mode 3 shows Barra14 and mode 4 shows Barra15. Barra4 is always shown first.
			PlayerPrefs.SetInt("GameMode", modo);
			GoldenGoal oferta = Host.Spawn<GoldenGoal>();
			Host.Frame();
			Assert.Equal(new[] { "Barra4", modo == 3 ? "Barra14" : "Barra15" }, oferta.transform.Cast<Transform>().Select(c => c.name));
		}
		Assert.Empty(Host.errors);
	}
}
