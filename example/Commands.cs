// The start's typed commands on the loaded scene: click NAME, wait SECONDS, show and quit. Each
// frame is 1/30 s of game time, and after a frame the scene that SceneManager.LoadScene asked for
// is loaded.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Commands {

	public const float FrameSeconds = 1f / 30f;

	public const string Help = "Commands: click NAME, wait SECONDS, show, quit";

	// Loads Main anew, or any other name as an empty scene, and runs its first frame.
	public static void Load (string scene) {
		if (scene == "Main") {
			Engine.Load(MainScene.Build);
		} else {
			Engine.Load(() => { });
			Console.WriteLine("This code holds no scene named " + scene + "; the scene is empty.");
		}
		Frame();
	}

	public static void Frame () {
		Engine.Step(FrameSeconds);
		if (Engine.requestedScene != null) {
			Load(Engine.requestedScene);
		}
	}

	// Runs one typed line and returns what it prints; null for quit.
	public static string Run (string line) {
		string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return "";
		}
		string argument = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0]) {
			case "click":
				return Click(argument);
			case "wait":
				if (!float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) || seconds < 0f) {
					return "wait takes seconds of game time, such as: wait 5";
				}
				Wait(seconds);
				return "";
			case "show":
				return Show();
			case "quit":
				return null;
			default:
				return Help;
		}
	}

	public static void Wait (float seconds) {
		int frames = (int)Math.Round(seconds / FrameSeconds);
		for (int i = 0; i < frames; i++) {
			Frame();
		}
	}

	// Presses the button in a frame of its own, or says why it can't be pressed.
	public static string Click (string name) {
		Button button = Engine.Objects().Where(each => each.name == name).Select(each => each.GetComponent<Button>()).FirstOrDefault(each => each != null);
		if (button == null) {
			return "There is no button named " + name + ".";
		}
		string state = State(button);
		if (state != "can be pressed") {
			return name + " can't be pressed: " + state + ".";
		}
		try {
			button.onClick.Invoke();
		} catch (Exception e) {
			Engine.Report(name + "'s onClick", e);
		}
		Frame();
		return "Pressed " + name + ".";
	}

	// A button can be pressed while it and its parents are active, no CanvasGroup on them turns
	// interaction off, and it is interactable.
	static string State (Button button) {
		if (!button.gameObject.activeInHierarchy) {
			return "hidden";
		}
		for (Transform each = button.transform; each != null; each = each.parent) {
			CanvasGroup group = each.gameObject.GetComponent<CanvasGroup>();
			if (group != null && !group.interactable) {
				return "guarded";
			}
		}
		return button.interactable ? "can be pressed" : "not affordable or not ready";
	}

	// The screen: each active text with its string, each active button and whether it can be
	// pressed, and the sprites that are shown.
	public static string Show () {
		StringBuilder texts = new StringBuilder("Texts:\n");
		StringBuilder buttons = new StringBuilder("Buttons:\n");
		List<string> sprites = new List<string>();
		foreach (GameObject gameObject in Engine.Objects().Where(each => each.activeInHierarchy)) {
			Text text = gameObject.GetComponent<Text>();
			if (text != null) {
				texts.Append("  " + gameObject.name + ": " + text.text + "\n");
			}
			Button button = gameObject.GetComponent<Button>();
			if (button != null) {
				buttons.Append("  " + gameObject.name + ": " + State(button) + "\n");
			}
			SpriteRenderer renderer = gameObject.GetComponent<SpriteRenderer>();
			if (renderer != null && renderer.sprite != null && renderer.color.a > 0f) {
				sprites.Add(gameObject.name);
			}
			Image image = gameObject.GetComponent<Image>();
			if (image != null && image.sprite != null && image.color.a > 0f) {
				sprites.Add(gameObject.name + " (" + image.sprite.name + ")");
			}
		}
		return texts.ToString() + buttons + "Sprites: " + string.Join(", ", sprites);
	}

}
