// The host: stands in for the Unity player. It registers the four scenes, loads the first one,
// runs the frames and turns typed commands into the player's input.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
	/// <summary>
	/// Names the four scenes with their builders, loads the requested one, then advances two frames
	/// before returning.
	/// </summary>
	public static void Start(string scene)
	{
		SceneManager.Register("Loading", MenuScene.Create);
		SceneManager.Register("Cutscene", CutScene.Create);
		SceneManager.Register("RoundChange", CutScene.CreateRoundChange);
		SceneManager.Register("test", FightScene.Create);
		SceneManager.LoadScene(scene);
		Engine.Frame();
		Engine.Frame();
	}

	/// <summary>Carries out one command and returns what it prints.</summary>
	public static string Do(string line)
	{
		// Splits on spaces and drops empty entries, so "click   Resume" gives the command word and
		// then the argument.
		var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return "";
		var arg = words.Length > 1 ? words[1] : "";
		// Looked up for every command, even those that ignore it. GameObject.Find only returns
		// active objects, hence the "no active" replies.
		var go = GameObject.Find(arg);
		switch (words[0])
		{
			case "click":
				var button = go ? go.GetComponent<Button>() : null;
				if (button == null) return "no active button " + arg;
				button.onClick.Invoke();
				break;
			case "down":
			case "up":
				var handlers = go ? go.GetComponents<IEventSystemHandler>() : new IEventSystemHandler[0];
				if (handlers.Length == 0) return "no active pointer handler " + arg;
				// The pointer is moved to the object's position before each handler gets its
				// event.
				Input.mousePosition = go.transform.position;
				foreach (var h in handlers)
				{
					var data = new PointerEventData { position = Input.mousePosition };
					// A component implementing both interfaces gets only the call matching the
					// command word.
					if (words[0] == "down" && h is IPointerDownHandler d) d.OnPointerDown(data);
					if (words[0] == "up" && h is IPointerUpHandler u) u.OnPointerUp(data);
				}
				break;
			case "swipe":
				// Takes whichever detector the search returns first; the fight scene has two, at
				// the same position.
				var detector = UnityEngine.Object.FindObjectOfType<SwipeDetector>();
				if (!Enum.TryParse(arg, out SwipeDetector.SwipeDirection dir)) return "unknown direction " + arg;
				if (detector == null) return "no active SwipeDetector";
				// Presses at the detector and releases 100 units away. E.g. a detector at (800,
				// 400) with "swipe up" releases at (800, 500).
				Vector2 start = Input.mousePosition = detector.transform.position;
				var offset = dir == SwipeDetector.SwipeDirection.up ? new Vector2(0, 100) : dir == SwipeDetector.SwipeDirection.down ? new Vector2(0, -100)
					: dir == SwipeDetector.SwipeDirection.left ? new Vector2(-100, 0) : new Vector2(100, 0);
				detector.OnPointerDown(new PointerEventData { position = start });
				detector.OnPointerUp(new PointerEventData { position = Input.mousePosition = start + offset });
				break;
			case "slide":
				var slider = go ? go.GetComponent<Slider>() : null;
				if (slider == null || words.Length < 3) return "no active slider " + arg;
				// Parses with the invariant culture, so "0.5" works and "0,5" does not.
				if (!Number(words[2], out var value))
					return "slide takes a value from 0 to 1";
				slider.value = value;
				break;
			case "key":
				if (!Enum.TryParse(arg, out KeyCode key)) return "unknown key " + arg;
				Input.SetKey(key, true);
				// Holds the key for exactly one frame; breaking out then runs one more frame with
				// the key up.
				Engine.Frame();
				Input.SetKey(key, false);
				break;
			case "wait":
				if (!Number(arg, out var seconds))
					return "wait takes seconds";
				Engine.Run(seconds);
				// Returns early, so wait adds no extra frame after its run.
				return "";
			case "send":
				if (!go || words.Length < 3) return "no active object " + arg;
				var other = words.Length > 3 ? GameObject.Find(words[3]) : null;
				if (words.Length > 3 && !other) return "no active object " + words[3];
				// Passes the second object's Collider, or null when none is named, e.g. "send Ring
				// OnTriggerEnter CutPlayer".
				go.SendMessage(words[2], other ? other.GetComponent<Collider>() : null);
				break;
			case "show":
				// Lists every text and then every slider value, e.g. "PlayerHP: 1.00", and runs no
				// frame.
				return string.Join(Environment.NewLine,
					UnityEngine.Object.FindObjectsOfType<Text>().Select(t => t.name + ": " + OneLine(t.text))
					.Concat(UnityEngine.Object.FindObjectsOfType<Slider>().Select(s => s.name + ": " + s.value.ToString("0.00"))));
			default:
				return "unknown command " + words[0];
		}
		// Each command that breaks out of the switch advances exactly one frame.
		Engine.Frame();
		return "";
	}

	static bool Number(string text, out float value)
	{
		return float.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value);
	}

	static string OneLine(string text)
	{
		// "a\nb\n" becomes "a | b | " and is trimmed to "a | b". Anything past 160 characters is
		// cut and ends with an ellipsis.
		text = (text ?? "").Replace("\n", " | ").TrimEnd(' ', '|');
		return text.Length > 160 ? text.Substring(0, 160) + "…" : text;
	}

	static void Main()
	{
		Console.OutputEncoding = System.Text.Encoding.UTF8;
		Start("Loading");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			var output = Do(line);
			if (output.Length > 0) Console.WriteLine(output);
		}
		PlayerPrefs.Save();
	}
}
