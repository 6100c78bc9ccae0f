// Boosts in a match (job 32) and the power store (job 08: in a match the power changes at once), on the shared match set-up (MatchScene).
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test first calls Game() from MatchScene and then works on the running match.
/// </summary>
public class BoostTests : MatchScene
{
	/// <summary>The boost pop-up as the match's boost button opens it (Boost/InterfazBoost): its three slots under objSlots.</summary>
	StoreBoost Boosts()
	{
		// uBoost pauses the match at timeScale 0, and the pop-up is then found by its clone name.
		personajes.uBoost(Host.Spawn<tk2dUIItem>());
		StoreBoost store = GameObject.Find("InterfazBoost(Clone)").GetComponent<StoreBoost>();
		// Three unlocked slots are parented in order under objSlots, so Slot(store, i) is slot i.
		for (int i = 0; i < 3; i++)
		{
			Slots slot = Host.Spawn<Slots>(null, "slot" + i);
			slot.locked = false;
			slot.transform.parent = store.objSlots;
		}
		Host.Step(0.1f);
		return store;
	}

	/// <summary>
	/// FindChild returns null for an id with no item, and GetComponent then throws.
	/// </summary>
	static Button Item(StoreBoost store, int id) { return store.contenedor.FindChild(id.ToString()).GetComponent<Button>(); }
	static Slots Slot(StoreBoost store, int i) { return store.objSlots.GetChild(i).GetComponent<Slots>(); }

	[Fact]
	public void Job32_Boosts_FillSlotsBuyAPackEmptyASlotAndTheyActWhenPlayResumes()
	{
		Game();
		// 5000 coins pay for the 4000 pack and leave 1000.
		PlayerPrefs.SetInt("Points", 5000);
		StoreBoost store = Boosts();
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(9, store.contenedor.childCount);
		Assert.Equal(("1", "2", "0"), (Item(store, 0).GetComponent<ItemInfo>().txtCantidad.text, Item(store, 1).GetComponent<ItemInfo>().txtCantidad.text, Item(store, 6).GetComponent<ItemInfo>().txtCantidad.text));
		// A tapped item goes into the next free slot and loses one stock: id 0 goes to slot 0,
		// whose sprite is named 0, and id 1 goes to slot 1.
		Item(store, 0).onClick.Invoke();
		Item(store, 1).onClick.Invoke();
		Assert.Equal((true, 0, "0"), (Slot(store, 0).added, Slot(store, 0).id, Slot(store, 0).image.sprite.name));
		Assert.Equal(("0", "1"), (Item(store, 0).GetComponent<ItemInfo>().txtCantidad.text, Item(store, 1).GetComponent<ItemInfo>().txtCantidad.text));

		// no shields left: the pack offer; a pack of 3 for 4000 coins
		Item(store, 6).onClick.Invoke();
		PopBoost pop = GameObject.Find("boost").GetComponent<PopBoost>();
		Host.Step(0.02f);
		Assert.Equal(("1500", "4000", "12000", "5000"), (pop.txt1.text, pop.txt2.text, pop.txt3.text, pop.txtMidinero.text));
		Assert.False(store.scroller.activeSelf);
		// btn2 buys the middle pack: 5000 - 4000 = 1000 coins remain and id 6's stock becomes 0 +
		// 3 = 3; the offer closes and the scroller returns.
		tk2dUIItem btn2 = Host.Spawn<tk2dUIItem>(null, "btn2");
		pop.uPress(btn2);
		Host.Step(0.02f);
		Assert.Equal((1000, "3"), (PlayerPrefs.GetInt("Points"), Item(store, 6).GetComponent<ItemInfo>().txtCantidad.text));
		Assert.True(store.scroller.activeSelf);
		Assert.Null(GameObject.Find("boost"));
		// Id 6 now fills slot 2, which leaves its stock at 2.
		Item(store, 6).onClick.Invoke();

		// a slot tapped gives its boost back
		Slot(store, 1).uPress();
		Assert.Equal((false, "2"), (Slot(store, 1).added, Item(store, 1).GetComponent<ItemInfo>().txtCantidad.text));

		// store.Game hides the pop-up and restores timeScale 1. The saved stock keeps the slotted
		// boosts spent (0 and 2), while id 1, given back, is at 2 again.
		store.Game();
		Host.Step(0.1f);
		Assert.Equal((false, 1f), (store.gameObject.activeSelf, Time.timeScale));
		SimpleJSON.JSONNode stock = SimpleJSON.JSON.Parse(PlayerPrefs.GetString("Consumibles"))["data"]["Consumibles"];
		Assert.Equal(("0", "2", "2"), (stock[0]["Stock"].Value, stock[1]["Stock"].Value, stock[6]["Stock"].Value));
		Assert.Equal(("0", "8"), (stock[3]["Stock"].Value, stock[3]["Paquetes"][3]["Cantidad"].Value)); // the first run's data as meant: every boost with its stock and packs
		// The boosts still in slots act on resume, so a Portero and an Escudo clone appear.
		Assert.NotNull(GameObject.Find("Portero(Clone)"));
		Assert.True(p1.inmune);
		Assert.Equal(p1.transform, GameObject.Find("Escudo(Clone)").transform.parent);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void Job08_PowerStore_BuyAndSelectInAMatchChangesThePowerAtOnceAndTheOrbOpensIt()
	{
		// Master 30 and 30000 coins let the third power, priced at 25000, be bought.
		PlayerPrefs.SetInt("Master", 30);
		PlayerPrefs.SetInt("Points", 30000);
		Game();
		Assert.IsType<PhoenixShoot>(p1.poder3);
		PowerStore store = StoreTests.ItemStore<PowerStore>("PowerStore");
		Assert.Equal(("phoenix", "owned", "mole", "10000", "hadouken", "25000"), (store.txtP1.text, store.txtPrecio1.text, store.txtP2.text, store.txtPrecio2.text, store.txtP3.text, store.txtPrecio3.text));
		// The first comprar buys and selects it, and the button then reads select. A second
		// comprar equips it in the running match and closes the store after a step.
		store.BtnPoder3();
		StoreTests.Press(store, "comprar");
		Assert.Equal((31, 30000 - 25000 + 112), (PlayerPrefs.GetInt("Master"), PlayerPrefs.GetInt("Points"))); // a level-up pays 112
		Assert.Equal(("0,7", 2, 7, 2), (PlayerPrefs.GetString("PowersAvance"), PlayerPrefs.GetInt("PowersCompradas"), PlayerPrefs.GetInt("PowerSelected"), PlayerPrefs.GetInt("PowerSelect")));
		Assert.Equal(("owned", "select"), (store.txtPrecio3.text, store.txtBtnBuy.text));
		StoreTests.Press(store, "comprar");
		Assert.IsType<Haduken>(p1.poder3);
		Host.Step(0.02f);
		// Compared with == null, which Unity makes true for a destroyed object.
		Assert.True(store == null);

		// The orb shows the selected power, poder7; a press followed by a release on it loads
		// PowerTienda.
		LoadPoer orb = Host.Spawn<LoadPoer>();
		Host.Step(0.1f);
		Assert.Equal("poder7", orb.sEsfera.sprite.name);
		orb.dEsfera();
		orb.upEsfera();
		Host.Step(0.02f);
		Assert.Equal("PowerTienda", Application.loadedLevelName);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void Boosts_EachKindActsOnTheMatchAndTheWallBreaksAfterThreeHardHits()
	{
		Game();
		Ventajas ventajas = Host.Spawn<Ventajas>(null, "Ventajas");
		Host.Step(0.02f);
		// Read before the boosts, so the jump bonus can be checked as an increase of 10 * 115.
		float salto = p1.fuerzaSalto;
		// Ids 1 to 5, 7 and 8 are queued; Temp applies them all at once and empties the list.
		foreach (int id in new[] { 1, 2, 3, 4, 5, 7, 8 }) ventajas.lista.Add(id);
		ventajas.Temp();
		Assert.Equal((1, "01"), (marcador.golesP1, marcador.txtMarcador1.text));
		Assert.Equal((10f, 3, true), (p1.barra.limiteTime, p1.barra.numPower, p1.barra.fullPower));
		Assert.Equal(1, PlayerPrefs.GetInt("ActBoostKO"));
		Assert.Equal((10f, salto + 10 * 115), (p1.velocidad, p1.fuerzaSalto));
		Assert.Empty(ventajas.lista);

		// The wall that a boost spawned: a hit at speed 3 does not count, two hits at 8 bring it
		// to Sec_2, and a third hit at 8 removes it within 0.4 s.
		Pared wall = GameObject.Find("objPared(Clone)").GetComponent<Pared>();
		Host.Step(0.02f);
		GameObject ball = GameObject.FindWithTag("Balon");
		ball.GetComponent<Rigidbody2D>().velocity = new Vector2(3, 0);
		Host.Collide(ball, wall.gameObject);
		ball.GetComponent<Rigidbody2D>().velocity = new Vector2(8, 0);
		Host.Collide(ball, wall.gameObject);
		Host.Collide(ball, wall.gameObject);
		Assert.Equal("Sec_2", wall.GetComponent<SpriteRenderer>().sprite.name);
		Host.Collide(ball, wall.gameObject);
		Host.Step(0.4f);
		Assert.True(wall == null);
		Assert.Empty(Host.errors);
	}
}
