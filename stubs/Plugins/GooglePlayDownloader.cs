// Stand-in for the Google Play OBB downloader plugin: the expansion folder is a host setting, the main
// OBB path is the file if it is there, FetchOBB only records the request (no store here).
using System.IO;
using UnityEngine;

public static class GooglePlayDownloader
{
	/// <summary>Host setting: the expansion files folder (null: no storage available).</summary>
	public static string expansionFolder;
	public static string packageName = "com.program.headsoccer";
	public static int version = 1;
	/// <summary>How many times the game asked to download.</summary>
	public static int fetchRequests;
	static GooglePlayDownloader() { Host.Resets += () => { expansionFolder = null; fetchRequests = 0; }; }

	public static string GetExpansionFilePath() { return expansionFolder; }
	static string Obb(string kind, string expansionFilePath)
	{
		if (expansionFilePath == null) return null;
		string path = Path.Combine(expansionFilePath, kind + "." + version + "." + packageName + ".obb");
		return File.Exists(path) ? path : null;
	}
	public static string GetMainOBBPath(string expansionFilePath) { return Obb("main", expansionFilePath); }
	public static string GetPatchOBBPath(string expansionFilePath) { return Obb("patch", expansionFilePath); }
	public static void FetchOBB() { fetchRequests++; Debug.Log("FetchOBB"); }
}
