// The start: plays the engine's part. It builds each level as the engine would load it, runs one
// 0.1 s frame for each line of standard input (its words are the keys and pad buttons held), and
// prints each object whose shown state changed. `stub` as argument puts InputWatcherStub in Main.
using System;
using System.Collections.Generic;
using GamepadInput;
using UnityEngine;
using UnityEngine.UI;

// Read before any level is built; Load consults it only for levels other than Lobby and GameOver.
Levels.stub = args.Length > 0 && args[0] == "stub";
Levels.Load("Lobby");
// Holds the last printed state of each object; objects of a newly loaded level are new keys, so
// each of them is printed on its first frame.
Dictionary<GameObject, string> shown = new Dictionary<GameObject, string>();
double time = 0;
string line;
while ((line = Console.ReadLine()) != null)
{
	// A numeric line such as 20 runs that many frames with nothing held, 0 or a negative number
	// runs none, and any other line runs one frame holding its words.
	int frames = int.TryParse(line, out int n) ? n : 1;
	for (int i = 0; i < frames; i++)
	{
		// With a single frame the line itself is passed, so a line reading 1 also holds a key
		// named 1.
		Levels.Frame(frames > 1 ? "" : line);
		time += 0.1;
		// A level requested during this frame is built only at the start of the next one, so these
		// are still the old level's objects.
		foreach (GameObject o in Engine.objects)
		{
			string state = Levels.Shown(o);
			if (!shown.TryGetValue(o, out string last) || last != state)
			{
				Console.WriteLine($"{time:0.0}s {state}");
			}
			shown[o] = state;
		}
	}
}

public static class Levels
{
	public static bool stub;
	/// <summary>
	/// Scripts change only Application.loadedLevelName, and a difference from this field triggers
	/// the rebuild.
	/// </summary>
	static string level;

	/// <summary>
	/// Loads the level that the last frame asked for, then holds the line's words in one 0.1 s frame.
	/// </summary>
	public static void Frame(string line)
	{
		if (Application.loadedLevelName != level)
		{
			Load(Application.loadedLevelName);
		}
		// Keys and pad buttons are cleared each frame, so a line holds only what it names;
		// GetKeyDown is true only on the first of consecutive lines that name a key.
		Input.keys.Clear();
		foreach (GamepadState pad in GamePad.pads)
		{
			pad.Start = false;
			pad.dPad = new Vector2(0, 0);
		}
		foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
		{
			if (!word.StartsWith("pad"))
			{
				Input.keys.Add(word);
				continue;
			}
			// Words take the form pad2.start: the fourth character picks the pads entry and the
			// text after the dot picks the button, and unknown buttons fall through the switch.
			GamepadState pad = GamePad.pads[word[3] - '0'];
			switch (word.Substring(5))
			{
				case "start": pad.Start = true; break;
				// The axes are set separately, so pad3.left pad3.up holds (-1, 1); when two words
				// set one axis, the later one wins.
				case "left": pad.dPad.x = -1; break;
				case "right": pad.dPad.x = 1; break;
				case "up": pad.dPad.y = 1; break;
				case "down": pad.dPad.y = -1; break;
			}
		}
		Engine.Frame(0.1f);
	}

	public static void Load(string name)
	{
		level = Application.loadedLevelName = name;
		// Old objects leave Engine.objects, so they get no more frames or coroutine resumes.
		Engine.objects.Clear();
		Screen.height = 720;
		if (name == "GameOver")
		{
			new GameObject("Video").AddComponent<Renderer>().gameObject.AddComponent<PlayVideo>().movText = new MovieTexture();
			return;
		}
		GameObject camera = new GameObject("Camera");
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraSize>();
		GameObject canvas = new GameObject("Canvas");
		canvas.AddComponent<FontSizer>();
		if (name == "Lobby")
		{
			AddPlayerMenu menu = canvas.AddComponent<AddPlayerMenu>();
			menu.notification = TextUnder(canvas, "Notification");
			menu.playerCounter = TextUnder(canvas, "PlayerCounter");
			return;
		}
		TurnText turnText = TextUnder(canvas, "TurnText").AddComponent<TurnText>();
		PlayerLights lights = new GameObject("PlayerLights").AddComponent<PlayerLights>();
		// Creates one light for each counted player at build time, so Commons.NUM_PLAYERS must be
		// set before Main is built; slot i is named Light(i+1).
		lights.lights = new GameObject[Commons.NUM_PLAYERS];
		for (int i = 0; i < lights.lights.Length; i++)
		{
			lights.lights[i] = new GameObject("Light" + (i + 1));
			lights.lights[i].transform.SetParent(lights.transform);
		}
		Player player = new GameObject("Player").AddComponent<Player>();
		new GameObject("Goal").AddComponent<Renderer>().gameObject.AddComponent<FlashGoal>();
		GameObject input = new GameObject("Input");
		InputCollector collector = input.AddComponent<InputCollector>();
		collector.player = player;
		collector.lights = lights;
		collector.turnText = turnText;
		player.collector = collector;
		if (stub)
		{
			input.AddComponent<InputWatcherStub>().collector = collector;
		}
		else
		{
			input.AddComponent<InputWatcher>();
		}
	}

	static GameObject TextUnder(GameObject parent, string name)
	{
		GameObject o = new GameObject(name);
		o.transform.SetParent(parent.transform);
		o.AddComponent<Text>().fontSize = 14;
		return o;
	}

	/// <summary>
	/// What the screen would show of the object.
	/// </summary>
	public static string Shown(GameObject o)
	{
		Text text = o.GetComponent<Text>();
		Renderer renderer = o.GetComponent<Renderer>();
		Camera camera = o.GetComponent<Camera>();
		string state = $"{o.name}{(o.activeSelf ? "" : " hidden")} at ({o.transform.position.x}, {o.transform.position.y})";
		if (text != null)
		{
			state += $" text \"{text.text}\" size {text.fontSize}";
		}
		if (renderer != null)
		{
			state += " " + renderer.material.color;
			state += renderer.material.mainTexture is MovieTexture { isPlaying: true } ? " movie playing" : "";
		}
		if (camera != null)
		{
			state += " camera size " + camera.orthographicSize;
		}
		return state;
	}
}
