/*
 * Boots the game once, then turns each text line into engine actions and printed output. Boot must
 * run before any command: it seeds Random, loads prefs, registers scenes and loads the start
 * screen. Execute parses one line, echoes it, and either steps time, taps, changes the screen or
 * prints state through Engine.Print. Prefs are saved on quit and again when input runs out.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: does what the engine does for a built game. It registers the scenes, sets a
/// landscape screen, loads the start screen and runs frames at 60 a second, driven by commands
/// read one a line from a file or from standard input.
/// </summary>
public static class Host
{
	public const int FramesPerSecond = 60;

	/// <summary>
	/// Scenes must be registered before LoadLevel names "GameOver", and the seed is set before any
	/// scene code runs so that one seed and one command file replay the same run.
	/// </summary>
	public static void Boot(string prefsFile, int seed)
	{
		Engine.Reset();
		Engine.Instantiated += PrintSpawn;
		UnityEngine.Random.InitState(seed);
		PlayerPrefs.Load(prefsFile);
		Scenes.Register();
		Screen.SetResolution(1136, 640, true);
		Engine.LoadLevel("GameOver");
		// The first frame is drawn before a player can tap.
		Engine.Step(1f / FramesPerSecond);
	}

	/// <summary>
	/// Runs one command; returns false for quit.
	/// </summary>
	public static bool Execute(string line)
	{
		// Splitting drops empty entries, so "tap   1  2" gives three words; blank lines and lines
		// starting with # return early without being echoed.
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) return true;
		Engine.Print("> " + line.Trim());
		// Everything after the command word with inner spaces kept, so names like "Treasure Chest"
		// stay whole.
		string rest = line.Trim().Substring(words[0].Length).Trim();
		switch (words[0]) {
		case "wait":
			// The argument must be present and numeric; otherwise the exception leaves Execute.
			Engine.Run(Number(words[1]), FramesPerSecond);
			break;
		case "tap":
			Vector3 point;
			// Three words with a numeric second word tap screen coordinates, as in "tap 100 200";
			// anything else, as in "tap Restart", is found by name and tapped at its screen point.
			if (words.Length == 3 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out point.x)) {
				point = new Vector3(point.x, Number(words[2]), 0);
			}
			else {
				GameObject target = GameObject.Find(rest);
				if (target == null) {
					Engine.Print("no object named " + rest);
					break;
				}
				point = Engine.ScreenPointOf(target);
			}
			Engine.Tap(point.x, point.y);
			// One frame is stepped so the tap is processed before the next command.
			Engine.Step(1f / FramesPerSecond);
			break;
		case "screen":
			Screen.SetResolution((int)Number(words[1]), (int)Number(words[2]), true);
			Engine.Print("screen " + Screen.width + " x " + Screen.height);
			break;
		case "show":
			Show(rest);
			break;
		case "prefs":
			foreach (var entry in PlayerPrefs.All) {
				// Invariant culture so floats print with a dot.
				Engine.Print("pref " + entry.Key + " = " + Convert.ToString(entry.Value, CultureInfo.InvariantCulture));
			}
			break;
		case "quit":
			// Saves here because returning false makes Main exit before its end-of-input save.
			PlayerPrefs.Save();
			return false;
		default:
			Engine.Print("unknown command: " + words[0]);
			break;
		}
		return true;
	}

	/// <summary>
	/// Sound players already print their sound, so only the other copies are told.
	/// </summary>
	static void PrintSpawn(GameObject copy)
	{
		// Copies carrying an AudioSource are skipped.
		if (copy.GetComponent<AudioSource>() != null) return;
		Engine.Print(string.Format(CultureInfo.InvariantCulture, "spawned {0} at {1}", copy.name, copy.transform.position));
	}

	static float Number(string word)
	{
		// Invariant culture so "0.5" parses the same in any locale.
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	static void Show(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null) {
			Engine.Print("no object named " + name);
			return;
		}
		Transform t = go.transform;
		// The format 0.# prints rotation with at most one decimal: 90 prints "90", 12.34 prints
		// "12.3".
		string line = string.Format(CultureInfo.InvariantCulture, "{0}: position {1} scale {2} rotation {3:0.#} active {4}",
			name, t.position, t.localScale, t.eulerAngles.z, go.activeInHierarchy);
		SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
		if (sprite != null) {
			line += " sprite " + (sprite.sprite != null ? sprite.sprite.name : "none") + (sprite.enabled ? "" : " (hidden)")
				+ " color " + sprite.color + " material " + sprite.material.color;
		}
		Collider2D collider = go.GetComponent<Collider2D>();
		if (collider != null) line += " collider " + collider.bounds.center + " size " + collider.bounds.size;
		Animator animator = go.GetComponent<Animator>();
		if (animator != null && animator.currentState != null) line += " animation " + animator.currentState;
		Rigidbody2D body = go.GetComponent<Rigidbody2D>();
		if (body != null) line += " velocity " + body.velocity + " gravity " + body.gravityScale.ToString(CultureInfo.InvariantCulture);
		AudioSource sound = go.GetComponent<AudioSource>();
		if (sound != null) line += " volume " + sound.volume.ToString(CultureInfo.InvariantCulture) + (sound.isPlaying ? " playing" : " silent");
		Camera camera = go.GetComponent<Camera>();
		if (camera != null) line += " size " + camera.orthographicSize.ToString(CultureInfo.InvariantCulture);
		Engine.Print(line);
	}

	public static int Main(string[] args)
	{
		string prefsFile = "playerprefs.txt";
		string commandFile = null;
		int seed = 1;
		// --prefs and --seed take the next argument; any other argument, including a flag with
		// nothing after it, becomes the command file, and the last one wins: "--seed 7 run.txt"
		// gives seed 7 and file run.txt.
		for (int i = 0; i < args.Length; i++) {
			if (args[i] == "--prefs" && i + 1 < args.Length) prefsFile = args[++i];
			else if (args[i] == "--seed" && i + 1 < args.Length) seed = int.Parse(args[++i]);
			else commandFile = args[i];
		}
		Boot(prefsFile, seed);
		// With no file, commands come from standard input.
		TextReader input = commandFile != null ? new StreamReader(commandFile) : Console.In;
		string line;
		while ((line = input.ReadLine()) != null) {
			if (!Execute(line)) return 0;
		}
		PlayerPrefs.Save();
		return 0;
	}
}
