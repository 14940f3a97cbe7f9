// Host: small makers for the objects a Unity scene would hold (UI parts, prefabs, placeholder art),
// used by every scene builder, and the scene registration that points each script url at the
// server stand-in.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Build
{
	// http://127.0.0.1:<port> of the server stand-in; set by Program (or the tests) before a scene loads.
	public static string ServerBase = "http://127.0.0.1:8080";

	// The scene's Analitics object with its GoogleAnalyticsV3.
	public static void Analytics(string sceneName)
	{
		var analytics = new GameObject("Analitics");
		analytics.AddComponent<Analitics>().googleAnalytics = analytics.AddComponent<GoogleAnalyticsV3>();
		analytics.GetComponent<Analitics>().SceneName = sceneName;
	}

	// Registers a scene builder; after the build every script url field points at the server stand-in.
	public static void Scene(int buildIndex, Action build)
	{
		Player.RegisterScene(buildIndex, () => { build(); PointUrlsAtServer(); });
	}

	// Every string field named url/URL of a script whose value is an http(s)/ws(s) address keeps its
	// path and query but goes to the server stand-in (ws stays ws, so socket urls stay socket urls).
	public static void PointUrlsAtServer()
	{
		var server = new Uri(ServerBase);
		foreach (GameObject go in Player.SceneObjects)
			foreach (Component c in go.GetComponents<Component>())
			{
				if (c == null) continue;
				foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (f.FieldType != typeof(string) || !f.Name.Equals("url", StringComparison.OrdinalIgnoreCase)) continue;
					string value = (string)f.GetValue(c);
					if (value == null || !Uri.TryCreate(value, UriKind.Absolute, out Uri old)) continue;
					if (!value.StartsWith("http") && !value.StartsWith("ws")) continue;
					string scheme = old.Scheme.StartsWith("ws") ? "ws" : "http";
					f.SetValue(c, scheme + "://" + server.Host + ":" + server.Port + old.PathAndQuery);
				}
			}
	}

	// Folder holding the project (found by walking up from the binary to the folder with src/Languages).
	public static string RepoRoot()
	{
		string dir = AppContext.BaseDirectory;
		while (dir != null && !Directory.Exists(Path.Combine(dir, "src", "Languages")))
			dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
		return dir ?? Directory.GetCurrentDirectory();
	}

	// The inactive holder prefabs live under; Instantiate(prefab) makes an active copy at the root.
	public static GameObject Prefabs()
	{
		var holder = new GameObject("Prefabs");
		holder.SetActive(false);
		return holder;
	}

	public static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform);
		if (!active) go.SetActive(false);
		return go;
	}

	// A UI object: RectTransform sized like a list cell, so the scripts' layout maths has sizes to use.
	public static GameObject UI(string name, GameObject parent = null, bool active = true)
	{
		var go = new GameObject(name, typeof(RectTransform));
		if (parent != null) go.transform.SetParent(parent.transform);
		go.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 100);
		if (!active) go.SetActive(false);
		return go;
	}

	public static GameObject Panel(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = UI(name, parent, active);
		go.AddComponent<Image>();
		return go;
	}

	public static Text Text(string name, GameObject parent, string text = "")
	{
		var t = UI(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	// A Text translated by LocalizationUIText with the given language key.
	public static Text Label(string name, GameObject parent, string key)
	{
		Text t = Text(name, parent);
		t.gameObject.AddComponent<LocalizationUIText>().key = key;
		return t;
	}

	public static Image Image(string name, GameObject parent, Sprite sprite = null)
	{
		var i = UI(name, parent).AddComponent<Image>();
		i.sprite = sprite;
		return i;
	}

	// A Button with what its inspector onClick would call; a label key adds a translated caption.
	public static Button Button(string name, GameObject parent, UnityAction onClick = null, string labelKey = null, bool active = true)
	{
		GameObject go = UI(name, parent);
		go.AddComponent<Image>();
		var b = go.AddComponent<Button>();
		if (onClick != null) b.onClick.AddListener(onClick);
		if (labelKey != null) Label(name + "Label", go, labelKey);
		if (!active) go.SetActive(false);
		return b;
	}

	public static InputField Input(string name, GameObject parent)
	{
		return UI(name, parent).AddComponent<InputField>();
	}

	public static Slider Slider(string name, GameObject parent)
	{
		return UI(name, parent).AddComponent<Slider>();
	}

	public static AudioSource Sound(string name)
	{
		return Obj(name).AddComponent<AudioSource>();
	}

	// Placeholder art: blank sprites and plain materials, named after what they stand for.
	public static Sprite Sprite(string name)
	{
		Sprite s = UnityEngine.Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
		s.name = name;
		return s;
	}

	public static Material Material(string name)
	{
		return new Material(Shader.Find("Diffuse")) { name = name };
	}

	public static TextAsset TextAsset(string path)
	{
		return new TextAsset(File.ReadAllText(path)) { name = Path.GetFileNameWithoutExtension(path) };
	}

	public static GameObject Find(string name)
	{
		foreach (GameObject go in Player.SceneObjects)
			if (go.name == name) return go;
		return null;
	}
}
