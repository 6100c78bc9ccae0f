// Stand-in for the SMGameEnvironment screen-manager plugin: LoadScreen loads the scene by name.
using UnityEngine;

public class SMGameEnvironment
{
	public class ScreenManager { public void LoadScreen(string name) { Application.LoadLevel(name); } }
	static readonly SMGameEnvironment instance = new SMGameEnvironment();
	public static SMGameEnvironment Instance { get { return instance; } }
	public readonly ScreenManager SceneManager = new ScreenManager();
}
