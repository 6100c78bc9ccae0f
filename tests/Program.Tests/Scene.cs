// Test helpers: each test starts from an empty world with its own PlayerPrefs, as the host would.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Tests share the static Host and PlayerPrefs, so parallel runs are disabled.
/// </summary>
public abstract class Scene : IDisposable
{
	/// <summary>
	/// A file of its own per test keeps saved prefs from leaking between tests.
	/// </summary>
	protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
	/// <summary>
	/// The fixed seed makes rival draws repeatable.
	/// </summary>
	protected Scene() { Host.Reset(prefsFile); UnityEngine.Random.InitState(7); Idioma.instance.updateIdioma(); }
	public void Dispose() { File.Delete(prefsFile); }

	/// <summary>Ends the run, no script having failed in it, and starts the game again on the same PlayerPrefs file.</summary>
	protected void Restart() { Assert.Empty(Host.errors); PlayerPrefs.Save(); Host.Reset(prefsFile); }
}
