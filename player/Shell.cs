// The player's commands: wait, click, select, key, drag, look and quit, one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the game from text commands: the constructor turns NAME=VALUE arguments into settings,
/// installs a scene builder on Engine that passes them to Scenes.Build on every load, and loads
/// LogoScene. Run splits a line into words and dispatches, and the input commands advance Engine by
/// frames. After any command, a requested engine quit ends the shell, and Run ignores later lines
/// once Finished is set. Click and select find objects through Listed, the same numbered list look
/// prints, so a name printed by look is the name to type.
/// </summary>
public class Shell
{
	public bool Finished { get; private set; }

	/// <summary>Each NAME=VALUE sets that YSGameManager field; then LogoScene is built.</summary>
	public Shell(IEnumerable<string> settings)
	{
		Dictionary<string, string> values = new Dictionary<string, string>();
		foreach (string setting in settings)
		{
			// An entry with no '=' or starting with '=' is skipped; a=b=c gives key a and value
			// b=c, and a repeated key keeps its last value.
			int eq = setting.IndexOf('=');
			if (eq > 0) values[setting.Substring(0, eq)] = setting.Substring(eq + 1);
		}
		Engine.SceneBuilder = sceneName => Scenes.Build(sceneName, values);
		Engine.LoadSceneNow(SceneCodes.LogoScene.ToString());
	}

	public void Run(string line)
	{
		// Words beyond those a command uses are ignored; a missing word makes the indexing below
		// throw.
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || Finished) return;
		switch (words[0])
		{
			case "wait":
				// Seconds become whole frames: if FrameTime were 0.02, wait 1 would run 50 frames.
				// The loop stops early once a quit is requested.
				int frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Engine.FrameTime);
				for (int i = 0; i < frames && !Engine.QuitRequested; i++) Engine.Frame();
				break;
			case "click": Click(words[1]); Engine.Frame(); break;
			case "select":
				Dropdown dropdown = FindListed(words[1])?.GetComponent<Dropdown>();
				if (dropdown == null) Engine.Print("no dropdown " + words[1]);
				else dropdown.value = int.Parse(words[2]);
				Engine.Frame();
				break;
			case "key":
				// Key names are matched ignoring case, and the press is seen during the one frame
				// that follows.
				Input.KeysDown.Add((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
				Engine.Frame();
				break;
			case "drag": Drag(words.Skip(1).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray()); break;
			case "look": Look(); break;
			// Returns before the check below, which would otherwise call Engine.Quit a second
			// time.
			case "quit":
				Engine.Quit();
				Finished = true;
				return;
			default: Engine.Print("unknown command: " + words[0]); break;
		}
		if (Engine.QuitRequested)
		{
			Engine.Quit();
			Finished = true;
		}
	}

	/// <summary>
	/// p holds start x, y and end x, y. One frame presses at the start, five frames move in even
	/// steps, then one frame releases: from (0,0) to (100,50) the steps pass (20,10) through
	/// (100,50).
	/// </summary>
	void Drag(float[] p)
	{
		Input.mousePosition = new Vector3(p[0], p[1], 0);
		Input.MouseDown = true;
		Input.MouseHeld = true;
		Engine.Frame();
		const int steps = 5;
		for (int i = 1; i <= steps; i++)
		{
			Input.mousePosition = new Vector3(p[0] + (p[2] - p[0]) * i / steps, p[1] + (p[3] - p[1]) * i / steps, 0);
			Engine.Frame();
		}
		Input.MouseHeld = false;
		Engine.Frame();
	}

	void Click(string name)
	{
		GameObject go = FindListed(name);
		if (go == null) { Engine.Print("no " + name + " here"); return; }
		// Clickable passes only with an interactable, enabled Button, an interactable Toggle or a
		// clickable tk2dUIItem, so the final branch always finds its item.
		if (!Clickable(go)) { Engine.Print(name + " takes no click now"); return; }
		Button button = go.GetComponent<Button>();
		Toggle toggle = go.GetComponent<Toggle>();
		if (button != null) button.onClick.Invoke();
		else if (toggle != null) toggle.isOn = !toggle.isOn;
		else go.GetComponent<tk2dUIItem>().Click();
	}

	#region Look

	class Entry
	{
		public GameObject Object;
		public string Name;
		public string Shows;
		public bool Clickable;
		public bool Control;
	}

	GameObject FindListed(string name)
	{
		Entry entry = Listed().FirstOrDefault(e => e.Name == name);
		return entry?.Object;
	}

	void Look()
	{
		Engine.Print("scene: " + Engine.CurrentScene);
		foreach (Entry e in Listed())
		{
			Engine.Print(e.Name + (e.Shows == null ? "" : " \"" + e.Shows + "\"") + (e.Clickable ? " [click]" : ""));
		}
	}

	List<Entry> Listed()
	{
		List<Entry> entries = new List<Entry>();
		// Roots are copied to a list before the walk.
		foreach (GameObject root in Engine.Objects.Where(o => o.transform.parent == null).ToList()) Collect(root, false, entries);
		Dictionary<string, int> counts = new Dictionary<string, int>();
		foreach (Entry e in entries)
		{
			// The first object with a name keeps it; later ones become Name#2, Name#3 and so on in
			// walk order, parents before children.
			counts[e.Name] = counts.TryGetValue(e.Name, out int n) ? n + 1 : 1;
			if (counts[e.Name] > 1) e.Name += "#" + counts[e.Name];
		}
		return entries;
	}

	static void Collect(GameObject go, bool onCanvas, List<Entry> entries)
	{
		// An inactive object hides its whole subtree, as does a YSPanel moved off its local
		// origin.
		if (!go.activeSelf) return;
		onCanvas = onCanvas || go.name == Scenes.CanvasName;
		if (go.GetComponent<YSPanel>() != null && go.transform.localPosition != Vector3.zero) return;
		Entry entry = new Entry { Object = go, Name = go.name, Shows = Shows(go), Clickable = Clickable(go) };
		entry.Control = go.GetComponent<Selectable>() != null || go.GetComponent<tk2dUIItem>() != null;
		// Only objects that show something or are controls get listed, and only under the canvas
		// or on screen; children are walked even when their parent is not listed.
		if ((entry.Shows != null || entry.Control) && (onCanvas || OnScreen(go))) entries.Add(entry);
		foreach (Transform child in go.transform) Collect(child.gameObject, onCanvas, entries);
	}

	static bool OnScreen(GameObject go)
	{
		Camera camera = Camera.main;
		// With no main camera every object counts as on screen.
		if (camera == null) return true;
		Vector3 p = camera.WorldToScreenPoint(go.transform.position);
		return p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;
	}

	static string Shows(GameObject go)
	{
		Text text = go.GetComponent<Text>();
		if (text != null) return NullIfEmpty(text.text);
		TextMesh mesh = go.GetComponent<TextMesh>();
		if (mesh != null) return NullIfEmpty(mesh.text);
		Toggle toggle = go.GetComponent<Toggle>();
		if (toggle != null) return toggle.isOn ? "on" : "off";
		Dropdown dropdown = go.GetComponent<Dropdown>();
		if (dropdown != null) return dropdown.options[dropdown.value].text;
		tk2dSpriteAnimator animator = go.GetComponent<tk2dSpriteAnimator>();
		if (animator != null) return animator.clipName;
		tk2dUIMultiStateToggleButton states = go.GetComponent<tk2dUIMultiStateToggleButton>();
		if (states != null) return "state " + states.Index;
		tk2dSprite tkSprite = go.GetComponent<tk2dSprite>();
		if (tkSprite != null) return tkSprite.spriteName;
		SkeletonAnimation skeleton = go.GetComponent<SkeletonAnimation>();
		// Joins the skin and the track 0 animation name, leaving out whichever is null.
		if (skeleton != null) return NullIfEmpty(string.Join(" ", new[] { skeleton.skeleton.Skin, skeleton.state.GetCurrent(0)?.Animation.Name }.Where(s => s != null)));
		Image image = go.GetComponent<Image>();
		// A partly filled image adds its percentage: a fill of 0.375 shows as 38%.
		if (image != null && image.sprite != null) return image.sprite.name + (image.fillAmount < 1f ? " " + (int)Math.Round(image.fillAmount * 100) + "%" : "");
		SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
		if (sprite != null && sprite.sprite != null) return sprite.sprite.name;
		return null;
	}

	static string NullIfEmpty(string s) { return string.IsNullOrEmpty(s) ? null : s; }

	static bool Clickable(GameObject go)
	{
		Button button = go.GetComponent<Button>();
		// A button needs both interactable and enabled; a toggle needs only interactable.
		if (button != null) return button.interactable && button.enabled;
		Toggle toggle = go.GetComponent<Toggle>();
		if (toggle != null) return toggle.interactable;
		tk2dUIItem item = go.GetComponent<tk2dUIItem>();
		return item != null && item.IsClickable;
	}

	#endregion
}
