// Stand-in for the engine's runtime services: the game clock, input, screen, application,
// console, PlayerPrefs (kept in a plain file), Ping, yield instructions, and the plain
// components that only hold what the player sees or hears (Camera, Canvas, Animator,
// SpriteRenderer, ParticleSystem, AudioSource). Called members only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EngineStandIn;

namespace UnityEngine {

	public static class Time {
		/// <summary>Game seconds since the start, scaled by timeScale.</summary>
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
		/// <summary>Real seconds since the start, whatever timeScale is.</summary>
		public static float realtimeSinceStartup { get; internal set; }
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;
	}

	public enum KeyCode { None = 0, Escape = 27 }

	public static class Input {
		internal static readonly HashSet<string> buttonsDown = new HashSet<string>();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetButtonDown(string buttonName) { return buttonsDown.Contains(buttonName); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		internal static void endFrame() { buttonsDown.Clear(); keysDown.Clear(); }
	}

	public static class Screen {
		public static int width { get; internal set; } = 1920;
		public static int height { get; internal set; } = 1080;
	}

	public enum RuntimePlatform { LinuxPlayer = 13, Android = 11 }

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		/// <summary>Only records the address; nothing is opened.</summary>
		public static void OpenURL(string url) { Host.write("open URL " + url); }
		/// <summary>Only records the request.</summary>
		public static void Quit() { Host.write("application quit"); }
	}

	public static class Debug {
		public static void Log(object message) { Host.write("log: " + message); }
	}

	/// <summary>Keeps its values in a plain file so they outlive a restart; the file is PLAYERPREFS_PATH or playerprefs.txt.</summary>
	public static class PlayerPrefs {
		public static string path = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "playerprefs.txt";
		static Dictionary<string, string> values;
		static string loadedFrom;

		static Dictionary<string, string> store() {
			if (values == null || loadedFrom != path) {
				loadedFrom = path;
				values = File.Exists(path)
					? File.ReadAllLines(path).Where(l => l.Contains('=')).ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1))
					: new Dictionary<string, string>();
			}
			return values;
		}
		static void set(string key, string value) {
			store()[key] = value;
			File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
		}

		public static int GetInt(string key, int defaultValue = 0) { return store().TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue; }
		public static void SetInt(string key, int value) { set(key, value.ToString()); }
		public static string GetString(string key, string defaultValue = "") { return store().TryGetValue(key, out string v) ? v : defaultValue; }
		public static void DeleteAll() { store().Clear(); File.Delete(path); }
	}

	/// <summary>Sends nothing: no reply ever comes.</summary>
	public class Ping {
		public Ping(string address) { }
		public bool isDone { get { return false; } }
	}

	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	/// <summary>Waits real seconds, so it also ends while timeScale is 0.</summary>
	public class WaitForSecondsRealtime : YieldInstruction {
		internal readonly float seconds;
		public WaitForSecondsRealtime(float time) { seconds = time; }
	}
	public class WaitForEndOfFrame : YieldInstruction { }
	public class AsyncOperation : YieldInstruction {
		public bool isDone { get; internal set; }
	}

	public class Sprite : Object {
		/// <summary>A blank sprite standing for art.</summary>
		public Sprite(string name) { this.name = name; }
	}

	public class Camera : Behaviour {
		public float orthographicSize = 5f;
		/// <summary>World to pixels for an orthographic camera centred on its position.</summary>
		public Vector3 WorldToScreenPoint(Vector3 p) {
			float ppu = Screen.height / (2 * orthographicSize);
			return new Vector3(Screen.width / 2f + (p.x - transform.position.x) * ppu, Screen.height / 2f + (p.y - transform.position.y) * ppu, p.z);
		}
	}

	public class Canvas : Behaviour { }

	public class CanvasGroup : Component {
		public float alpha = 1f;
	}

	/// <summary>Holds the state it was told to play; animation events come from the host.</summary>
	public class Animator : Behaviour {
		public string state = "";
		public void Play(string stateName) {
			if (state != stateName) Host.notice(this, "plays " + (stateName == "" ? "its default state" : stateName));
			state = stateName;
		}
		public void SetTrigger(string trigger) { Host.notice(this, "trigger " + trigger); }
	}

	public class Renderer : Component {
		bool shown = true;
		public bool enabled {
			get { return shown; }
			set { if (shown != value) Host.notice(this, value ? "drawn" : "not drawn"); shown = value; }
		}
	}

	public class SpriteRenderer : Renderer {
		Sprite current;
		public Sprite sprite {
			get { return current; }
			set { if (current != value) Host.notice(this, "sprite " + (value ? value.name : "none")); current = value; }
		}
	}

	public class ParticleSystem : Component {
		public bool isPlaying;
		public void Play() { if (!isPlaying) Host.notice(this, "particles on"); isPlaying = true; }
		public void Stop() { if (isPlaying) Host.notice(this, "particles off"); isPlaying = false; }
	}

	public class AudioSource : Behaviour {
		public bool isPlaying;
		public void Play() { isPlaying = true; Host.notice(this, "sound"); }
		public void Stop() { if (isPlaying) Host.notice(this, "sound stops"); isPlaying = false; }
	}
}
