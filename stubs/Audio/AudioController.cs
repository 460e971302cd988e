// Stands in for the audio toolkit (AudioController, AudioItem, AudioObject, SingletonMonoBehaviour<T>): no sound, but it keeps what is playing and prints each act.
using System.Collections.Generic;
using UnityEngine;

public abstract class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	static T instance;

	// The instance that registered on Awake; null when there is none or it was destroyed.
	public static T Instance { get { return instance; } }

	protected virtual void Awake() { instance = this as T; }
}

public class AudioItem
{
	public float Volume = 1f;
}

public class AudioObject { }

public class AudioController : SingletonMonoBehaviour<AudioController>
{
	const float SoundLength = 1f;	// a sound plays this long (game time) unless stopped

	static readonly Dictionary<string, float> sounds = new Dictionary<string, float>();	// id -> audio time it ends
	static readonly Dictionary<string, AudioItem> items = new Dictionary<string, AudioItem>();
	static string music;	// null when no music plays
	static float pausedAt = -1f;	// Time.time of PauseAll, -1 when not paused
	static float pausedFor;	// game time spent paused, which the sounds don't count
	static int world;	// the engine's world this state belongs to

	// Audio time: game time less the time spent paused. A new world starts silent.
	static float Now()
	{
		float t = Time.time;
		if (world != StandIn.Engine.World) {
			sounds.Clear();
			items.Clear();
			music = null;
			pausedAt = -1f;
			pausedFor = 0f;
		}
		world = StandIn.Engine.World;
		return (pausedAt >= 0f ? pausedAt : t) - pausedFor;
	}

	public static AudioObject Play(string audioID)
	{
		sounds[audioID] = Now() + SoundLength;
		StandIn.Engine.Print("[audio] play " + audioID);
		return new AudioObject();
	}

	public static bool Stop(string audioID)
	{
		bool playing = IsPlaying(audioID);
		sounds.Remove(audioID);
		if (music == audioID) music = null;
		if (playing) StandIn.Engine.Print("[audio] stop " + audioID);
		return playing;
	}

	// Replaces the music playing, if any; music plays until replaced or stopped.
	public static AudioObject PlayMusic(string audioID)
	{
		Now();
		music = audioID;
		StandIn.Engine.Print("[audio] music " + audioID);
		return new AudioObject();
	}

	public static bool StopMusic() { return StopMusic(0f); }

	// The music stops at once; there is no sound to fade.
	public static bool StopMusic(float fadeOut)
	{
		Now();
		if (music == null) return false;
		music = null;
		StandIn.Engine.Print("[audio] music stop");
		return true;
	}

	// Paused audio still counts as playing: it goes on when unpaused.
	public static bool IsPlaying(string audioID)
	{
		float end;
		float now = Now();
		return music == audioID || (sounds.TryGetValue(audioID, out end) && end > now);
	}

	public static AudioItem GetAudioItem(string audioID)
	{
		Now();
		AudioItem item;
		if (!items.TryGetValue(audioID, out item)) items[audioID] = item = new AudioItem();
		return item;
	}

	public static void PauseAll(float fadeOut)
	{
		Now();
		if (pausedAt < 0f) pausedAt = Time.time;
		StandIn.Engine.Print("[audio] pause all");
	}

	public static void UnpauseAll(float fadeIn)
	{
		Now();
		if (pausedAt >= 0f) {
			pausedFor += Time.time - pausedAt;
			pausedAt = -1f;
		}
		StandIn.Engine.Print("[audio] unpause all");
	}
}
