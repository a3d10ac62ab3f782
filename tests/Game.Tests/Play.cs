using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game as the host does: a fresh engine and PlayerPrefs file per test, frames at the clock's pace.
/// </summary>
static class Play
{
	public static readonly string Repo = FindRepo(AppContext.BaseDirectory) ?? FindRepo(SourceDir());
	public static readonly int Port = FreePort();

	/// <summary>A fresh engine with an empty PlayerPrefs file; saves made here are read by the next Boot.</summary>
	public static void Reset()
	{
		Directory.SetCurrentDirectory(Repo);    // where the server stand-in looks for its tables
		try { GameServer.Stop(); } catch (NullReferenceException) { }    // left running by a test that failed half-way
		StandInPlayer.Shutdown();
		Host.NewProcess();
		if (Prefs != null) File.Delete(Prefs);
		Prefs = Path.Combine(Path.GetTempPath(), "tests-prefs-" + Guid.NewGuid().ToString("N") + ".json");
		StandInPlayer.Init(Path.Combine(Repo, "game"), Prefs);
		// the client's server setting points at this test's port (others may be running the game on the shipped one)
		ClientConstData data = (ClientConstData)typeof(ClientConstDataMgr).GetField("_data", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ClientConstDataMgr.Instance);
		data.DevServerUrl = "http://127.0.0.1:" + Port;
	}

	public static string Prefs { get; private set; }

	/// <summary>Builds the boot scene over the current PlayerPrefs file and plays seconds.</summary>
	public static void Boot(float seconds = 4f)
	{
		Host.Boot(Repo, Prefs);
		Host.Wait(seconds);
	}

	/// <summary>A server on the game's port answering each request (path, body) with (status, body).</summary>
	public static IDisposable Serve(Func<string, string, (int, string)> answer)
	{
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
		listener.Start();
		new Thread(() =>
		{
			HttpListenerContext ctx;
			while ((ctx = Next(listener)) != null)
			{
				(int status, string body) = answer(ctx.Request.Url.AbsolutePath, new StreamReader(ctx.Request.InputStream).ReadToEnd());
				byte[] bytes = Encoding.UTF8.GetBytes(body);
				ctx.Response.StatusCode = status;
				ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
				ctx.Response.Close();
			}
		}) { IsBackground = true }.Start();
		return listener;
	}

	/// <summary>A version check's reply that lets the game start, pointing it at this test's port.</summary>
	public static string VersionReply()
	{
		return "{\"apiVersion\":\"\",\"bundleRev\":1,\"bundleUrl\":\"http://127.0.0.1/\",\"gameServerUrl\":\"http://127.0.0.1:" + Port + "\"}";
	}

	/// <summary>Posts json to the server on the game's port, as another player's client would.</summary>
	public static void Post(string path, string json)
	{
		using (System.Net.Http.HttpClient client = new System.Net.Http.HttpClient())
			client.PostAsync("http://127.0.0.1:" + Port + path, new System.Net.Http.StringContent(json)).Result.EnsureSuccessStatusCode();
	}

	static HttpListenerContext Next(HttpListener listener)
	{
		try { return listener.GetContext(); }
		catch (Exception) { return null; }
	}

	static int FreePort()
	{
		System.Net.Sockets.TcpListener probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	// the folder holding game/Resources, upward from start (the build output may live outside the repository)
	static string FindRepo(string start)
	{
		for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
			if (Directory.Exists(Path.Combine(d.FullName, "game", "Resources"))) return d.FullName;
		return null;
	}

	static string SourceDir([System.Runtime.CompilerServices.CallerFilePath] string file = "") { return Path.GetDirectoryName(file); }

	/// <summary>The shown controller of that type, or null.</summary>
	public static Component Shown(Type type)
	{
		return StandInPlayer.Roots.SelectMany(r => r.GetComponentsInChildren<Component>()).FirstOrDefault(c => type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy);
	}

	public static T Shown<T>() where T : Component { return (T)Shown(typeof(T)); }
}
