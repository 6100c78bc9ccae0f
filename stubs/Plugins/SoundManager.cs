// Stand-in for the SoundManagerPro plugin: keeps the music and effects mute state and the volume,
// and records every sound it is asked to play (no audio here).
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// MuteMusic and MuteSFX toggle their flags rather than set them, and Host.Resets clears the flags,
/// the volume and both records. An effect played by name gets a throwaway object, destroyed a
/// second later, whose AudioSource takes the current mute and volume. The per-object overload
/// records looping effects in playing until StopSFXObject removes them.
/// </summary>
public enum SoundDuckingSetting { DoNotDuck, OnlyDuckMusic, OnlyDuckSFX, DuckAll }

public static class SoundManager
{
	public delegate void SongCallBack();
	static bool musicMuted, sfxMuted;
	static float volume = 1;
	/// <summary>Every effect and connection asked for, in order, for the host to read.</summary>
	public static readonly List<string> played = new List<string>();
	/// <summary>Objects that hold a looping effect.</summary>
	public static readonly Dictionary<GameObject, string> playing = new Dictionary<GameObject, string>();
	static SoundManager() { Host.Resets += () => { musicMuted = sfxMuted = false; volume = 1; played.Clear(); playing.Clear(); }; }

	public static bool IsMusicMuted() { return musicMuted; }
	public static bool IsSFXMuted() { return sfxMuted; }
	public static void MuteMusic() { musicMuted = !musicMuted; }
	public static void MuteSFX() { sfxMuted = !sfxMuted; }
	public static void SetVolume(float v) { volume = v; }
	public static void StopMusic() { played.Add("StopMusic"); }
	public static void PlayConnection(string name, bool immediately) { played.Add(name); }
	public static void PlayConnection(string name, bool immediately, int level) { played.Add(name); }
	/// <summary>A clip picked from a named group (a blank placeholder named after the group).</summary>
	public static AudioClip LoadFromGroup(string group) { return Resources.Load<AudioClip>("SFX/" + group); }

	static AudioSource Play(string name)
	{
		played.Add(name);
		GameObject go = new GameObject("SFX " + name);
		Object.Destroy(go, 1);
		AudioSource s = go.AddComponent<AudioSource>();
		s.mute = sfxMuted;
		s.volume = volume;
		s.Play();
		return s;
	}
	public static AudioSource PlaySFX(string name) { return Play(name); }
	public static AudioSource PlaySFX(AudioClip clip) { return Play(clip == null ? "" : clip.name); }
	public static AudioSource PlaySFX(string name, bool looping, float delay = 0f, float volume = float.MaxValue, float pitch = float.MaxValue, Vector3 location = default(Vector3), SongCallBack runOnEndFunction = null, SoundDuckingSetting duckingSetting = SoundDuckingSetting.DoNotDuck, float duckVolume = 0f, float duckPitch = 1f) { return Play(name); }
	public static AudioSource PlaySFX(AudioClip clip, bool looping, float delay = 0f, float volume = float.MaxValue, float pitch = float.MaxValue, Vector3 location = default(Vector3), SongCallBack runOnEndFunction = null, SoundDuckingSetting duckingSetting = SoundDuckingSetting.DoNotDuck, float duckVolume = 0f, float duckPitch = 1f) { return PlaySFX(clip); }
	public static AudioSource PlaySFX(GameObject obj, string name, bool looping = false, float delay = 0f, float volume = float.MaxValue, float pitch = float.MaxValue, SongCallBack runOnEndFunction = null, SoundDuckingSetting duckingSetting = SoundDuckingSetting.DoNotDuck, float duckVolume = 0f, float duckPitch = 1f)
	{
		played.Add(name);
		if (obj != null && looping) playing[obj] = name;
		AudioSource s = obj == null ? null : obj.GetComponent<AudioSource>() ?? obj.AddComponent<AudioSource>();
		if (s != null) { s.mute = sfxMuted; s.loop = looping; s.Play(); }
		return s;
	}
	public static void StopSFXObject(GameObject obj)
	{
		if (obj == null) return;
		playing.Remove(obj);
		AudioSource s = obj.GetComponent<AudioSource>();
		if (s != null) s.Stop();
	}
}
