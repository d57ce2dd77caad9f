// The start: does Unity's part. It registers the scenes, loads "loading" as Unity loads the first
// scene, then reads commands, one a line, from standard input and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		// Both the default and the current culture are made invariant, so parsing "0.5" and
		// printing "0.00" use a dot on every machine.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Start();
		string line;
		// Reading stops at the end of input, or when Do returns false after quit or once the game
		// has ended.
		while ((line = Console.In.ReadLine()) != null && Do(line)) { }
		return 0;
	}

	/// <summary>A new start: every object, the clock and the input are cleared; "loading" is built.</summary>
	public static void Start()
	{
		Engine.Reset();
		Scenes.Register();
		// The loading scene is built directly rather than queued like later loads, so its
		// behaviours wake before the first frame runs.
		Engine.Build("loading", false);
	}

	/// <summary>Runs one command; false once the program has ended.</summary>
	public static bool Do(string line)
	{
		// Splits into at most two parts, the command and everything after it, so "type code AB CD"
		// keeps "AB CD" whole; a blank line does nothing.
		string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		string rest = words.Length > 1 ? words[1] : string.Empty;
		switch (words[0])
		{
			case "wait":
				// A frame counts as 1/50 s: "wait 1.5" runs 75 steps and "wait 0.005" runs none.
				// Stepping stops early once the engine has quit.
				for (int i = (int)Math.Round(float.Parse(rest, CultureInfo.InvariantCulture) * 50); i > 0 && !Engine.quit; i--) Engine.Step();
				break;
			case "click":
				// Among active objects of that name, the last one created that has a behaviour
				// with an OnClick method is clicked; every behaviour on it gets the message.
				GameObject button = Active(rest).LastOrDefault(go => go.GetComponents<MonoBehaviour>().Any(c => Engine.Has(c, "OnClick")));
				if (button == null) Console.WriteLine("no button " + rest);
				else button.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
				break;
			case "key":
				// Key names are matched to KeyCode ignoring case.
				Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true));
				break;
			case "swipe":
				// Any word but up, down or left swipes right. The touch moves from (480, 320) in
				// two steps of 30 pixels before the closing null.
				Vector2 d = rest == "up" ? new Vector2(0, 1) : rest == "down" ? new Vector2(0, -1) : rest == "left" ? new Vector2(-1, 0) : new Vector2(1, 0);
				Vector2 from = new Vector2(480, 320);
				Input.QueueTouches(from, from + d * 30, from + d * 60, null);
				break;
			case "touch":
				Input.QueueTouches(new Vector2(480, 320), null);
				break;
			case "tilt":
				// Only x is set, and it keeps that value until the next tilt.
				Input.acceleration.x = float.Parse(rest, CultureInfo.InvariantCulture);
				break;
			case "slide":
			case "type":
				// For both commands the first word names the object and the rest is the value; a
				// missing value is the empty string.
				string[] parts = rest.Split(' ', 2);
				string value = parts.Length > 1 ? parts[1] : string.Empty;
				// Takes the last active object of that name that has a label or a slider; slide
				// sets the slider's value and type sets the label's text.
				GameObject field = Active(parts[0]).LastOrDefault(go => go.GetComponent<UILabel>() != null || go.GetComponent<UISlider>() != null);
				if (field == null) Console.WriteLine("no field " + parts[0]);
				else if (words[0] == "slide") field.GetComponent<UISlider>().value = float.Parse(value, CultureInfo.InvariantCulture);
				else field.GetComponent<UILabel>().text = value;
				break;
			case "screen":
				Console.Write(Screen());
				break;
			case "quit":
				return false;
			default:
				Console.WriteLine("unknown command: " + words[0] + " (wait S, click NAME, key K, swipe DIR, touch, tilt X, slide NAME V, type NAME TEXT, screen, quit)");
				break;
		}
		// If a step set Engine.quit, the program ends after this command.
		return !Engine.quit;
	}

	static IEnumerable<GameObject> Active(string name)
	{
		return Engine.Objects.Where(go => go.name == name && go.activeInHierarchy);
	}

	/// <summary>The active panels, labels, buttons and sliders; the player; the sounds; the banner; the camera.</summary>
	public static string Screen()
	{
		StringWriter s = new StringWriter();
		// The active objects are taken in creation order, and every list below keeps that order.
		List<GameObject> shown = Engine.Objects.Where(go => go.activeInHierarchy).ToList();
		s.WriteLine("--- screen at " + Time.realtimeSinceStartup.ToString("0.00") + " s");
		// A panel is any active object whose name contains "panel" or "dialog", so the scenes'
		// naming decides what is listed.
		s.WriteLine("panels: " + string.Join(", ", shown.Where(go => go.name.Contains("panel") || go.name.Contains("dialog")).Select(go => go.name)));
		foreach (UILabel label in shown.Select(go => go.GetComponent<UILabel>()).Where(l => l != null))
			s.WriteLine("label " + label.name + ": " + label.text);
		s.WriteLine("buttons: " + string.Join(", ", shown.Where(go => go.GetComponents<MonoBehaviour>().Any(c => Engine.Has(c, "OnClick"))).Select(go => go.name)));
		foreach (UISlider slider in shown.Select(go => go.GetComponent<UISlider>()).Where(l => l != null))
			s.WriteLine("slider " + slider.name + ": " + slider.value.ToString("0.00"));
		// Sprites without a sprite name are left out; each line shows the parent's name, the
		// sprite's name, its sprite and its fill amount.
		foreach (UISprite sprite in shown.Select(go => go.GetComponent<UISprite>()).Where(l => l != null && l.spriteName != null))
			s.WriteLine("sprite " + sprite.transform.parent.name + "/" + sprite.name + ": " + sprite.spriteName + " " + sprite.fillAmount.ToString("0.0"));
		if (Player.self && Player.self.gameObject.activeInHierarchy)
		{
			Transform p = Player.self.transform;
			// The player line also names every collider the player's controller is inside.
			s.WriteLine("player: " + Player.self.gameState + " at " + p.position + " heading " + p.forward + ", in " + string.Join(", ", UnityEngine.Physics.Inside(p.GetComponent<CharacterController>()).Select(c => c.name)));
			// The first active character object is taken as the one in use.
			GameObject character = GameManager.self.characters.FirstOrDefault(c => c.activeSelf);
			s.WriteLine("character: " + (character != null ? character.name : "none"));
		}
		s.WriteLine("sounds: " + string.Join(", ", shown.Select(go => go.GetComponent<AudioSource>()).Where(a => a != null && a.isPlaying).Select(a => a.name + " (" + a.volume.ToString("0.00") + ")")));
		s.WriteLine("banner ad: " + (Adunion4Unity.Instance.bannerShown ? "shown" : "hidden"));
		if (Camera.main != null)
			s.WriteLine("camera: " + Camera.main.transform.position + " fog " + RenderSettings.fogStartDistance.ToString("0") + ".." + RenderSettings.fogEndDistance.ToString("0") + " far " + Camera.main.farClipPlane.ToString("0"));
		if (!string.IsNullOrEmpty(FPSCounter.fps)) s.WriteLine("fps: " + FPSCounter.fps);
		return s.ToString();
	}
}
