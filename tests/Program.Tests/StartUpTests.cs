/*
 * Tests the Splash start-up sequence through Host steps. A first run writes default PlayerPrefs,
 * with the language taken from the system setting, and loads AvatarScene after about eight
 * seconds; a later run on the same prefs file goes Home and keeps the stored mute flag. On Android
 * the expansion file is checked first: with no folder an error dialog opens, with an empty folder
 * a download is requested and Splash reloads once the file appears, and with the file present
 * start-up goes on without a request.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartUpTests : Scene
{
	[Fact]
	public void Job01_StartUp_FirstRunWritesDefaultsAndOpensTheAvatarScene()
	{
		// French as the system language is stored as Idioma 3.
		Application.systemLanguage = SystemLanguage.French;
		Splash splash = Host.Spawn<Splash>();
		Host.Step(1);
		Assert.Equal(800, PlayerPrefs.GetInt("Points"));
		Assert.Equal(1, PlayerPrefs.GetInt("Master"));
		Assert.Equal(3, PlayerPrefs.GetInt("Idioma"));
		Assert.Equal(new[] { 0, 0 }, PlayerPrefsX.GetIntArray("Nariz"));
		Assert.Equal(new Color(1, 1, 1, 1), PlayerPrefsX.GetColor("ColorPiel"));
		Assert.Equal(new Vector3(0.35f, 0.75f, 0.9f), PlayerPrefsX.GetVector3("ConfigColorPiel"));
		Assert.Equal(1, PlayerPrefs.GetInt("SoundMusic"));
		Assert.True(splash.sonidoBling.isPlaying);
		Assert.Equal("", Application.loadedLevelName);
		Host.Step(7.1f);
		Assert.Equal("AvatarScene", Application.loadedLevelName);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void Job01_StartUp_SecondRunGoesHomeAndKeepsTheMuteState()
	{
		Host.Spawn<Splash>();
		Host.Step(9);
		PlayerPrefs.SetInt("Avatar1", 1);
		PlayerPrefs.SetInt("SoundMusic", 0);
		PlayerPrefs.SetInt("Points", 50);
		// Restart keeps the prefs file, so the saved Avatar1, mute flag and points carry into the
		// second run.
		Restart();
		Host.Spawn<Splash>();
		Host.Step(9);
		Assert.Equal("Home", Application.loadedLevelName);
		Assert.True(SoundManager.IsMusicMuted());
		Assert.False(SoundManager.IsSFXMuted());
		Assert.Equal(50, PlayerPrefs.GetInt("Points"));
	}

	[Fact]
	public void Job01_StartUp_AndroidChecksTheExpansionFileFirst()
	{
		Application.platform = RuntimePlatform.Android;
		Host.Spawn<Splash>();
		Host.Step(8.1f);
		Assert.Equal("Error", DialogManager.Instance.open.title);
		Assert.Equal("", Application.loadedLevelName);

		Host.Reset(prefsFile);
		Application.platform = RuntimePlatform.Android;
		string folder = Directory.CreateTempSubdirectory().FullName;
		GooglePlayDownloader.expansionFolder = folder;
		Host.Spawn<Splash>();
		Host.Step(9);
		Assert.Equal(1, GooglePlayDownloader.fetchRequests);
		Assert.Equal("", Application.loadedLevelName);
		File.WriteAllText(Path.Combine(folder, "main.1." + GooglePlayDownloader.packageName + ".obb"), "obb");
		Host.Step(2);
		Assert.Equal("Splash", Application.loadedLevelName);

		Host.Reset(prefsFile);
		Application.platform = RuntimePlatform.Android;
		GooglePlayDownloader.expansionFolder = folder;
		Host.Spawn<Splash>();
		Host.Step(8.1f);
		Assert.Equal("AvatarScene", Application.loadedLevelName);
		Assert.Equal(0, GooglePlayDownloader.fetchRequests);
	}
}
