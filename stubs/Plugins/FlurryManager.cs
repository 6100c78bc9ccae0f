// Stand-in for the Flurry analytics plugin: analytics is not rebuilt, each event is only recorded.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class FlurryManager
{
	public static readonly List<string> events = new List<string>();
	static FlurryManager() { Host.Resets += () => events.Clear(); }
	public static void logEvent(string name) { events.Add(name); }
	public static void logEvent(string name, Hashtable parameters) { events.Add(name); }
}
