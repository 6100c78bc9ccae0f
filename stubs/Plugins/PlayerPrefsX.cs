// Stand-in for the PlayerPrefsX script: int arrays, colours and vectors really kept in PlayerPrefs (as text).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX
{
	/// <summary>
	/// Values are kept as text joined with '|' in invariant culture, whereas PlayerPrefsX packs
	/// them into Base64 strings.
	/// </summary>
	static string Join(params float[] v) { return string.Join("|", v.Select(f => f.ToString("R", CultureInfo.InvariantCulture))); }
	static float[] Floats(string key, int n)
	{
		string s = PlayerPrefs.GetString(key, "");
		float[] v = s == "" ? new float[0] : s.Split('|').Select(p => float.Parse(p, CultureInfo.InvariantCulture)).ToArray();
		return v.Length == n ? v : new float[n];
	}

	public static bool SetIntArray(string key, int[] values) { PlayerPrefs.SetString(key, string.Join("|", values)); return true; }
	public static int[] GetIntArray(string key)
	{
		string s = PlayerPrefs.GetString(key, "");
		return s == "" ? new int[0] : s.Split('|').Select(int.Parse).ToArray();
	}

	public static bool SetColor(string key, Color c) { PlayerPrefs.SetString(key, Join(c.r, c.g, c.b, c.a)); return true; }
	public static Color GetColor(string key) { float[] v = Floats(key, 4); return new Color(v[0], v[1], v[2], v[3]); }

	public static bool SetVector3(string key, Vector3 v) { PlayerPrefs.SetString(key, Join(v.x, v.y, v.z)); return true; }
	public static Vector3 GetVector3(string key) { float[] v = Floats(key, 3); return new Vector3(v[0], v[1], v[2]); }
}
