// Tests: the server stand-in (started once per test run on a free 127.0.0.1 port), a fresh engine
// and a fresh PlayerPrefs file for each test, and a few look-ups over the loaded scene.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	public static string ServerBase { get; private set; }
	static readonly object gate = new object();
	static readonly List<Process> servers = new List<Process>();

	protected readonly List<string> Logs = new List<string>();
	readonly string prefsFile = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".prefs");

	protected GameTest()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		StartServer();
		Player.Reset();
		// Statics that live as long as the process in Unity too; each test starts like a new run.
		typeof(AdmobAdListener).GetField("_instanceFound", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		Player.Paced = false;
		Player.ResourcesFolder = Path.Combine(Build.RepoRoot(), "example", "Resources");
		Player.PlayerPrefsFile = prefsFile;
		Program.RegisterScenes(ServerBase);
		Player.Logged += Logs.Add;
	}

	public void Dispose()
	{
		Player.Logged -= Logs.Add;
		Player.Reset();
		File.Delete(prefsFile);
	}

	static void StartServer()
	{
		lock (gate)
			if (ServerBase == null) ServerBase = StartServer("");
	}

	// Starts one more server stand-in (stopped when the test run ends); returns its base address.
	protected static string StartServer(string options)
	{
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		var info = new ProcessStartInfo("node", $"stubs/server/server.js {port} {options}")
		{ WorkingDirectory = Build.RepoRoot(), RedirectStandardOutput = true, UseShellExecute = false };
		Process server = Process.Start(info);
		lock (gate)
		{
			if (servers.Count == 0) AppDomain.CurrentDomain.ProcessExit += (s, e) => servers.ForEach(p => { try { p.Kill(); } catch (InvalidOperationException) { } });
			servers.Add(server);
		}
		string line;
		while ((line = server.StandardOutput.ReadLine()) != null && !line.StartsWith("listening")) { }
		if (line == null) throw new InvalidOperationException("server stand-in did not start");
		server.StandardOutput.ReadToEndAsync();
		return "http://127.0.0.1:" + port;
	}

	// What another part of the game (a fishing scene) would have posted to the server stand-in.
	protected static string Post(string server, string connector, params (string, string)[] fields)
	{
		using var http = new HttpClient();
		var form = new FormUrlEncodedContent(fields.Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2)));
		return http.PostAsync(server + "/Game/" + connector + "/connector.php", form).Result.Content.ReadAsStringAsync().Result;
	}

	// Loads a scene and runs its first frame (Start of every script).
	protected static void Load(int scene)
	{
		Player.LoadScene(scene);
		Player.Frame();
	}

	// The player's way into the menu: the start scene first (it brings the LanguageManager), then scene 1.
	protected static void OpenMenu()
	{
		Load(0);
		Load(1);
	}

	// Runs frames until done() holds or seconds of real time have passed (web replies take real time).
	protected static bool Until(Func<bool> done, float seconds = 10)
	{
		var clock = Stopwatch.StartNew();
		while (!done() && clock.Elapsed.TotalSeconds < seconds)
		{
			Player.Frame();
			Thread.Sleep(1);
		}
		return done();
	}

	protected static GameObject Obj(string name) =>
		Player.SceneObjects.FirstOrDefault(go => go != null && (go.name == name || go.name == name + "(Clone)"));

	protected static T Get<T>(string name) where T : Component => Obj(name).GetComponent<T>();

	protected static T The<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

	protected static string Text(string name) => Get<UnityEngine.UI.Text>(name).text;

	protected static void Click(string name, int n = 1) => Program.Click(name, n);
}
