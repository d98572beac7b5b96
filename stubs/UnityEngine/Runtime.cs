// Stand-in for the Unity engine's runtime services (Time, Input, Screen, Application, PlayerPrefs,
// Debug, sound and blank art): not Unity. There is no sound device and no renderer: a sound prints
// one line, and art has a size and nothing else.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;

		/// <summary>The frame's length in seconds, scaled by timeScale.</summary>
		public static float deltaTime { get { return Engine.frameTime * timeScale; } }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
	}

	/// <summary>Set by the host through Engine; the button edges are true on their frame only.</summary>
	public static class Input
	{
		internal static bool down, up;
		internal static Touch[] touches = new Touch[0];

		public static Vector3 mousePosition { get; internal set; }

		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }

		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }

		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch(int index) { return touches[index]; }

		/// <summary>The device's tilt, as the host sets it.</summary>
		public static Vector3 acceleration { get; set; }
	}

	public static class Screen
	{
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
	}

	public enum RuntimePlatform { LinuxPlayer }

	public static class Application
	{
		public static int targetFrameRate;

		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		public static int loadedLevel { get; internal set; } = -1;

		public static string loadedLevelName { get; internal set; } = "";

		/// <summary>Queues the load for the start of the next frame; a scene with no builder is an error and nothing loads.</summary>
		public static void LoadLevel(string name)
		{
			Engine.QueueLoad(Engine.scenes.IndexOf(name), name);
		}

		public static void LoadLevel(int index)
		{
			Engine.QueueLoad(index, "#" + index);
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL " + url);
		}
	}

	/// <summary>Kept in memory; an unset key reads as 0.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : 0; }

		public static void SetInt(string key, int value) { values[key] = value; }

		public static float GetFloat(string key) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : 0f; }

		public static void SetFloat(string key, float value) { values[key] = value; }

		public static void DeleteAll() { values.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}

	public class Sprite : Object
	{
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite();
		}
	}

	public sealed class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public enum AudioRolloffMode { Logarithmic, Linear }

	/// <summary>No device: Play and PlayOneShot print a line naming the clip.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool playOnAwake = true;
		public float volume = 1f;
		public float pitch = 1f;
		public AudioRolloffMode rolloffMode;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Console.WriteLine("[sound] " + (clip == null ? "none" : clip.name) + (loop ? " (loop)" : ""));
		}

		public void PlayOneShot(AudioClip clip)
		{
			Console.WriteLine("[sound] " + (clip == null ? "none" : clip.name));
		}

		public void Stop() { isPlaying = false; }

		public void Pause() { isPlaying = false; }
	}
}
