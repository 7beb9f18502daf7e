using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test runs the engine stand-in in a fresh folder of its own, and most boot the game as its start does.
public static class TestRun
{
	public static string NewFolder()
	{
		string dir = Path.Combine(Path.GetTempPath(), "numbers-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	// The engine reset in a new folder, then the game booted through its BootLoader and started.
	public static GameMgr Boot(string folder = null)
	{
		global::Boot.Start(folder ?? NewFolder());
		EngineHost.RunFrames(2);
		return GameMgr.m_Instance;
	}
}
