// The host's part, as Unity's player and a touch screen do it: runs frames at 60 a second and carries out
// typed commands (see README).
using System;
using System.Globalization;
using System.Linq;
using pumpkin.swf;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// One frame is a sixtieth of a second of game time. Every command advances time only in whole
	/// frames.
	/// </summary>
	const float FrameTime = 1f / 60;

	// A new scene, its first frame run.
	public static void Start ()
	{
		Engine.Reset ();
		Scene.Build ();
		Engine.Frame (FrameTime);
	}

	public static void Frames (int count)
	{
		for (int i = 0; i < count; i++) Engine.Frame (FrameTime);
	}

	// Carries out one command; false once it is quit.
	public static bool Do (string line)
	{
		// Only the first space splits, so an argument may hold spaces, such as a button's text. A
		// blank line yields an empty first word, which is ignored.
		string[] words = line.Trim ().Split (' ', 2);
		string argument = words.Length > 1 ? words [1].Trim () : string.Empty;
		switch (words [0]) {
		case "press":
			GameObject button = GameObject.Find (argument);
			if (button == null) { Console.WriteLine ("no button " + argument + " on the screen"); break; }
			// Held for one frame and released on the next, so scripts see each edge in a frame of
			// its own.
			button.SendMessage ("OnPress", true);
			Frames (1);
			button.SendMessage ("OnPress", false);
			Frames (1);
			break;
		case "swipe":
			// The swipe starts at the middle of a 720 by 1280 screen and moves 200 units while
			// held. Any argument but "up" swipes down.
			Input.mousePosition = new Vector3 (360, 640, 0);
			Input.fire1 = true;
			Frames (1);
			Input.mousePosition = new Vector3 (360, argument == "up" ? 840 : 440, 0);
			Frames (1);
			Input.fire1 = false;
			Frames (1);
			break;
		case "wait":
			// "wait 0.5" runs 30 frames, and less than half a frame runs none. A non-number
			// throws.
			Frames ((int)Math.Round (double.Parse (argument, CultureInfo.InvariantCulture) / FrameTime));
			break;
		case "click":
			// A click that no button matches stays pending until a button with that text is drawn.
			GUI.click = argument;
			Frames (1);
			break;
		case "scroll":
			// Only scroll lists on active objects are moved.
			foreach (NGUIScroll scroll in UnityEngine.Object.FindObjectsOfType<NGUIScroll> ()) {
				Transform contents = scroll._ScrollContents.transform;
				contents.localPosition = new Vector3 (contents.localPosition.x, contents.localPosition.y + float.Parse (argument, CultureInfo.InvariantCulture), 0);
			}
			Frames (1);
			break;
		case "show":
			Console.Write (Screen ());
			break;
		case "quit":
			return false;
		case "":
			break;
		default:
			Console.WriteLine ("commands: press NAME, swipe up|down, wait SECONDS, click TEXT, scroll UNITS, show, quit");
			break;
		}
		return true;
	}

	// What the screen shows: state, window, popup, the player, the backgrounds and each visible widget.
	public static string Screen ()
	{
		// This relies on the scene from Scene.Build. Without _Player1 or its _Player1Char movie
		// clip, it throws.
		Transform player = Dconf._Player1.transform;
		string text = "state " + Dconf.state + ", window " + Or (Dconf.window) + ", popup " + Or (Dconf.popup) + "\n"
			+ "player lane " + Dconf.playerLine + ", height " + Math.Round (player.position.y) + ", animation "
			+ player.FindChild ("_Player1Char").GetComponent<MovieClipBehaviour> ().movieClip.currentLabel + ", speed " + Math.Round (Dconf.DebugSpeed) + "\n";
		foreach (Renderer renderer in UnityEngine.Object.FindObjectsOfType<Renderer> ())
			text += renderer.name + " texture offset " + renderer.material.mainTextureOffset.x.ToString ("0.#####", CultureInfo.InvariantCulture) + "\n";
		foreach (MonoBehaviour widget in UnityEngine.Object.FindObjectsOfType<MonoBehaviour> ().Where (w => (w is UILabel || w is UISprite || w is UISlider) && Visible (w))) {
			string name = widget.transform.parent.name + "/" + widget.name;
			if (widget is UILabel label) text += name + " \"" + label.text.Replace ("\n", " ") + "\"\n";
			if (widget is UISprite sprite && sprite.spriteName != null) text += name + " [" + sprite.spriteName + "]\n";
			if (widget is UISlider slider) text += name + " " + slider.value.ToString ("0.00", CultureInfo.InvariantCulture) + "\n";
		}
		text += "buttons: " + string.Join (", ", UnityEngine.Object.FindObjectsOfType<ButtonAction> ().Where (Visible).Select (b => b.name)) + "\n";
		return text;
	}

	/// <summary>
	/// Dconf keeps an empty string for "none".
	/// </summary>
	static string Or (string name) { return name == string.Empty ? "-" : name; }

	// Zero scale hides a widget as surely as an inactive object does.
	static bool Visible (MonoBehaviour widget)
	{
		// Only the x scale is checked, on the widget and on every ancestor.
		for (Transform t = widget.transform; t != null; t = t.parent)
			if (t.localScale.x == 0) return false;
		return true;
	}
}
