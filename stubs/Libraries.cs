// Stand-ins for the asset libraries the scripts use: NGUI's widgets (global namespace), iTween's ValueTo,
// uniSWF's movie clips (namespaces pumpkin.*) and UnityScript's parseInt. Only the members the scripts call.
using System;
using System.Collections;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = string.Empty;
	public Color color = new Color (1, 1, 1);

	// Twenty units a character, left-anchored: the centre's x is half the text's width.
	public Bounds CalculateBounds ()
	{
		return new Bounds (new Vector3 (text.Length * 10, 0, 0), new Vector3 (text.Length * 20, 20, 0));
	}
}

public class UISprite : MonoBehaviour
{
	public string spriteName;
}

public class UISlider : MonoBehaviour
{
	float fill;

	// How full the bar is, from 0 to 1.
	public float value { get { return fill; } set { fill = Math.Max (0, Math.Min (1, value)); } }
}

public class UIPanel : MonoBehaviour
{
	public class Anchor
	{
		public int absolute;
	}

	public Anchor topAnchor = new Anchor ();
	public Vector4 baseClipRegion;
}

public class UIWrapContent : MonoBehaviour
{
	public int itemSize;
}

/// <summary>ValueTo tweens a number on its target: onupdate is sent every frame with the eased value,
/// oncomplete once at the end.</summary>
public class iTween : MonoBehaviour
{
	public enum EaseType { easeOutCubic }

	Hashtable args;
	float elapsed;

	public static void ValueTo (GameObject target, Hashtable args)
	{
		target.AddComponent<iTween> ().args = args;
	}

	void Update ()
	{
		float from = Convert.ToSingle (args ["from"]), to = Convert.ToSingle (args ["to"]);
		elapsed += Time.deltaTime;
		float t = Math.Min (1, elapsed / Convert.ToSingle (args ["time"]));
		float eased = 1 - (1 - t) * (1 - t) * (1 - t);
		gameObject.SendMessage ((string)args ["onupdate"], from + (to - from) * eased);
		if (t < 1) return;
		if (args.ContainsKey ("oncomplete")) gameObject.SendMessage ((string)args ["oncomplete"]);
		Destroy (this);
	}
}

namespace pumpkin.display
{
	public class MovieClip
	{
		public string currentLabel = string.Empty;
		public void gotoAndPlay (string label) { currentLabel = label; }
	}
}

namespace pumpkin.swf
{
	public class MovieClipBehaviour : MonoBehaviour
	{
		public pumpkin.display.MovieClip movieClip = new pumpkin.display.MovieClip ();
	}
}

namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		public static int parseInt (string s) { return int.Parse (s); }
	}
}
