using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// The Unity player's part: starts the game, passes taps on as NGUI does, runs frames and prints the screen.
/// </summary>
public static class Host
{
	/// <summary>Game time run after each tap.</summary>
	public const float TapSeconds = 3f;
	const float Step = 1f / 30f;

	/// <summary>Seeds Random from GAME_SEED, makes the AppManager and loads SceneTop until its fade-in ends.</summary>
	public static void Start()
	{
		int seed;
		UnityEngine.Random.seed = int.TryParse(Environment.GetEnvironmentVariable("GAME_SEED"), out seed) ? seed : 1;
		EngineHost.ResourceLoader = Scenes.Asset;
		EngineHost.SceneBuilder = Scenes.Build;
		EngineHost.Build(Scenes.AppManager);
		Application.LoadLevel("SceneTop");
		Run(TapSeconds);
	}

	public static void Run(float seconds)
	{
		for (float t = 0; t < seconds; t += Step) EngineHost.Frame(Step);
	}

	public static void Quit() { EngineHost.Quit(); }

	/// <summary>Sends OnClick to the named button where it can be tapped now, else says why not.</summary>
	public static string Tap(string name)
	{
		GameObject button = Buttons().FirstOrDefault(go => go.name == name && go.activeInHierarchy) ?? Buttons().FirstOrDefault(go => go.name == name);
		if (button == null) return name + ": no such button here";
		if (!CanTap(button)) return name + ": cannot be tapped now";
		button.SendMessage("OnClick");
		return "tapped " + name;
	}

	static IEnumerable<GameObject> Buttons()
	{
		return EngineHost.SceneObjects.Where(go => go.GetComponent<MainButtonManager>() != null);
	}

	public static bool CanTap(GameObject button)
	{
		BoxCollider collider = button.GetComponent<BoxCollider>();
		if (!button.activeInHierarchy || collider == null || !collider.enabled || !OnScreen(button.transform)) return false;
		GameObject cover = Cover();
		return cover == null || IsUnder(button.transform, cover.transform);
	}

	/// <summary>The topmost active object under EffectPanel with an enabled collider: a fade or a window.</summary>
	static GameObject Cover()
	{
		GameObject panel = GameObject.FindGameObjectWithTag("EffectPanel");
		if (panel == null) return null;
		for (int i = panel.transform.childCount - 1; i >= 0; i--)
		{
			GameObject child = panel.transform.GetChild(i).gameObject;
			if (child.GetComponentsInChildren<BoxCollider>().Any(c => c.enabled)) return child;
		}
		return null;
	}

	/// <summary>The screen is 640 x 960 around its centre: a button moved outside it cannot be tapped.</summary>
	static bool OnScreen(Transform t)
	{
		float x = 0, y = 0;
		for (; t != null; t = t.parent) { x += t.localPosition.x; y += t.localPosition.y; }
		return Math.Abs(x) <= 320 && Math.Abs(y) <= 480;
	}

	static bool IsUnder(Transform t, Transform root)
	{
		for (; t != null; t = t.parent) if (t == root) return true;
		return false;
	}

	/// <summary>The loaded scene, the active labels' texts, and the buttons that can be tapped now.</summary>
	public static string Screen()
	{
		StringBuilder sb = new StringBuilder("== " + Application.loadedLevelName + " ==\n");
		foreach (GameObject go in EngineHost.SceneObjects)
		{
			UILabel label = go.GetComponent<UILabel>();
			if (label != null && label.enabled && go.activeInHierarchy && !string.IsNullOrEmpty(label.text)) sb.Append(label.text).Append('\n');
		}
		sb.Append("buttons: ").Append(string.Join(", ", Buttons().Where(CanTap).Select(go => go.name)));
		return sb.ToString();
	}
}
