/*
 * Drives the game from text. Main starts on the first scene, prints the state, and then reads
 * standard input one line at a time. Run turns each line into one engine action, settles the
 * frames and returns either the new state or an error string. The tests call Start and Run
 * directly. Commands that reach into GameScene's fields first check that the game scene is loaded,
 * because only then do those fields point at live objects.
 */
using System;
using System.Globalization;
using System.Linq;
using MadLevelManager;
using UnityEngine;

/// <summary>
/// The start: plays the game scene from commands on standard input, one a line, and prints the
/// state after each.
/// </summary>
public static class Program
{
	/// <summary>
	/// Seconds per frame for wait: wait 15 runs Math.Round(15 / 0.02) = 750 frames.
	/// </summary>
	const float FrameTime = 0.02f;
	static readonly string[] Buttons = { "next", "back", "restart", "resume", "noRate", "pause" };

	public static void Main()
	{
		// Keeps the floats in State printed with a dot as the decimal separator, whatever the
		// machine's culture.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Start();
		Console.WriteLine(State());
		string line;
		while ((line = Console.ReadLine()) != null)
			Console.WriteLine(Run(line));
	}

	/// <summary>Loads the first scene, as the game starts.</summary>
	public static void Start()
	{
		GameScene.Install();
		// The load takes effect only at the end of a frame, so Settle is needed to swap in the
		// scene and start its behaviours.
		Application.LoadLevel(0);
		Settle();
	}

	/// <summary>Runs one command, then the frames it takes to settle; answers with the state or what was wrong.</summary>
	public static string Run(string line)
	{
		// Splits at most once, so the argument may hold spaces, as in level Level 3 or drive 1 1.
		var words = line.Trim().Split(' ', 2);
		var arg = words.Length > 1 ? words[1].Trim() : "";
		// Read before the command runs, so level works from any scene while hit, drive, click and
		// set are refused outside the game.
		var inGame = Application.loadedLevelName == GameScene.Name;
		switch (words[0])
		{
			case "level":
				// Checked here because LoadLevelByName only logs an unknown name, which would give
				// the caller no error string.
				if (MadLevel.activeConfiguration.FindLevelByName(arg) == null)
					return "no level " + arg;
				MadLevel.LoadLevelByName(arg);
				break;
			case "wait":
				if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
					return "wait takes seconds";
				// A wait that rounds to zero frames, such as 0.005 or a negative number, advances
				// nothing.
				for (int i = 0; i < Math.Round(seconds / FrameTime); i++)
					Engine.Frame(FrameTime);
				break;
			case "hit":
			case "touch":
				// Find sees only active objects, so a hidden target of another level gives the
				// error.
				var other = GameObject.Find(arg);
				if (!inGame || other == null)
					return "no active object " + arg;
				// hit delivers a collision to the car as if it had run into the object; touch
				// delivers the object's Collider to the sniper's trigger.
				if (words[0] == "hit")
					GameScene.car.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = other });
				else
					GameScene.sniper.gameObject.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
				break;
			case "drive":
				var xz = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				if (!inGame || xz.Length != 2 || !float.TryParse(xz[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var x)
					|| !float.TryParse(xz[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var z))
					return "drive takes X Z, in the game";
				GameScene.car.transform.position = new Vector3(x, 0, z);
				break;
			case "key":
				if (!Enum.TryParse<KeyCode>(arg, out var key))
					return "no key " + arg;
				Engine.Press(key);
				break;
			case "click":
				if (!inGame || !Buttons.Contains(arg))
					return "no button " + arg;
				// pause is shown by enabling its canvas directly. Every other button name is
				// called as a method of that name on the Popwindows object.
				if (arg == "pause")
					GameScene.pop.pause.enabled = true;
				else
					GameScene.pop.gameObject.SendMessage(arg);
				break;
			case "press":
				// Without a texture of that name, no IMGUI button could match the click, so the
				// error is reported here instead.
				if (Resources.Load(arg) == null)
					return "no button texture " + arg;
				Engine.Click(arg);
				break;
			case "set":
				if (!inGame || arg != "showMenu" && arg != "winMenu")
					return "no box " + arg;
				if (arg == "showMenu")
					GameScene.car.showMenu = true;
				else
					GameScene.car.winMenu = true;
				break;
			default:
				return "no command " + words[0] + " (level, wait, hit, touch, drive, key, click, press, set)";
		}
		Settle();
		return State();
	}

	/// <summary>A frame of no time, and one more after a scene load so that the new scene has started.</summary>
	static void Settle()
	{
		// Runs zero-second frames while each one ends in a scene load, so no game time passes. The
		// first frame without a load has started the new scene's behaviours and drawn its GUI.
		while (Engine.Frame(0)) { }
	}

	public static string State()
	{
		var state = $"scene {Application.loadedLevelName} ({Application.loadedLevel}) | arguments {MadLevel.arguments} | timeScale {Time.timeScale} | Score {PlayerPrefs.GetInt("Score")} | snipper.zombie {snipper.zombie}";
		if (Application.loadedLevelName != GameScene.Name)
			return state;
		var pop = GameScene.pop;
		var location = GameScene.location;
		// Names only the enabled panels, for example [fail] after the clock runs out.
		var panels = new[] { pop.success, pop.fail, pop.pause }.Where(panel => panel.enabled).Select(panel => panel.gameObject.name);
		// Lists the 1-based level numbers of the active objects, for example 3 when only the third
		// target is shown.
		string Active(GameObject[] objects) => string.Join(",", Enumerable.Range(1, 18).Where(i => objects[i - 1].activeSelf));
		return state + $"\n  level {location.level} | car {GameScene.car.transform.position} | timer {GameScene.timer.myTimer:F2} bar {GameScene.timer.bar.size:F2}"
			+ $" | panels [{string.Join(",", panels)}] score text {pop.score.text} | targets [{Active(location.targetObject)}] cones [{Active(location.conesObject)}]"
			+ $"\n  gui [{string.Join("; ", Engine.drawn)}] | zombie {GameScene.zombie.healthtxt.text} {GameScene.zombie.GetComponent<Animation>().playing}"
			+ $" at {GameScene.zombie.transform.position} | turret faces {GameScene.turret.transform.forward}";
	}
}
