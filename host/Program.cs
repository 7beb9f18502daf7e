// The start command: boots the game on the engine stand-in and runs its player loop.
// Usage: Host [frames] [run folder]
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		int frames = args.Length > 0 ? int.Parse(args[0]) : 100;
		string runFolder = args.Length > 1 ? args[1] : Path.Combine(Path.GetTempPath(), "numbers-run");
		Boot.Start(runFolder);
		EngineHost.RunFrames(frames);
		Console.WriteLine("Ran " + frames + " frames; GameMgr started: " + (GameMgr.m_Instance != null));
		return GameMgr.m_Instance != null ? 0 : 1;
	}
}
