using System;
using System.Text;
using UnityEngine;

// Does the engine's part at run time: loads the scene, runs frames of 1/60 s and turns typed commands
// into clicks, drags, key presses and the Android back key.
public static class Host
{
	public const float Dt = 1 / 60f;

	// saved runs before the scene loads, as values saved earlier would be there
	public static void Start(string prefsFile, Action saved = null)
	{
		Engine.Reset();
		Engine.PrefsFile = prefsFile;
		if (saved != null) saved();
		Scene.Register();
		Engine.LoadScene("Main");
		Engine.Frame(Dt);
	}

	public static void Wait(float seconds)
	{
		for (int i = 0; i < (int)Math.Round(seconds / Dt); i++) Engine.Frame(Dt);
	}

	// A button the player can see: active and not moved off screen as the code hides some.
	static bool Visible(GameObject go) { return go.activeInHierarchy && go.transform.position.x > -10000; }

	// Runs one command; returns an error message, or null.
	public static string Run(string line)
	{
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return null;
		string arg = w.Length > 1 ? w[1] : "";
		switch (w[0])
		{
			case "click":
				GameObject button = Engine.Objects.Find(g => g.name == arg && Visible(g) && g.GetComponent<UIButtonMessage>() != null);
				if (button == null) return "no button " + arg;
				button.SendMessage("OnClick");
				Engine.Frame(Dt);
				return null;
			case "swipe":
				Vector3 from = new Vector3(400, 300, 0);
				Vector3 d;
				switch (arg)
				{
					case "left": d = Vector3.left; break;
					case "right": d = Vector3.right; break;
					case "up": d = Vector3.up; break;
					case "down": d = -Vector3.up; break;
					default: return "swipe left, right, up or down";
				}
				Engine.Mouse(true, from);
				Engine.Frame(Dt);
				Engine.Mouse(true, from + d * 100);
				Engine.Frame(Dt);
				Engine.Mouse(false, from + d * 100);
				Engine.Frame(Dt);
				return null;
			case "key":
				KeyCode key;
				if (!Enum.TryParse(arg, true, out key)) return "no key " + arg;
				Engine.PressKey(key);
				Engine.Frame(Dt);
				return null;
			case "back":
				UnityPlayerActivity.current.Back();
				Engine.Frame(Dt);
				return null;
			case "wait":
				float s;
				if (!float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out s)) return "wait SECONDS";
				Wait(s);
				return null;
		}
		return "commands: click NAME, swipe left|right|up|down, key KEY, back, wait SECONDS";
	}

	// The active panels, each visible label as name=text, and the player's position.
	public static string Screen()
	{
		StringBuilder sb = new StringBuilder("panels:");
		GUICamera gui = (GUICamera)UnityEngine.Object.FindObjectOfType(typeof(GUICamera));
		if (gui != null)
			for (int i = 0; i < gui.transform.childCount; i++)
				if (gui.transform.GetChild(i).gameObject.activeSelf) sb.Append(' ').Append(gui.transform.GetChild(i).name);
		sb.Append('\n');
		foreach (GameObject g in Engine.Objects)
		{
			UILabel l = g.GetComponent<UILabel>();
			if (l != null && Visible(g) && l.text != "") sb.Append(g.name).Append('=').Append(l.text).Append('\n');
		}
		GameObject player = Engine.Objects.Find(g => g.tag == "Player");
		sb.Append(player != null ? "player " + player.transform.position : "scene " + Engine.SceneName).Append('\n');
		return sb.ToString();
	}
}
