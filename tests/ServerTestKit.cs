using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;
using static TestKit;

// What the server jobs' tests share: the server stand-in and the FTP server on this machine, the settings that point
// the game at them, and placing objects as a scene holds them.
public sealed class ServerTestKit : IDisposable
{
	public readonly NumbersServer Server;
	public readonly List<string> Exceptions = new List<string>(), Errors = new List<string>();
	readonly List<Process> m_Ftp = new List<Process>();
	readonly Dictionary<string, string> m_OldEnv = new Dictionary<string, string>();

	public ServerTestKit()
	{
		Server = new NumbersServer(FreePort());
		SetEnv("NUMBERS_SERVER", Server.Url);
	}

	public void SetEnv(string name, string value)
	{
		if (!m_OldEnv.ContainsKey(name)) m_OldEnv[name] = Environment.GetEnvironmentVariable(name);
		Environment.SetEnvironmentVariable(name, value);
	}

	// The game booted as the start does; exceptions logged from then on are kept (a test fails on unexpected ones).
	public GameMgr Boot()
	{
		GameMgr mgr = TestRun.Boot();
		Application.logMessageReceived += (c, s, t) =>
		{
			if (t == LogType.Exception) Exceptions.Add(c);
			if (t == LogType.Error) Errors.Add(c);
		};
		return mgr;
	}

	// Debian's pyftpdlib (under the system python3) on a free port, serving the folder to one user with write rights; "host:port" back.
	public string StartFtp(string dir, string user, string pass)
	{
		int port = FreePort();
		var psi = new ProcessStartInfo("/usr/bin/python3", "-m pyftpdlib -i 127.0.0.1 -p " + port + " -d " + dir + " -u " + user + " -P " + pass + " -w")
		{ RedirectStandardError = true, RedirectStandardOutput = true };
		Process p = Process.Start(psi);
		p.ErrorDataReceived += (s, e) => { };
		p.BeginErrorReadLine();
		p.BeginOutputReadLine();
		m_Ftp.Add(p);
		for (int i = 0; i < 200; i++)
		{
			try { using (new TcpClient("127.0.0.1", port)) return "127.0.0.1:" + port; }
			catch (SocketException) { Thread.Sleep(50); }
		}
		throw new Exception("FTP server did not start");
	}

	public void Dispose()
	{
		foreach (Process p in m_Ftp)
		{
			try { p.Kill(); p.WaitForExit(5000); } catch (InvalidOperationException) { }
		}
		Server.Dispose();
		foreach (KeyValuePair<string, string> e in m_OldEnv) Environment.SetEnvironmentVariable(e.Key, e.Value);
	}

	static int FreePort()
	{
		var l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	// Frames with real waiting between them until the condition holds (network replies come on other threads).
	public static void RunUntil(Func<bool> done, int maxMs = 15000)
	{
		var sw = Stopwatch.StartNew();
		while (!done())
		{
			Assert.True(sw.ElapsedMilliseconds < maxMs, "timed out waiting");
			EngineHost.Frame();
			Thread.Sleep(5);
		}
	}

	// ---- placing a scene's objects ----

	public static GameObject Go(string name, GameObject parent = null, Vector3 pos = default(Vector3), bool active = true)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.position = pos;
		go.SetActive(active);
		return go;
	}

	// A component added to an inactive object, its inspector fields set, then the object activated (Awake then).
	public static T Place<T>(GameObject go, Action<T> fields = null) where T : Component
	{
		bool was = go.activeSelf;
		go.SetActive(false);
		T c = go.AddComponent<T>();
		if (fields != null) fields(c);
		go.SetActive(was);
		return c;
	}

	// A button object: a box collider the mouse ray can hit, and a renderer.
	public static GameObject Button(string name, GameObject parent, Vector3 pos)
	{
		GameObject go = Go(name, parent, pos);
		go.AddComponent<BoxCollider>();
		go.AddComponent<MeshRenderer>();
		return go;
	}

	public static void Camera()
	{
		MainCamera();
	}

	// The sound prefab, the fade prefab and the two scenes a menu's End goes through (ScLoading, then the target).
	public static void RegisterLoading(string target)
	{
		SoundPrefab();
		LoadingCurtainPrefab();
		EngineHost.RegisterScene("ScLoading", () => { Camera(); Go("ScLoading").AddComponent<ScLoading>(); });
		EngineHost.RegisterScene(target, Camera);
	}
}
