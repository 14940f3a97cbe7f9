// Host program: does what Unity does for the game's scripts and no more. It builds each scene in
// code, loads scene 0 and feeds the scripts a player's actions read from standard input.
//
// Contract for the scene files (HOST1: scenes 0, 1, 9; HOST2: fishing scenes 2, 3, 11):
//  - Program is `public static partial class Program`. HOST2 implements
//      static partial void RegisterFishingScenes(string serverBase)
//    in its own file; it registers its scenes with Build.Scene(index, builder).
//  - Build.Scene registers a builder and, after it ran, points every script url field at the server
//    stand-in (Build.ServerBase). GameData.AddStore(go, prefabs) adds the shared Store.
//  - Program.RegisterScenes(serverBase) registers every scene; the tests call it too.
//
// Usage: Host --server http://127.0.0.1:<port> --prefs <file> [--resources <dir>] [--seed n] < input.txt
// Input lines: call [Name/]Type.Method [arg] | click [Parent/]Name [n] | set Name value
//              stick x y | tap x y | wait seconds | # comment. End of input quits.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class Program
{
	static partial void RegisterFishingScenes(string serverBase);

	public static void RegisterScenes(string serverBase)
	{
		Build.ServerBase = serverBase;
		Build.Scene(0, StartScene.Create);
		Build.Scene(1, MenuScene.Create);
		Build.Scene(9, LeaderBoardScene.Create);
		RegisterFishingScenes(serverBase);
	}

	static readonly Dictionary<GameObject, (bool shown, string text, GameObject parent)> seen = new Dictionary<GameObject, (bool, string, GameObject)>(ReferenceEqualityComparer.Instance);
	static int shownLevel = -1;

	public static int Main(string[] args)
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		string server = "http://127.0.0.1:8080", prefs = "player.prefs", resources = null;
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--server") server = args[i + 1].TrimEnd('/');
			else if (args[i] == "--prefs") prefs = args[i + 1];
			else if (args[i] == "--resources") resources = args[i + 1];
			else if (args[i] == "--seed") Player.Seed(int.Parse(args[i + 1]));
			else { Console.Error.WriteLine("unknown option " + args[i]); return 2; }
		}
		Player.ResourcesFolder = resources ?? Path.Combine(Build.RepoRoot(), "example", "Resources");
		Player.PlayerPrefsFile = prefs;
		RegisterScenes(server);
		Player.Paced = true;
		Player.LoadScene(0);
		Settle(0.5f);
		string line;
		while (!Player.QuitRequested && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			try
			{
				float wait = Run(line);
				Settle(wait);
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + (e is TargetInvocationException && e.InnerException != null ? e.InnerException : e).Message);
				Report();
			}
		}
		if (!Player.QuitRequested) Application.Quit();
		Console.WriteLine("quit");
		return 0;
	}

	// Runs one input line; returns the game seconds to let pass before the report.
	public static float Run(string line)
	{
		string[] w = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		string rest = w.Length > 1 ? w[1].Trim() : "";
		string[] a = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (w[0])
		{
			case "call": Call(a[0], a.Length > 1 ? rest.Substring(a[0].Length).Trim() : null); return 0.5f;
			case "click": Click(a[0], a.Length > 1 ? int.Parse(a[1]) : 1); return 0.5f;
			case "set": Set(a[0], rest.Substring(a[0].Length).Trim()); return 0.5f;
			case "stick": VCtrlsManager.Stick["Joystick"].Feed(new Vector2(F(a[0]), F(a[1]))); return 0.5f;
			case "tap": Player.Tap(new Vector2(F(a[0]), F(a[1]))); return 0.5f;
			case "wait": return F(a[0]);
			default: throw new ArgumentException("unknown action " + w[0]);
		}
	}

	static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	static IEnumerable<GameObject> Active() => Player.SceneObjects.Where(go => go != null && go.activeInHierarchy).ToList();

	// "Name" matches an object so named or its clone; "Parent/Name" one of those under an object Parent.
	static bool Named(GameObject go, string name)
	{
		int slash = name.LastIndexOf('/');
		string own = name.Substring(slash + 1);
		if (go.name != own && go.name != own + "(Clone)") return false;
		if (slash < 0) return true;
		for (Transform t = go.transform.parent; t != null; t = t.parent)
			if (Named(t.gameObject, name.Substring(0, slash))) return true;
		return false;
	}

	// call [Name/]Type.Method [arg]: the method of the first active component Type (on object Name).
	public static void Call(string target, string arg)
	{
		string objectName = null;
		int slash = target.LastIndexOf('/');
		if (slash >= 0) { objectName = target.Substring(0, slash); target = target.Substring(slash + 1); }
		int dot = target.LastIndexOf('.');
		string typeName = target.Substring(0, dot), methodName = target.Substring(dot + 1);
		Component c = Active().Where(go => objectName == null || Named(go, objectName))
			.SelectMany(go => go.GetComponents<Component>())
			.FirstOrDefault(x => x != null && x.GetType().Name == typeName && (!(x is Behaviour b) || b.enabled));
		if (c == null) throw new ArgumentException("no active " + typeName);
		MethodInfo m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
			.FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == (arg == null ? 0 : 1));
		if (m == null) throw new ArgumentException("no method " + typeName + "." + methodName);
		object[] args = arg == null ? new object[0] : new[] { Convert.ChangeType(arg, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
		m.Invoke(c, args);
	}

	// click Name [n]: the n-th active, interactable Button on objects named Name (or its clones).
	public static void Click(string name, int n)
	{
		Button b = Active().Where(go => Named(go, name)).Select(go => go.GetComponent<Button>())
			.Where(x => x != null && x.interactable).Skip(n - 1).FirstOrDefault();
		if (b == null) throw new ArgumentException("no active button " + name + " " + n);
		b.onClick.Invoke();
	}

	// set Name value: types into the InputField, or sets the Slider or Toggle, on Name.
	public static void Set(string name, string value)
	{
		GameObject go = Active().FirstOrDefault(x => Named(x, name));
		if (go == null) throw new ArgumentException("no active " + name);
		if (go.GetComponent<InputField>() != null) go.GetComponent<InputField>().text = value;
		else if (go.GetComponent<Slider>() != null) go.GetComponent<Slider>().value = F(value);
		else if (go.GetComponent<Toggle>() != null) go.GetComponent<Toggle>().isOn = bool.Parse(value);
		else throw new ArgumentException(name + " takes no value");
	}

	// Lets game time pass (paced: in real time) and the web replies arrive, then prints what changed.
	static void Settle(float seconds)
	{
		if (seconds > 0) Player.RunSeconds(seconds);
		Player.RunUntil(() => !Player.WebRequestPending, 10);
		Report();
	}

	// Prints the Texts whose text changed and the objects shown or hidden since the last report.
	// After a scene load it prints the scene's shown Texts only.
	public static void Report()
	{
		bool newScene = Player.LoadedLevel != shownLevel;
		if (newScene)
		{
			Console.WriteLine("== scene " + Player.LoadedLevel);
			shownLevel = Player.LoadedLevel;
			seen.Clear();
		}
		var now = new Dictionary<GameObject, (bool shown, string text, GameObject parent)>(ReferenceEqualityComparer.Instance);
		var shown = new List<GameObject>();
		var hidden = new List<GameObject>();
		foreach (GameObject go in Player.SceneObjects)
		{
			Text t = go.GetComponent<Text>();
			var state = (shown: go.activeInHierarchy, text: t != null ? t.text : null, parent: go.transform.parent != null ? go.transform.parent.gameObject : null);
			now[go] = state;
			bool had = seen.TryGetValue(go, out var before);
			if (state.shown && t != null && (had && before.shown ? before.text != state.text : !string.IsNullOrEmpty(state.text)))
				Console.WriteLine("  " + go.name + ": " + state.text.Replace("\n", " | ").TrimEnd(' ', '|'));
			if (newScene) continue;
			if (state.shown && (!had || !before.shown)) shown.Add(go);
			if (!state.shown && had && before.shown) hidden.Add(go);
		}
		foreach (var kv in seen)
			if (kv.Value.shown && !now.ContainsKey(kv.Key)) hidden.Add(kv.Key);
		if (shown.Count > 0) Console.WriteLine("  shown: " + Group(shown, now));
		if (hidden.Count > 0) Console.WriteLine("  hidden: " + Group(hidden, seen));
		seen.Clear();
		foreach (var kv in now) seen[kv.Key] = kv.Value;
	}

	// Names of the topmost objects of a list (children of a listed object are left out), counted;
	// parents are taken from the snapshot, since a destroyed object has left its parent.
	static string Group(List<GameObject> objects, Dictionary<GameObject, (bool shown, string text, GameObject parent)> snapshot)
	{
		var set = new HashSet<GameObject>(objects, ReferenceEqualityComparer.Instance);
		return string.Join(", ", objects.Where(go => snapshot[go].parent is null || !set.Contains(snapshot[go].parent))
			.GroupBy(go => go.name).Select(g => g.Count() > 1 ? g.Key + " x" + g.Count() : g.Key));
	}
}
