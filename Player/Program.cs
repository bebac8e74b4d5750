// The start: does the engine host's part (scene loader, frame loop) and stands in for the touch
// screen with typed commands (see README.md). Everything else runs through the game's own classes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Number of frames stepped after each input so the game can react. A drag also holds each of
	/// its points for this many frames.
	/// </summary>
	const int FramesPerStep = 3;

	public static int Main(string[] args)
	{
		// By default the save folder is "save" under the working directory and the first scene is
		// mainMenu. A null script means commands are read from the console.
		string data = Path.Combine(Environment.CurrentDirectory, "save"), scene = "mainMenu", script = null;
		// Any argument that is not a recognised flag with a following value becomes the script
		// path, and the last such argument wins.
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
			else if (args[i] == "--scene" && i + 1 < args.Length) scene = args[++i];
			else script = args[i];
		}
		Start(data, scene);
		TextReader input = script == null ? Console.In : new StreamReader(script);
		string line;
		while ((line = input.ReadLine()) != null)
		{
			line = line.Trim();
			// Blank lines and lines starting with # are skipped. Every other line is echoed with
			// "> " so the output reads as a transcript.
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			if (!Run(line, Console.Out)) break;
			if (EngineHost.QuitRequested) break;	// the game called Application.Quit: the app ends
		}
		// Shutdown runs however the loop ends: a quit command, end of input, or the game asking to
		// quit.
		EngineHost.Shutdown();
		return 0;
	}

	// Boots the host: saved game, phone bridge, scene table, first scene, first frames.
	public static void Start(string dataFolder, string scene)
	{
		EngineHost.DataFolder = dataFolder;
		EngineHost.JavaCall = SdkStub.PhoneSdk.Call;
		// The scene table must be registered before LoadScene so that the scene name resolves to a
		// builder.
		SceneTable.Register();
		EngineHost.LoadScene(scene);
		Frames(FramesPerStep);
	}

	public static void Frames(int n)
	{
		for (int i = 0; i < n; i++) EngineHost.Step();
	}

	// Runs one typed command; false on quit.
	public static bool Run(string line, TextWriter output)
	{
		List<string> words = Split(line);
		string cmd = words[0].ToLowerInvariant();
		switch (cmd)
		{
		case "tap":
			if (words.Count < 2) break;
			// A quoted first argument names an on-screen GUI button label, so tap "Play" presses
			// the label Play. An unquoted name is looked up as a scene object with Find.
			// Substring(3) skips the three letters of the command word.
			if (line.Substring(3).TrimStart().StartsWith("\""))
			{
				EngineHost.GuiButtonToPress = words[1];
				Frames(FramesPerStep);
				break;
			}
			// The optional third word is a message sent to the object while its touch is down,
			// between the Began and Ended frames.
			Tap(words[1], words.Count > 2 ? words[2] : null, output);
			break;
		case "drag":
			Drag(words.Skip(1).ToList(), output);
			break;
		case "key":
			// The key name is matched to KeyCode without regard to case.
			EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
			Frames(FramesPerStep);
			break;
		case "wait":
			// Seconds are converted at 30 frames a second and rounded up. For example, wait 0.5
			// steps 15 frames and wait 0.51 steps 16 (15.3 rounded up).
			Frames((int)Math.Ceiling(float.Parse(words[1], CultureInfo.InvariantCulture) * 30));
			break;
		case "frames":
			Frames(int.Parse(words[1]));
			break;
		case "show":
			output.Write(Show());
			break;
		case "quit":
			return false;
		default:
			output.WriteLine("unknown command: " + cmd);
			break;
		}
		return true;
	}

	/// <summary>
	/// Whitespace splits words except between quotes. Quote characters only toggle that mode and
	/// are dropped, so tap "Start Game" x gives [tap, Start Game, x].
	/// </summary>
	static List<string> Split(string line)
	{
		var words = new List<string>();
		var sb = new StringBuilder();
		bool quoted = false;
		foreach (char c in line)
		{
			if (c == '"') { quoted = !quoted; continue; }
			if (char.IsWhiteSpace(c) && !quoted)
			{
				if (sb.Length > 0) { words.Add(sb.ToString()); sb.Clear(); }
				continue;
			}
			sb.Append(c);
		}
		if (sb.Length > 0) words.Add(sb.ToString());
		return words;
	}

	static void Tap(string name, string message, TextWriter output)
	{
		GameObject target = Find(name);
		if (target == null) { output.WriteLine("no object " + name); return; }
		Vector2 point = ScreenPoint(target);
		// Pointer tells the host which object the touch is over for the two frames of the tap.
		EngineHost.Pointer = target;
		EngineHost.SetTouch(point, TouchPhase.Began);
		EngineHost.Step();
		if (message != null && target != null) target.SendMessage(message, SendMessageOptions.DontRequireReceiver);
		EngineHost.SetTouch(point, TouchPhase.Ended);
		EngineHost.Step();
		EngineHost.ClearTouch();
		EngineHost.Pointer = null;
		Frames(FramesPerStep);
	}

	static void Drag(List<string> points, TextWriter output)
	{
		if (points.Count == 0) return;
		var screen = new List<Vector2>();
		var objects = new List<GameObject>();
		foreach (string p in points)
		{
			string[] xy = p.Split(',');
			float x, y;
			// Each point is either x,y screen coordinates read in invariant culture (12.5,40) or
			// an object name, which is placed on screen through the main camera.
			if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
				&& float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
			{
				screen.Add(new Vector2(x, y));
				objects.Add(null);
				continue;
			}
			GameObject go = Find(p);
			// An unknown name stops the drag before any touch is sent.
			if (go == null) { output.WriteLine("no object " + p); return; }
			screen.Add(ScreenPoint(go));
			objects.Add(go);
		}
		// PointerPath holds the named objects in drag order and is filled before the first frame.
		foreach (GameObject go in objects) if (go != null) EngineHost.PointerPath.Add(go);
		for (int i = 0; i < screen.Count; i++)
		{
			EngineHost.Pointer = objects[i];
			for (int f = 0; f < FramesPerStep; f++)
			{
				// Only the first frame of the first point is Began; every other frame is Moved.
				EngineHost.SetTouch(screen[i], i == 0 && f == 0 ? TouchPhase.Began : TouchPhase.Moved);
				EngineHost.Step();
			}
		}
		EngineHost.SetTouch(screen[screen.Count - 1], TouchPhase.Ended);
		EngineHost.Step();
		EngineHost.ClearTouch();
		EngineHost.Pointer = null;
		EngineHost.PointerPath.Clear();
		Frames(FramesPerStep);
	}

	static Vector2 ScreenPoint(GameObject go)
	{
		Camera cam = Camera.main;
		// With no main camera, every object maps to the screen centre.
		if (cam == null) return new Vector2(Screen.width / 2f, Screen.height / 2f);
		Vector3 p = cam.WorldToScreenPoint(go.transform.position);
		return new Vector2(p.x, p.y);
	}

	// A name or a path a/b/c (matched at the end of the object's path); #N picks the N-th match.
	public static GameObject Find(string name)
	{
		int index = 1;
		int hash = name.LastIndexOf('#');
		// hash > 0 keeps a name that starts with # intact. For Btn#2, the name becomes Btn and the
		// second match is returned.
		if (hash > 0 && int.TryParse(name.Substring(hash + 1), out index)) name = name.Substring(0, hash);
		string[] parts = name.Split('/');
		int seen = 0;
		foreach (GameObject go in ActiveObjects())
		{
			Transform t = go.transform;
			bool match = true;
			// The path parts are compared from last to first while walking up the parents. So
			// menu/btn matches any btn whose parent is menu, whatever lies above that.
			for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
			{
				if (t == null || t.name != parts[i]) { match = false; break; }
			}
			if (match && ++seen == index) return go;
		}
		return null;
	}

	static IEnumerable<GameObject> ActiveObjects()
	{
		var stack = new Stack<Transform>();
		// Roots and children are pushed in reverse so they pop in their own order, giving a
		// depth-first preorder. Skipping an inactive object also skips its whole subtree.
		foreach (GameObject root in EngineHost.RootObjects().Reverse()) stack.Push(root.transform);
		while (stack.Count > 0)
		{
			Transform t = stack.Pop();
			if (t == null || !t.gameObject.activeSelf) continue;
			yield return t.gameObject;
			for (int i = t.childCount - 1; i >= 0; i--) stack.Push(t.GetChild(i));
		}
	}

	// The renderer's stand-in: the active objects as an indented tree, with texts and sprite names.
	public static string Show()
	{
		var sb = new StringBuilder();
		// Show walks in the same order Find counts matches, so the N-th listed object of a name is
		// the one that name#N picks.
		foreach (GameObject root in EngineHost.RootObjects()) Show(root.transform, 0, sb);
		return sb.ToString();
	}

	static void Show(Transform t, int depth, StringBuilder sb)
	{
		if (t == null || !t.gameObject.activeSelf) return;
		// Each level is indented two spaces. A line reads like   startBtn "Start" [btn_start],
		// with text in quotes and the sprite name in brackets.
		sb.Append(' ', depth * 2).Append(t.name);
		// GetComponents: a placeholder's GetComponent would create what it asks for
		foreach (Component c in t.GetComponents<Component>())
		{
			TextMesh text = c as TextMesh;
			if (text != null && !string.IsNullOrEmpty(text.text)) sb.Append(" \"").Append(text.text).Append('"');
			tk2dBaseSprite sprite = c as tk2dBaseSprite;
			if (sprite != null && !string.IsNullOrEmpty(sprite.SpriteName)) sb.Append(" [").Append(sprite.SpriteName).Append(']');
		}
		sb.AppendLine();
		for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), depth + 1, sb);
	}
}
