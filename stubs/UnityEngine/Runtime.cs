// Stand-in for Unity (UnityEngine): time, input, the application, saved prefs, resources, the
// log and the Social sign-in stand-in, with only the members that the game's scripts use.
// Not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		internal static double now;
		internal static float delta;
		public static float time { get { return (float)now; } }
		public static float deltaTime { get { return delta; } }
		public static float timeScale { get; set; } = 1;
	}

	public enum KeyCode { Escape }
	public enum TouchPhase { Began, Moved, Ended }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	// Touches follow the mouse, as on a phone: one finger, the mouse's button 0.
	public static class Input
	{
		internal static TouchPhase? phase;
		internal static Vector2 pointer;
		internal static KeyCode? down, up;

		public static bool GetKeyDown(KeyCode key) { return down == key; }
		public static bool GetKeyUp(KeyCode key) { return up == key; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && phase == TouchPhase.Began; }
		public static bool GetMouseButton(int button) { return button == 0 && (phase == TouchPhase.Began || phase == TouchPhase.Moved); }
		public static bool GetMouseButtonUp(int button) { return button == 0 && phase == TouchPhase.Ended; }
		public static Vector3 mousePosition { get { return pointer; } }
		public static int touchCount { get { return phase == null ? 0 : 1; } }
		public static Touch[] touches { get { return phase == null ? new Touch[0] : new[] { GetTouch(0) }; } }
		public static Touch GetTouch(int index) { return new Touch { phase = phase.Value, position = pointer }; }
	}

	public enum RuntimePlatform { WindowsEditor, IPhonePlayer, Android }

	public static class Application
	{
		public static RuntimePlatform platform { get { return Engine.Platform; } }
		public static int loadedLevel { get { return Engine.Current; } }
		public static void LoadLevel(int index) { Engine.pending = index; }
		public static void LoadLevel(string name) { Engine.pending = Array.IndexOf(Engine.SceneNames, name); }
		public static void Quit() { Engine.Quitting = true; }
	}

	// Kept in the file that Engine.Begin is given; with no path, in memory only.
	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> values = new Dictionary<string, int>();
		internal static string path;

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key) { return values.TryGetValue(key, out int v) ? v : 0; }

		public static void SetInt(string key, int value)
		{
			values[key] = value;
			if (path != null) File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
		}

		internal static void Open(string file)
		{
			path = file;
			values.Clear();
			if (file == null || !File.Exists(file)) return;
			foreach (string line in File.ReadAllLines(file))
			{
				int cut = line.LastIndexOf('=');
				if (cut > 0) values[line.Substring(0, cut)] = int.Parse(line.Substring(cut + 1));
			}
		}
	}

	// A prefab that the start registers under a path, else a TextAsset from the Resources folder
	// beside the program ("numbers" is Resources/numbers.xml).
	public static class Resources
	{
		internal static Dictionary<string, Object> prefabs = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			if (prefabs.TryGetValue(path, out Object o)) return o;
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			return file == null ? null : new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
		}

		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	// Sign-in stand-in: signs in at once, keeps what is reported and prints it when a view opens.
	public static class Social
	{
		internal static Dictionary<string, List<long>> scores = new Dictionary<string, List<long>>();
		internal static List<string> achievements = new List<string>();

		public static LocalUser localUser { get; } = new LocalUser();

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!scores.ContainsKey(board)) scores[board] = new List<long>();
			scores[board].Add(score);
			Debug.Log("Social: score " + score + " posted to " + board);
			callback(true);
		}

		public static void ReportProgress(string achievement, double progress, Action<bool> callback)
		{
			if (progress >= 100 && !achievements.Contains(achievement))
			{
				achievements.Add(achievement);
				Debug.Log("Social: achievement " + achievement + " unlocked");
			}
			callback(true);
		}

		public static void ShowLeaderboardUI()
		{
			Debug.Log("Social: leaderboards" + (scores.Count == 0 ? " (empty)" : ""));
			foreach (string board in scores.Keys) ShowBoard(board);
		}

		internal static void ShowBoard(string board)
		{
			List<long> list = scores.TryGetValue(board, out List<long> l) ? l : new List<long>();
			Debug.Log("Social: " + board + ": " + (list.Count == 0 ? "no scores" : string.Join(", ", list.OrderByDescending(s => s))));
		}

		public static void ShowAchievementsUI()
		{
			Debug.Log("Social: achievements unlocked: " + (achievements.Count == 0 ? "none" : string.Join(", ", achievements)));
		}
	}

	public class LocalUser
	{
		public void Authenticate(Action<bool> callback) { callback(true); }
	}
}
