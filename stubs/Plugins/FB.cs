// Stand-in for the Facebook SDK for Unity (FB): sign-in is not rebuilt here. It is never signed in: a sign-in
// request is refused, and graph, feed (share) and app-request (invite) calls answer with the error a signed-out
// call gets. Each call is recorded for the host.
using System.Collections.Generic;
using UnityEngine;

public delegate void InitDelegate();
public delegate void FacebookDelegate(FBResult result);
public enum HttpMethod { GET, POST, DELETE }

/// <summary>The answer to a call: Error set when it failed, Text the JSON body otherwise.</summary>
public class FBResult
{
	public string Error;
	public string Text = "";
	public FBResult(string text, string error) { Text = text; Error = error; }
}

public static class FB
{
	/// <summary>Every call made, in order ("Init", "Login ...", "API ...", "Feed ...", "AppRequest ..."), for the host to read.</summary>
	public static readonly List<string> calls = new List<string>();
	static bool initialized;
	static FB() { Host.Resets += () => { calls.Clear(); initialized = false; }; }

	public static bool IsInitialized { get { return initialized; } }
	public static bool IsLoggedIn { get { return false; } }
	public static string UserId { get { return ""; } }

	public static void Init(InitDelegate onInitComplete)
	{
		calls.Add("Init");
		initialized = true;
		if (onInitComplete != null) onInitComplete();
	}

	/// <summary>A sign-in request: refused.</summary>
	public static void Login(string scope, FacebookDelegate callback)
	{
		calls.Add("Login " + scope);
		Debug.Log("Facebook: sign-in refused");
		Answer(callback, "User cancelled login");
	}

	/// <summary>A graph call: signed out, it fails.</summary>
	public static void API(string query, HttpMethod method, FacebookDelegate callback)
	{
		calls.Add("API " + query);
		Answer(callback, "An active access token must be used to query information about the current user.");
	}

	/// <summary>A share to the feed: signed out, it fails.</summary>
	public static void Feed(string link, string linkName, FacebookDelegate callback)
	{
		calls.Add("Feed " + link);
		Answer(callback, "An active access token must be used to share.");
	}

	/// <summary>An invitation to friends: signed out, it fails.</summary>
	public static void AppRequest(string message, string title, FacebookDelegate callback)
	{
		calls.Add("AppRequest " + message);
		Answer(callback, "An active access token must be used to send requests.");
	}

	static void Answer(FacebookDelegate callback, string error)
	{
		if (callback != null) callback(new FBResult("", error));
	}
}
