// The start: the host's part of booting the game, as its first scene does. The engine itself is the stand-in in
// stubs/UnityEngine; this only places what the first scene and its prefab hold, then hands over to the player loop.
using System;
using UnityEngine;
using VALROVIA.Server.BackendAPI;
using VALROVIA.Server.KnowledgeAPI;

public static class Boot
{
	// The game's server: a setting, pointing at this machine unless NUMBERS_SERVER says otherwise.
	public static string ServerUrl
	{
		get { return Environment.GetEnvironmentVariable("NUMBERS_SERVER") ?? "http://127.0.0.1:8089"; }
	}

	// The kept-alive prefab that the first scene's BootLoader spawns: GameMgr with its inspector-assigned backends.
	public static GameObject MakeGameMgrPrefab()
	{
		GameObject prefab = EngineHost.CreatePrefab("GameMgr");
		AccountBackend account = prefab.AddComponent<AccountBackend>();
		account.Server = ServerUrl;
		account.ClientId = Environment.GetEnvironmentVariable("NUMBERS_CLIENT_ID") ?? "numbers";
		account.ClientSecret = Environment.GetEnvironmentVariable("NUMBERS_CLIENT_SECRET") ?? "numbers-secret";
		KnowledgeBackend knowledge = prefab.AddComponent<KnowledgeBackend>();
		knowledge.EndPointURL = ServerUrl + "/api/v1/knowledge";
		GameMgr mgr = prefab.AddComponent<GameMgr>();
		mgr.m_RealAccountBackend = account;
		mgr.m_RealKnowledgeBackend = knowledge;
		return prefab;
	}

	// The first scene: one object carrying the BootLoader.
	public static BootLoader PlaceBootLoader(GameObject prefab)
	{
		// Placed inactive so its fields are set before Awake, as a scene's objects are.
		GameObject go = new GameObject("BootLoader");
		go.SetActive(false);
		BootLoader loader = go.AddComponent<BootLoader>();
		loader.m_PrefabToInstantiate = prefab;
		loader.m_KeepAlive = true;
		go.SetActive(true);
		return loader;
	}

	// The addresses the code names for crash reports and its FTP hosts: settings, pointing at this machine.
	public static void PointAddressesHere()
	{
		VALROVIA.CrashLog.ErrorReporterInit.ReportServer = ServerUrl;
		FtpMgr.m_FtpLocal = FtpMgr.m_FtpWeb = Environment.GetEnvironmentVariable("NUMBERS_FTP") ?? "127.0.0.1";
		FtpMgr2.m_SiteName = Environment.GetEnvironmentVariable("NUMBERS_FTP_UPLOAD") ?? "ftp://127.0.0.1";
	}

	public static void Start(string runFolder)
	{
		EngineHost.Reset(runFolder);
		PointAddressesHere();
		PlaceBootLoader(MakeGameMgrPrefab());
	}
}
