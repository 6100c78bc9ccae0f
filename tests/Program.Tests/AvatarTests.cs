/*
 * Tests the avatar screens by spawning each component through Host, advancing time with Host.Step
 * and checking PlayerPrefs, level names, sprites and colours. AvatarScene builds an Avatar2 with
 * its nine part selectors and three colour components, and Part wires every one of them by
 * reflection to the same three HSVPicker objects. Partes seeds each part's stored male and female
 * choice before a scene is built, and most tests end by requiring an empty Host.errors.
 */
using UnityEngine;
using Xunit;

public class AvatarTests : Scene
{
	/// <summary>
	/// AvatarScene fills these before any Part call, because Part copies them into every component;
	/// tests later reach each HSVPicker through them.
	/// </summary>
	GameObject pickerPiel, pickerCabello, pickerOjos;
	ColorPiel piel;
	ColorCabello cabello;
	ColorOjos ojos;

	// The avatar screen as AvatarScene holds it: the selectors find "Avatar2" by name, the pickers are shared.
	Avatar2 AvatarScene()
	{
		Host.Spawn<Metricas>("Metricas");
		Avatar2 avatar = Host.Spawn<Avatar2>();
		pickerPiel = Host.Spawn<HSVPicker>(null, "PickerPiel").gameObject;
		pickerCabello = Host.Spawn<HSVPicker>(null, "PickerCabello").gameObject;
		pickerOjos = Host.Spawn<HSVPicker>(null, "PickerOjos").gameObject;
		avatar.tipoCaras = Part<TiposCaras>(); avatar.tipoOjos = Part<TipoOjos>(); avatar.tipoBoca = Part<TiposBocas>();
		avatar.tipoNariz = Part<TiposNariz>(); avatar.tipoCeja = Part<TiposCeja>(); avatar.tipoCabello = Part<TiposCabello>();
		avatar.tipoBarba = Part<TiposBarba>(); avatar.tipoSombrero = Part<TipoSombrero>(); avatar.tipoAretes = Part<TipoAretes>();
		piel = Part<ColorPiel>(); cabello = Part<ColorCabello>(); ojos = Part<ColorOjos>();
		Host.Step(0.02f);
		return avatar;
	}
	/// <summary>
	/// Spawns T and sets its public pickerPiel, pickerCabello and pickerOjos fields; GetField
	/// returns null for a missing or non-public field, so every T given here needs all three as
	/// public fields or SetValue throws.
	/// </summary>
	T Part<T>() where T : MonoBehaviour
	{
		T part = Host.Spawn<T>();
		typeof(T).GetField("pickerPiel").SetValue(part, pickerPiel);
		typeof(T).GetField("pickerCabello").SetValue(part, pickerCabello);
		typeof(T).GetField("pickerOjos").SetValue(part, pickerOjos);
		return part;
	}
	static tk2dUIItem Boton() { return Host.Spawn<tk2dUIItem>(); }
	/// <summary>
	/// One PlayerPrefsX key per part, each an int pair: index 0 holds the male choice and index 1
	/// the female, as Partes(hombre, mujer) writes them.
	/// </summary>
	static readonly string[] partes = { "Cara", "Ojos", "Boca", "Nariz", "Cejas", "Cabello", "Barba", "Sombrero", "Aretes" };
	static void Partes(int hombre, int mujer) { foreach (string parte in partes) PlayerPrefsX.SetIntArray(parte, new[] { hombre, mujer }); }
	static Sprite Sprite(string path) { return Resources.Load<Sprite>(path); }
	static string Texto(string seccion, string clave) { return (string)Idioma.instance.idioma[seccion][clave]; }

	[Fact]
	public void Job02_Avatar_ChoicesAreKeptAndDrawnOnPlayerZero()
	{
		Host.Spawn<Splash>();
		Host.Step(8.1f);
		Assert.Equal("AvatarScene", Application.loadedLevelName);
		Avatar2 avatar = AvatarScene();
		avatar.Aceptar();
		Assert.Equal(Texto("alerts", "avatar"), DialogManager.Instance.open.message);
		DialogManager.Instance.Answer(true);

		avatar.Mujer(Boton());
		Assert.False(avatar.objBarba.activeSelf);
		foreach (MonoBehaviour part in new MonoBehaviour[] { avatar.tipoCaras, avatar.tipoOjos, avatar.tipoBoca, avatar.tipoNariz, avatar.tipoCeja, avatar.tipoCabello, avatar.tipoBarba, avatar.tipoSombrero, avatar.tipoAretes })
		{
			// Earrings answer to the Arete arrow messages, and every other part to the Cabello
			// ones.
			string flecha = part is TipoAretes ? "Arete" : "Cabello";
			// Right, right, left moves each female index on by one in all (0 → 1 → 2 → 1), which
			// is why every key reads {0, 1} after saving.
			part.SendMessage("Derecha" + flecha, Boton());
			part.SendMessage("Derecha" + flecha, Boton());
			part.SendMessage("Izuierda" + flecha, Boton());
		}
		Color tez = new Color(0.8f, 0.6f, 0.4f, 1), pelo = new Color(0.2f, 0.1f, 0, 1), iris = new Color(0, 0.5f, 0.9f, 1);
		piel.ShowPicker(); pickerPiel.GetComponent<HSVPicker>().AssignColor(tez);
		cabello.ShowPicker(); pickerCabello.GetComponent<HSVPicker>().AssignColor(pelo);
		ojos.ShowPicker(); pickerOjos.GetComponent<HSVPicker>().AssignColor(iris);
		ojos.ShowPicker();
		// Sprites are named by the stored index with two digits, so female Nariz index 1 draws
		// Mujer/Nariz/01.
		Assert.Same(Sprite("Avatar/Mujer/Nariz/01"), avatar.tipoNariz.nariz.sprite);
		Assert.Equal(pelo, cabello.ceja.color);

		avatar.Aceptar();
		Host.Step(0.02f);
		Assert.Equal("Home", Application.loadedLevelName);
		Assert.Equal("avatar", PlayerPrefs.GetString("Avatar1"));
		Assert.Equal(1, PlayerPrefs.GetInt("Sexo"));
		foreach (string parte in partes)
			Assert.Equal(new[] { 0, 1 }, PlayerPrefsX.GetIntArray(parte));

		// Jugador1 is drawn from the saved prefs: face and nose both take the skin colour, and
		// earrings come from a folder with no sex in its path.
		LoadAvatar jugador = Host.Spawn<LoadAvatar>("Jugador1");
		Host.Step(0.02f);
		Assert.Same(Sprite("Avatar/Mujer/Cara/01"), jugador.cara.sprite);
		Assert.Same(Sprite("Avatar/Mujer/Cejas/01"), jugador.cejas.sprite);
		Assert.Same(Sprite("Avatar/Aretes/01"), jugador.aretes.sprite);
		Assert.Equal(tez, jugador.cara.color);
		Assert.Equal(tez, jugador.nariz.color);
		Assert.Equal(pelo, jugador.cabello.color);
		Assert.Equal(iris, jugador.ojos.color);
		Assert.Equal(new Vector3(-0.172f, 0.339f, 0), jugador.cabello.transform.localPosition);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void Job03_Age_RefusesAnEmptyNicknameThenKeepsNickAndAge()
	{
		Host.Spawn<Metricas>("Metricas");
		Age age = Host.Spawn<Age>(null, "PopAge");
		age.popAvatar.SetActive(false);
		Host.Step(0.02f);
		Assert.Equal(Texto("titles", "tituloAge"), age.txtTitulo.text);
		age.Aceptar();
		Assert.Equal(Texto("alerts", "apodo"), DialogManager.Instance.open.message);
		DialogManager.Instance.Answer(true);
		Assert.False(PlayerPrefs.HasKey("Nick"));

		age.txtNickName.Text = "Pepe10";
		// Miniscula lower-cases the box, which is why Pepe10 is stored as pepe10.
		age.Miniscula(age.txtNickName);
		age.txtAge.Text = "25";
		age.Aceptar();
		Host.Step(0.2f);
		Assert.Equal("pepe10", PlayerPrefs.GetString("Nick"));
		Assert.Equal("25", PlayerPrefs.GetString("Age"));
		Assert.True(age.popAvatar.activeSelf);
		// A destroyed contenedor converts to false, as any destroyed Unity object does.
		Assert.False(age.contenedor);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void Selectors_WrapAroundAndKeepEachSexOwnChoice()
	{
		// Sexo 1 makes the female entry the active one, and Partes(3, 5) seeds male 3 and female 5
		// for every part.
		PlayerPrefs.SetInt("Sexo", 1);
		Partes(3, 5);
		Avatar2 avatar = AvatarScene();
		// Only the active entry moves, so {3, 5} becomes {3, 6} and is drawn as Mujer/Cejas/06.
		avatar.tipoCeja.DerechaCabello(Boton());
		Assert.Equal(new[] { 3, 6 }, PlayerPrefsX.GetIntArray("Cejas"));
		Assert.Same(Sprite("Avatar/Mujer/Cejas/06"), avatar.tipoCeja.cejas.sprite);
		avatar.Hombre(Boton());
		Assert.Same(Sprite("Avatar/Hombre/Cejas/03"), avatar.tipoCeja.cejas.sprite);
		Assert.Same(Sprite("Avatar/Hombre/Nariz/03"), avatar.tipoNariz.nariz.sprite);

		// These are set before Restart and are still read by the rebuilt scene; only the male
		// entry is 0, and the arrows below move only that entry.
		PlayerPrefsX.SetIntArray("Nariz", new[] { 0, 5 });
		PlayerPrefsX.SetIntArray("Aretes", new[] { 0, 5 });
		Restart();
		avatar = AvatarScene();
		// Left from 0 wraps to the last sheet entry, Host.SheetSize - 1, and right from there
		// wraps back to 0; earrings wrap the same way through their own arrow.
		avatar.tipoNariz.IzuierdaCabello(Boton());
		Assert.Equal(new[] { Host.SheetSize - 1, 5 }, PlayerPrefsX.GetIntArray("Nariz"));
		avatar.tipoNariz.DerechaCabello(Boton());
		Assert.Equal(new[] { 0, 5 }, PlayerPrefsX.GetIntArray("Nariz"));
		avatar.tipoAretes.IzuierdaArete(Boton());
		Assert.Equal(new[] { Host.SheetSize - 1, 5 }, PlayerPrefsX.GetIntArray("Aretes"));
	}

	[Fact]
	public void Avatar_AnOpenPickerHoldsTheArrowsAndAFirstAvatarNeedsTwoEdits()
	{
		Partes(0, 0);
		Avatar2 avatar = AvatarScene();
		piel.ShowPicker();
		avatar.tipoBoca.DerechaCabello(Boton());
		Assert.Equal(new[] { 0, 0 }, PlayerPrefsX.GetIntArray("Boca"));
		// Opening the hair picker closes the skin one, and calling it again closes the hair
		// picker, so the next arrow counts.
		cabello.ShowPicker();
		Assert.False(pickerPiel.activeSelf);
		cabello.ShowPicker();
		avatar.tipoBoca.DerechaCabello(Boton());
		// A new avatar with a single edit still gets a dialog and no Avatar1; after a second edit,
		// Aceptar saves without one.
		avatar.Aceptar();
		Assert.NotNull(DialogManager.Instance.open);
		Assert.False(PlayerPrefs.HasKey("Avatar1"));
		DialogManager.Instance.Answer(true);
		avatar.tipoBoca.DerechaCabello(Boton());
		avatar.Aceptar();
		Assert.Null(DialogManager.Instance.open);
		Assert.True(PlayerPrefs.HasKey("Avatar1"));

		Restart();
		avatar = AvatarScene();
		avatar.Aceptar();
		Host.Step(0.02f);
		Assert.Equal("Home", Application.loadedLevelName);
	}

	[Fact]
	public void Avatar_EditedInHomeRedrawsPlayerZeroAndRenamesThroughPopAge()
	{
		Partes(0, 0);
		PlayerPrefs.SetString("Avatar1", "avatar");
		Application.LoadLevel("Home");
		Host.Step(0.02f);
		LoadAvatar jugador = Host.Spawn<LoadAvatar>("Jugador1");
		tk2dTextMesh nick = Host.Spawn<tk2dTextMesh>("NickName");
		Avatar2 avatar = AvatarScene();
		// uNickName opens an Age pop-up, found by type after a step; its Aceptar writes the
		// lower-cased nick to the NickName text mesh and to the screen's own nick text.
		avatar.uNickName();
		Host.Step(0.02f);
		Age pop = Object.FindObjectOfType<Age>();
		pop.txtNickName.Text = "Luis";
		pop.Miniscula(pop.txtNickName);
		pop.txtAge.Text = "30";
		pop.Aceptar();
		Assert.Equal("luis", nick.text);
		Assert.Equal("luis", avatar.txtNickName.text);

		// Male Boca goes 0 → 1, so Jugador1 is redrawn with Hombre/Boca/01, and both the screen
		// and the pop-up are destroyed.
		avatar.tipoBoca.DerechaCabello(Boton());
		avatar.Aceptar();
		Host.Step(0.02f);
		Assert.Same(Sprite("Avatar/Hombre/Boca/01"), jugador.boca.sprite);
		Assert.False(avatar);
		Assert.False(pop);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void OlderAvatar_PagesByFourPicksAnItemAndNeedsANick()
	{
		Avatar avatar = Host.Spawn<Avatar>();
		Host.Step(0.02f);
		// One page to the right, the item named 3 stores TipoCara 6 and draws Avatar/Cara/6, a
		// name without padding.
		avatar.Derecha();
		avatar.ItemSelected(Host.Spawn<tk2dUIItem>(null, "3"));
		Assert.Equal(6, PlayerPrefs.GetInt("TipoCara"));
		Assert.Same(Sprite("Avatar/Cara/6"), avatar.rostro.sprite);
		// A one-letter nick loads no level; a four-letter one is stored and goes Home.
		avatar.txtNickName.Text = "x";
		avatar.Aceptar();
		Host.Step(0.02f);
		Assert.Equal("", Application.loadedLevelName);
		avatar.txtNickName.Text = "pepe";
		avatar.Aceptar();
		Host.Step(0.02f);
		Assert.Equal("pepe", PlayerPrefs.GetString("Nick"));
		Assert.Equal("Home", Application.loadedLevelName);
		Assert.Empty(Host.errors);
	}
}
