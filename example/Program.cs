// The program's start: the host's part of the game. It builds the scenes from code (StoreScenes,
// GameScenes), runs the engine stand-in frame by frame and feeds it the input a player gives, read
// as typed commands (see README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		int seed = 0;
		string prefs = null;
		string script = null;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--seed" && i + 1 < args.Length && int.TryParse(args[i + 1], out seed))
			{
				i++;
			}
			else if (args[i] == "--prefs" && i + 1 < args.Length)
			{
				prefs = args[++i];
			}
			else if (script == null && !args[i].StartsWith("--"))
			{
				script = args[i];
			}
			else
			{
				Console.Error.WriteLine("usage: example [--seed N] [--prefs FILE] [SCRIPT]");
				return 2;
			}
		}
		if (script != null && !File.Exists(script))
		{
			Console.Error.WriteLine("no such script: " + script);
			return 2;
		}
		Host host = new Host(seed, prefs);
		TextReader input = script != null ? new StreamReader(script) : Console.In;
		string line;
		while (!host.Finished && (line = input.ReadLine()) != null)
		{
			host.Execute(line);
		}
		host.End();
		return 0;
	}
}

/// <summary>
/// Runs the game from typed commands, one a line: scene, frames, until, click, touch, key, screen,
/// prefs, quit. Tests drive it through Execute and read Console.Out.
/// </summary>
public class Host
{
	public const string StartScene = "StoreScene";

	/// <summary>True after quit or Application.Quit.</summary>
	public bool Finished { get; private set; }

	private bool started;
	private string lastScene;
	private int lastLoads;

	public Host(int seed = 0, string prefsFile = null)
	{
		Engine.Reset();
		StoreScenes.Register();
		GameScenes.Register();
		UnityEngine.Random.seed = seed;
		if (prefsFile != null)
		{
			PlayerPrefs.UseFile(prefsFile);
		}
		// The ad network's own setting for the stars zone (AdMobManager.ShowStarsForVideo).
		AdColony.SetZoneReward("YOUR_ADCOLONY_STARS_ZONE_ID", "stars", 5);
	}

	/// <summary>Runs one command line; its output goes to Console.Out.</summary>
	public void Execute(string line)
	{
		int hash = line.IndexOf('#');
		if (hash >= 0)
		{
			line = line.Substring(0, hash);
		}
		string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || Finished)
		{
			return;
		}
		if (!started)
		{
			started = true;
			if (w[0] != "scene")
			{
				Load(StartScene);
			}
		}
		try
		{
			Run(w);
		}
		catch (Exception e) when (e is FormatException || e is OverflowException)
		{
			Console.WriteLine("error: bad number in: " + line.Trim());
		}
	}

	private void Run(string[] w)
	{
		switch (w[0])
		{
			case "scene" when w.Length == 2:
				Load(w[1]);
				break;
			case "frames" when w.Length == 2:
				Frames(Int(w[1]));
				break;
			case "until" when w.Length == 2 || w.Length == 3:
				Until(w[1], w.Length == 3 ? Int(w[2]) : 10000);
				break;
			case "click" when w.Length == 2 || w.Length == 3:
				{
					Vector3? at = Point(w, w.Length);
					if (at != null)
					{
						Input.SimulateMouseDown(at.Value);
						Frames(1);
					}
					break;
				}
			case "touch" when w.Length >= 2 && w.Length <= 4:
				{
					int used = IsNumber(w[1]) ? 3 : 2;
					Vector3? at = w.Length <= used + 1 ? Point(w, used) : Point(w, 0);
					int n = w.Length > used ? Int(w[used]) : 1;
					if (at != null)
					{
						Touch(at.Value, Math.Max(n, 1));
					}
					break;
				}
			case "key" when w.Length == 2 && w[1] == "escape":
				Input.SimulateKeyDown(KeyCode.Escape);
				Frames(1);
				break;
			case "screen" when w.Length == 1:
				Screen();
				break;
			case "prefs" when w.Length == 1:
				Prefs();
				break;
			case "quit" when w.Length == 1:
				End();
				break;
			default:
				Console.WriteLine("error: unknown command: " + string.Join(" ", w));
				break;
		}
	}

	/// <summary>Ends the run: PlayerPrefs are saved (to the --prefs file if any).</summary>
	public void End()
	{
		if (!Finished)
		{
			Finished = true;
			PlayerPrefs.Save();
		}
	}

	private static int Int(string s)
	{
		return int.Parse(s, CultureInfo.InvariantCulture);
	}

	private static bool IsNumber(string s)
	{
		return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out _);
	}

	/// <summary>Loads the scene and lets its first frame pass, so that it shows what Start set.</summary>
	private void Load(string name)
	{
		Engine.LoadNow(name);
		NoteLoad();
		Step();
	}

	/// <summary>Prints "Scene: NAME" when a scene was loaded since the last look.</summary>
	private void NoteLoad()
	{
		if (Engine.SceneLoads != lastLoads)
		{
			lastLoads = Engine.SceneLoads;
			lastScene = Application.loadedLevelName;
			Console.WriteLine("Scene: " + lastScene);
		}
	}

	/// <summary>One frame; false once the game has quit.</summary>
	private bool Step()
	{
		Engine.Frame();
		NoteLoad();
		if (Engine.QuitRequested)
		{
			End();
		}
		return !Finished;
	}

	private void Frames(int n)
	{
		for (int i = 0; i < n && Step(); i++)
		{
		}
	}

	/// <summary>
	/// Lets frames pass until name is reached; when a scene load reached it, that scene's first
	/// frame passes too, as after scene.
	/// </summary>
	private void Until(string name, int max)
	{
		int n = 0;
		int loads = lastLoads;
		while (!Reached(name))
		{
			if (n == max)
			{
				Console.WriteLine("until " + name + ": not reached in " + max + " frames");
				return;
			}
			n++;
			loads = lastLoads;
			if (!Step())
			{
				return;
			}
		}
		if (loads != lastLoads)
		{
			n++;
			if (!Step())
			{
				return;
			}
		}
		Console.WriteLine("until " + name + ": " + n + " frames");
	}

	private static bool Reached(string name)
	{
		return Application.loadedLevelName == name || GameObject.Find(name) != null;
	}

	private void Touch(Vector3 at, int n)
	{
		for (int i = 0; i < n; i++)
		{
			Input.SimulateTouch(at, i == 0 ? TouchPhase.Began : TouchPhase.Stationary);
			if (!Step())
			{
				return;
			}
		}
		Input.SimulateTouch(at, TouchPhase.Ended);
		Step();
	}

	/// <summary>
	/// The screen point of w[1] (an active object's name) or w[1], w[2] (pixels); null with an
	/// error line when there is none.
	/// </summary>
	private static Vector3? Point(string[] w, int used)
	{
		if (used == 3 && IsNumber(w[1]) && IsNumber(w[2]))
		{
			return new Vector3(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture), 0);
		}
		if (used != 2 || IsNumber(w[1]))
		{
			Console.WriteLine("error: expected NAME or X Y: " + string.Join(" ", w));
			return null;
		}
		GameObject go = GameObject.Find(w[1]);
		Camera camera = Camera.main;
		if (go == null || camera == null)
		{
			Console.WriteLine("error: no active object " + w[1]);
			return null;
		}
		Vector3 centre = go.transform.position;
		BoxCollider2D box = go.GetComponent<BoxCollider2D>();
		if (box != null)
		{
			centre = centre + (Vector3)box.offset;
		}
		else if (go.GetComponent<BoxCollider>() != null)
		{
			centre = centre + go.GetComponent<BoxCollider>().center;
		}
		else if (go.GetComponent<SphereCollider>() != null)
		{
			centre = centre + go.GetComponent<SphereCollider>().center;
		}
		Vector3 v = camera.WorldToViewportPoint(centre);
		return new Vector3(v.x * UnityEngine.Screen.width, v.y * UnityEngine.Screen.height, 0);
	}

	/// <summary>The scene's name, then every active object a player sees, indented by depth.</summary>
	private static void Screen()
	{
		StringBuilder text = new StringBuilder();
		text.Append("Screen: ").Append(Application.loadedLevelName).Append('\n');
		foreach (GameObject go in Engine.SceneObjects)
		{
			if (!go.activeInHierarchy)
			{
				continue;
			}
			TextMesh label = go.GetComponent<TextMesh>();
			Collider body = go.GetComponent<Collider>();
			Renderer look = go.GetComponent<Renderer>();
			Animator animator = go.GetComponent<Animator>();
			TrackBarController bar = go.transform.parent == null ? null : go.transform.parent.GetComponent<TrackBarController>();
			if (label == null && body == null && look == null && go.GetComponent<Collider2D>() == null)
			{
				continue;
			}
			int depth = 0;
			for (Transform t = go.transform.parent; t != null; t = t.parent)
			{
				depth++;
			}
			text.Append(' ', 2 * depth + 2).Append(go.name);
			if (animator != null && animator.playedState != null)
			{
				text.Append(" [").Append(animator.playedState).Append(']');
			}
			if (label != null)
			{
				text.Append(": \"").Append(label.text).Append('"');
			}
			if (look != null && look.material != null)
			{
				// The place's material, and the size the height gives the land.
				Vector3 s = go.transform.localScale;
				text.Append(string.Format(CultureInfo.InvariantCulture, " material {0} size ({1:0.#}, {2:0.#}, {3:0.#})", look.material.name, s.x, s.y, s.z));
			}
			if (body != null || bar != null && bar.ball == go)
			{
				// World objects: where they are, so that a player can steer to them; the track
				// bar's ball: how far down the fall is.
				Vector3 p = go.transform.position;
				text.Append(string.Format(CultureInfo.InvariantCulture, " at ({0:0.#}, {1:0.#}, {2:0.#})", p.x, p.y, p.z));
			}
			text.Append('\n');
		}
		Console.Write(text.ToString());
	}

	private static void Prefs()
	{
		foreach (KeyValuePair<string, string> pair in PlayerPrefs.All())
		{
			Console.WriteLine(pair.Key + " = " + pair.Value);
		}
	}
}
