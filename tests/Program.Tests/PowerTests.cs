// Jobs 19 (the power bar, the level-1 and level-2 power shots) and 20 (the special power shots and the trap power), then their rules.
using System.Linq;
using UnityEngine;
using Xunit;

public class PowerTests : MatchScene
{
	/// <summary>The Game scene against opponent idComputer, its goals at the ends of the pitch; kicked off and playing.</summary>
	void Match(int idComputer = 2)
	{
		Game(idComputer);
		// The goals sit at the ends, 7.5 units either side of the centre, with each player 2 units
		// from the centre.
		port1.transform.position = new Vector3(-7.5f, -2, 0);
		port2.transform.position = new Vector3(7.5f, -2, 0);
		KickOff();
		p1.transform.position = new Vector3(-2, -1.9f, 0);
		p2.transform.position = new Vector3(2, -1.9f, 0);
	}

	/// <summary>A match where the player's special power is the given one, his bar full (the full-power boost), the power button pressed.</summary>
	void Armed(int power)
	{
		PlayerPrefs.SetInt("PowerSelected", power);
		Match();
		// Boost(2) fills the bar, so the button arms the special power.
		p1.Boost(2);
		control.UpPower();
	}

	/// <summary>The second half, as half-time leaves it: the ends changed and the clock on its second half (-1).</summary>
	void SecondHalf()
	{
		// CambioCancha is private, so it is reached through Host.Call.
		Host.Call(marcador, "CambioCancha", null);
		marcador.tiempoPartido = -1;
	}

	/// <summary>The ball touches the player.</summary>
	void Touch(Jugador j)
	{
		// The ball is placed just in front of the player and above him, touching him.
		balon.transform.position = j.transform.position + new Vector3(0.5f, 0.4f, 0);
		Host.Collide(j.gameObject, balon);
	}

	static Rigidbody2D Body(GameObject g) { return g.GetComponent<Rigidbody2D>(); }
	static Rigidbody2D Body(Component c) { return c.GetComponent<Rigidbody2D>(); }
	static bool AuraPlayed(Jugador j, int level) { return j.aura.GetComponent<Animator>().played.Contains("Aura_" + level); }

	[Fact]
	public void Job19_PowerBar_FillsToThreeLevels_ButtonArmsTheLevel_TouchFiresKickHeadAndSpecialShots()
	{
		Match();
		BarraPower barra = p1.barra;
		Transform marca = GameObject.Find("MarcadorPower_1").transform;
		Animator animBalon = balon.transform.FindChild("balonPoder_1").GetComponent<Animator>();

		// the bar fills with time (one level each 20 - power seconds) and with play; MarcadorPower_1 uncovers it
		Host.Step(barra.limiteTime - 4);
		Assert.Equal(0, barra.numPower);
		float antes = barra.porcentaje;
		control.dPatear();
		Host.Step(0.1f);
		Assert.True(barra.porcentaje > antes + 1);
		Host.Step(3);
		Assert.Equal(1, barra.numPower);
		// The mark covers whatever the bar does not hold, 1 - porcentaje/100.
		Assert.Equal(1 - barra.porcentaje / 100, marca.localScale.x, 0.01);

		// level 1: the button arms the kick shot and takes its level; the next touch of the ball fires it
		control.UpPower();
		Assert.Equal(0, barra.numPower);
		Assert.True(p1.aura.activeSelf);
		Assert.True(AuraPlayed(p1, 1));
		Touch(p1);
		Assert.True(personajes.objPower.activeSelf);
		Assert.True(p1.doingPower);
		// The shot leaves 0.45 s after the touch, with a force of 1500.
		Host.Step(0.45f);
		Assert.Equal(1500, Body(balon).force.x);
		Assert.Contains("1", animBalon.played);
		Assert.False(p1.aura.activeSelf);
		Assert.False(p1.doingPower || p1.hasPower);
		// the power ball hurts the opponent it hits
		Host.Collide(balon, p2.gameObject);
		Assert.True(Health(2) < 1);
		Host.Step(1.1f);
		Assert.False(personajes.objPower.activeSelf);

		// level 2: the head shot
		Host.Step(2 * barra.limiteTime);
		Assert.Equal(2, barra.numPower);
		control.UpPower();
		Assert.True(AuraPlayed(p1, 2));
		Assert.Equal(0, barra.numPower);
		Body(balon).force = Vector2.zero;
		Touch(p1);
		Host.Step(0.45f);
		Assert.Equal(new Vector2(1500, 0), Body(balon).force);
		Assert.Contains("2", animBalon.played);

		// three levels at most: a full bar fires the special power (Phoenix, the default)
		Host.Step(4 * barra.limiteTime);
		Assert.Equal(3, barra.numPower);
		Assert.True(barra.fullPower);
		Assert.Equal(0, marca.localScale.x, 0.001);
		control.UpPower();
		Assert.True(AuraPlayed(p1, 3));
		Assert.Equal(0, barra.numPower);
		Body(balon).force = Vector2.zero;
		Touch(p1);
		Host.Step(1.1f);
		Assert.True(Body(balon).force.x > 0);
		// the developers' key 2 fills the bar at once
		Input.Press(KeyCode.Alpha2);
		Host.Frame();
		Assert.Equal(3, barra.numPower);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void Job20_SpecialPowers_GoalShotsKnockOutsDamageThrowShrinkBlockAndTheTrap()
	{
		// the computer's special power is the one powerAI names
		PlayerPrefs.SetInt("powerAI", 10);
		// Mole (1): the mole carries the ball under the pitch and shoots it up beside the opponent's goal
		Armed(1);
		Assert.IsType<SnakeShoot>(p2.poder3);
		Touch(p1);
		Host.Step(1);
		Assert.False(balon.activeSelf);
		Host.Step(3.5f);
		Assert.True(balon.activeSelf);
		// The ball comes up 1.2 units before the opponent's goal at 7.5, so at 6.3.
		Assert.Equal(7.5f - 1.2f, balon.transform.position.x, 2);
		Assert.True(Body(balon).force.x > 0 && Body(balon).force.y > 0);

		// Meteor (2): the ball rises and falls on the opponent's goal in a rain of meteors
		Restart(); Armed(2);
		Touch(p1);
		Host.Step(0.5f);
		Assert.Contains(Host.Objects(), g => g.name == "Meteor");
		Assert.Equal(new Vector2(20, -9), Body(balon).velocity);
		// one rain: its meteors fall one each 0.2 s
		GameObject meteoro = Spawned("Meteor");
		// The next meteor falls within 1 s of the last one. The two falls are more than 0.15 s
		// apart.
		Assert.True(Until(() => Spawned("Meteor") != meteoro, 1));
		meteoro = Spawned("Meteor");
		float caida = Time.time;
		Assert.True(Until(() => Spawned("Meteor") != meteoro, 1));
		Assert.True(Time.time - caida > 0.15f);

		// Snake (10): the snake holds the opponent and bites him, then lets him go
		Restart(); Armed(10);
		Touch(p1);
		Host.Step(1);
		Assert.True(p2.doingPower);
		Assert.True(Health(2) < 1);
		Host.Step(2);
		Assert.False(p2.doingPower);
		Assert.Null(Spawned("Snake(Clone)"));
		// each time he uses it again, it bites as the first time and knocks the opponent out
		for (int i = 0; i < 2; i++)
		{
			// The last knock-out must be over before the power is armed again.
			Until(() => !p2.noqueado);
			p1.Boost(2);
			control.UpPower();
			Touch(p1);
			Assert.True(Until(() => p2.noqueado, 3));
			Host.Step(3);
		}

		// ShunGokuSatsu (5): he dashes at the opponent, hits him ten times and knocks him out; the ball comes back
		Restart(); Armed(5);
		Touch(p1);
		Host.Step(0.6f);
		Assert.True(p1.transform.position.x > -2);
		Host.Collide(p1.gameObject, p2.gameObject);
		Host.Step(0.6f);
		Assert.True(p2.noqueado);
		Assert.True(balon.activeSelf);
		Assert.False(p1.doingPower || p2.doingPower || p1.hasPower);

		// Haduken (7): the fireball hurts the opponent it touches, then the ball is shot
		Restart(); Armed(7);
		Touch(p1);
		Host.Step(1.05f);
		// Started plays a frame so the fireball's script has started before it is touched.
		GameObject bola = Started<HadukenCollition>("haduken(Clone)").gameObject;
		Host.Trigger(bola, p2.gameObject, "OnTriggerStay2D");
		Assert.True(Health(2) < 1);
		Host.Step(1.5f);
		Assert.Equal(1000, Body(balon).force.x);
		Assert.False(p1.doingPower);

		// Tennis (4): nine tennis balls fly at the opponent before the ball; one that hits him hurts him
		Restart(); Armed(4);
		Touch(p1);
		Host.Step(2);
		Assert.Equal(9, Host.Objects().Count(g => g.name == "TennisBall(Clone)"));
		Assert.Equal(1500, Body(balon).force.x);
		Host.Collide(Started<ObjectsPowers>("TennisBall(Clone)").gameObject, p2.gameObject);
		Assert.True(Health(2) < 1);

		// Tiger (8): the tiger throws the opponent up; he is let down 2.5 s later
		Restart(); Armed(8);
		Touch(p1);
		Host.Step(0.5f);
		Host.Collide(Spawned("tigre1"), p2.gameObject);
		// The tiger throws the opponent up to y = 6. After 2.6 s he is back at 1.38 and free to
		// move.
		Assert.Equal(6, p2.transform.position.y);
		Assert.True(p2.doingPower);
		Host.Step(2.6f);
		Assert.Equal(1.38f, p2.transform.position.y);
		Assert.False(p2.doingPower || Body(p2).isKinematic);

		// Pintura (14): a painting blocks his own goal until a hard shot breaks it
		Restart(); Armed(14);
		Touch(p1);
		Host.Step(0.6f);
		GameObject pintura = Started<PinturaEffect>("Pintura").gameObject;
		Assert.True(pintura.transform.position.x < p1.transform.position.x);
		Assert.False(p1.hasPower);
		// This is a hard shot toward his own goal, which breaks the painting.
		Body(balon).velocity = new Vector2(-10, 0);
		Host.Collide(pintura, balon);
		Host.Step(0.2f);
		Assert.False(pintura);

		// Genkidama (15): the spirit bomb rises over him, then is thrown at the opponent
		Restart(); Armed(15);
		Touch(p1);
		Host.Step(1);
		Assert.True(balon.transform.position.y > p1.transform.position.y + 2);
		Host.Step(1);
		Assert.True(Body(balon).force.x > 0);
		Assert.False(balon.GetComponent<Collider2D>().isTrigger);
		Assert.False(p1.hasPower);
		Assert.False(Body(p1).isKinematic);

		// the trap power places its glove, which goes after half a second
		p1.gameObject.AddComponent<BoxGloveTrap>().triggerPower();
		Started<HitPunch>("HitPunch(Clone)");
		Host.Step(0.5f);
		Assert.Null(Spawned("HitPunch(Clone)"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void PowerCost_EachLevelCostsItsNumber_TheComputerKeepsTheRest_Boss110PaysOne()
	{
		// the computer fires the level it drew from a full bar, paying only that level
		UnityEngine.Random.InitState(2); // a draw below the special
		Match();
		int nivel = p2.ai.activaPower;
		p2.Boost(2);
		Host.Step(0.2f);
		Assert.True(AuraPlayed(p2, nivel));
		Assert.Equal(3 - nivel, p2.barra.numPower);

		// the boss (110) pays one level for any of his powers
		Restart(); Match(110);
		p2.Boost(2);
		Host.Step(0.2f);
		Assert.True(p2.hasPower);
		// The boss pays one level and keeps two.
		Assert.Equal(2, p2.barra.numPower);

		// charged by time to three levels, he pays one: his bar still shows the two he keeps
		Restart();
		UnityEngine.Random.InitState(3); // a draw of the special
		Match(110);
		Assert.True(Until(() => p2.hasPower, 40));
		Host.Step(0.2f);
		Assert.Equal(2, p2.barra.numPower);
		// Two of three levels kept leave the mark covering between a quarter and a third of the
		// bar.
		Assert.InRange(GameObject.Find("MarcadorPower_2").transform.localScale.x, 0.25f, 1 / 3f);
	}

	[Fact]
	public void SecondHalf_PowersTurnToTheOtherEnd_HadukenEachTime_PinturaOnHisNewGoal()
	{
		// Haduken (7), fired twice in the second half: each time the fireball and the ball go left, toward the end he now attacks
		PlayerPrefs.SetInt("PowerSelected", 7);
		Match();
		SecondHalf();
		for (int i = 0; i < 2; i++)
		{
			p1.Boost(2);
			control.UpPower();
			Body(balon).force = Vector2.zero;
			Touch(p1);
			Host.Step(1.05f);
			Assert.True(Spawned("haduken(Clone)").transform.position.x < p1.transform.position.x);
			Host.Step(1.5f);
			Assert.True(balon.transform.position.x < p1.transform.position.x);
			// After the ends change, the shot goes left with the same force of 1000.
			Assert.Equal(-1000, Body(balon).force.x);
		}

		// Pintura (14): the painting blocks his own goal, now at the right end
		Restart();
		PlayerPrefs.SetInt("PowerSelected", 14);
		Match();
		SecondHalf();
		p1.Boost(2);
		control.UpPower();
		Touch(p1);
		Host.Step(0.6f);
		// After half-time his goal is at the right end, so the painting appears to his right.
		Assert.True(Spawned("Pintura").transform.position.x > p1.transform.position.x);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void ComputerPunchAndCar_LeaveTheComputerPlaying()
	{
		// the computer's special is the super punch (9) or the car (12); he fires it from a full bar
		foreach (int power in new[] { 9, 12 })
		{
			if (power != 9) Restart();
			PlayerPrefs.SetInt("powerAI", power);
			// Seed 0 draws level 3, the special.
			UnityEngine.Random.InitState(0); // a draw of the special
			Match();
			Assert.Equal(3, p2.ai.activaPower);
			p2.Boost(2);
			Host.Step(0.2f);
			Touch(p2);
			// it flies at the player; he himself is not sent running back to his own goal
			Host.Step(2);
			// He started at x = 2 with his goal at 7.5, and he stays short of x = 5.
			Assert.True(p2.transform.position.x < 5, "power " + power + ": " + p2.transform.position.x);
		}
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void PowerShot_FiresOnlyWhileArmed_NotWhileAGoalIsPending_AndArmsOnce()
	{
		Match();
		// unarmed, a touch of the ball is a plain touch
		Touch(p1);
		Host.Step(0.5f);
		Assert.False(p1.doingPower);
		Assert.Equal(Vector2.zero, Body(balon).force);

		// armed at level 1; pressing the button again while armed takes nothing
		Host.Step(p1.barra.limiteTime);
		control.UpPower();
		// A second limiteTime fills level 1 again. Pressing while armed leaves it as it is.
		Host.Step(p1.barra.limiteTime);
		Assert.Equal(1, p1.barra.numPower);
		control.UpPower();
		Assert.Equal(1, p1.barra.numPower);

		// a goal is pending: the touch does not fire, the power stays armed
		Host.Trigger(balon, port2);
		Assert.True(marcador.validGol);
		Touch(p1);
		Host.Step(0.5f);
		Assert.Equal(Vector2.zero, Body(balon).force);
		Assert.True(p1.aura.activeSelf);

		// play again: the next touch fires it
		Host.Step(2);
		Assert.False(marcador.validGol);
		Touch(p1);
		Host.Step(0.45f);
		Assert.Equal(1500, Body(balon).force.x);
	}

	[Fact]
	public void Opponent_IsPutBackAfterTheCarAndThePiano()
	{
		// SuperCar (12): the car knocks the opponent out and sends him spinning; 5 s later he stands and plays again
		Armed(12);
		Touch(p1);
		Host.Step(0.5f);
		// The car has to touch the opponent's knock-out area.
		Host.Trigger(Spawned("car1"), Part(p2, "areaKo"));
		Host.Step(0.1f);
		Assert.True(p2.noqueado);
		Assert.True(p2.doingPower);
		// fixedAngle off lets him spin. It is back on, with his material restored, 5 s later.
		Assert.False(Body(p2).fixedAngle);
		Host.Step(5);
		Assert.False(p2.doingPower);
		Assert.True(Body(p2).fixedAngle);
		Assert.Equal(p2.matMono, p2.GetComponent<BoxCollider2D>().sharedMaterial);

		// Piano (13): the piano knocks him out and halves him once, however often it touches; 4 s later he is whole
		Restart(); Armed(13);
		Touch(p1);
		Host.Step(0.5f);
		Vector3 escala = p2.transform.localScale;
		GameObject piano = Started<PianoEffect>("piano1").gameObject;
		// Two touches still halve him only once.
		Host.Trigger(piano, Part(p2, "areaKo"));
		Host.Trigger(piano, Part(p2, "areaKo"));
		Assert.True(p2.noqueado);
		Assert.Equal(escala.y / 2, p2.transform.localScale.y);
		Host.Step(4.1f);
		Assert.Equal(escala.x, p2.transform.localScale.x);
		Assert.Equal(escala.y, p2.transform.localScale.y);
		Assert.Empty(Host.errors);
	}
}
