// The start: plays the Unity player's part for the game's scripts. It builds the scenes in code
// (Scenes.cs), steps frames and reads one command a line from standard input:
//   click NAME | touch X,Y [X,Y ...] | key NAME | wait SECONDS | look
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main()
	{
		// The prefs file lives in the working directory, so each run started from the same folder
		// sees the preferences the last one saved.
		Shell.Boot(Path.Combine(Directory.GetCurrentDirectory(), "prefs.txt"));
		string line;
		// Engine.Quitting is tested before each read, so once a command makes the game quit, no
		// further line is taken; end of input also ends the loop.
		while (!Engine.Quitting && (line = Console.ReadLine()) != null)
		{
			// With piped input, the command is echoed so the printed output shows each command
			// above its results.
			if (Console.IsInputRedirected) Console.WriteLine("> " + line);
			Shell.Run(line);
		}
		if (Engine.Quitting) Console.WriteLine("[quit]");
	}
}

public static class Shell
{
	// What each button's onClick sends, as a scene would wire it in Unity.
	internal static readonly Dictionary<GameObject, Action> buttons = new Dictionary<GameObject, Action>();

	public static void Boot(string prefsPath)
	{
		// The platform is set before Begin, so the first scene's scripts already see it.
		Engine.Platform = RuntimePlatform.Android;
		Engine.Begin(prefsPath, ("Home", Scenes.Home), ("HowTo", Scenes.HowTo), ("Play", Scenes.Play));
		// One frame before the first command, so the Home scene's scripts have started before
		// anything is clicked.
		Frame();
	}

	public static void Run(string line)
	{
		// Empty entries are dropped, so repeated spaces do not shift the argument; a bare command
		// word leaves arg empty.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string arg = words.Length > 1 ? words[1] : "";
		switch (words.Length == 0 ? "" : words[0])
		{
			case "": return;
			case "click":
				// A button matches only if it still exists, is active and has that name. The Pause
				// and GameOver panels both have a Quit, but only the shown panel's Quit can match.
				GameObject button = buttons.Keys.FirstOrDefault(g => g && g.Active && g.name == arg);
				if (button == null)
				{
					Console.WriteLine(arg + " is not on screen");
					return;
				}
				buttons[button]();
				Frame();
				return;
			case "touch":
				// Each word is an X,Y pair in invariant culture. "touch 10,20 30,40" gives Began
				// at (10,20), Moved at (30,40), then Ended at (30,40), one frame each, so three
				// frames.
				Vector2[] points = words.Skip(1).Select(w => w.Split(','))
					.Select(p => new Vector2(float.Parse(p[0], CultureInfo.InvariantCulture), float.Parse(p[1], CultureInfo.InvariantCulture))).ToArray();
				for (int i = 0; i < points.Length; i++)
				{
					Engine.Press(points[i], i == 0 ? TouchPhase.Began : TouchPhase.Moved);
					Frame();
				}
				Engine.Press(points[points.Length - 1], TouchPhase.Ended);
				Frame();
				return;
			case "key":
				// The key name is parsed ignoring case. The key is held down for one frame and
				// released on the next.
				KeyCode key = Enum.Parse<KeyCode>(arg, true);
				Engine.Key(key, true);
				Frame();
				Engine.Key(key, false);
				Frame();
				return;
			case "wait":
				// Seconds become a frame count by rounding seconds / FrameTime; a frame time of
				// 0.05 would make "wait 1" run 20 frames. The loop stops early if the game quits.
				for (int n = (int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) / Engine.FrameTime); n > 0 && !Engine.Quitting; n--) Frame();
				return;
			case "look":
				Console.WriteLine("Scene " + Engine.SceneNames[Engine.Current]);
				foreach (GameObject g in Engine.Roots()) Print(g, 1);
				return;
			default:
				Console.WriteLine("commands: click NAME | touch X,Y [X,Y ...] | key NAME | wait SECONDS | look");
				return;
		}
	}

	// One frame; after a scene change, one more, so that the new scene's Start has run.
	static void Frame()
	{
		// A root is taken before stepping. If the step changed scene, that object then reads
		// false, so a second step lets the new scene start.
		GameObject any = Engine.Roots().FirstOrDefault();
		Engine.Step();
		if (!any && !Engine.Quitting) Engine.Step();
	}

	// An active object and what a player sees on it.
	static void Print(GameObject g, int depth)
	{
		// An inactive object is skipped together with its whole subtree.
		if (!g.activeSelf) return;
		List<string> seen = new List<string>();
		if (buttons.ContainsKey(g)) seen.Add("[button]");
		foreach (Component c in g.components)
		{
			if (c is Text t && t.text != "") seen.Add("\"" + t.text + "\"");
			if (c is Image i)
			{
				if (i.sprite) seen.Add("sprite " + i.sprite.name);
				Color k = i.color;
				// Colour is listed only when it is not opaque white, so tinted images such as the
				// boss colour buttons stand out.
				if (k.r != 1 || k.g != 1 || k.b != 1 || k.a != 1)
					seen.Add(string.Format(CultureInfo.InvariantCulture, "colour {0:0.##},{1:0.##},{2:0.##},{3:0.##}", k.r, k.g, k.b, k.a));
			}
			if (c is SpriteRenderer s && s.sprite) seen.Add("sprite " + s.sprite.name);
			if (c is Animation a && a.clip != null) seen.Add("anim " + a.clip);
			if (c is AudioSource au && au.isPlaying) seen.Add("playing " + au.clip.name);
			if (c is LineRenderer l) seen.Add("line " + l.points.Length + " points");
			if (c is RectTransform r && (r.sizeDelta.x != 0 || r.sizeDelta.y != 0)) seen.Add("size " + Math.Round(r.sizeDelta.x) + "x" + Math.Round(r.sizeDelta.y));
			// A collider is shown as the screen position of its box centre seen by the main
			// camera, which gives coordinates a touch command can aim at.
			if (c is Collider box && Camera.main)
			{
				Vector3 p = Camera.main.WorldToScreenPoint(box.centre);
				seen.Add("at " + Math.Round(p.x) + "," + Math.Round(p.y));
			}
		}
		Console.WriteLine(new string(' ', depth * 2) + g.name + (seen.Count > 0 ? "  " + string.Join(", ", seen) : ""));
		foreach (Transform child in g.transform.children) Print(child.gameObject, depth + 1);
	}
}
