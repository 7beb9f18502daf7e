using UnityEngine;
using Xunit;

public class StartupTests
{
	[Fact]
	public void BootLoaderStartsOneKeptAliveGameMgrWithItsManagers()
	{
		GameMgr mgr = TestRun.Boot();

		Assert.Same(Object.FindObjectOfType<GameMgr>(), mgr);
		Assert.NotNull(mgr.m_SlotMgr);
		Assert.NotNull(mgr.m_AppInfoMgr);
		Assert.NotNull(mgr.m_TouchMgr);
		Assert.Equal("English", TextMgr.Get("LanguageName"));
		Assert.Same(mgr.m_RealAccountBackend, mgr.m_AccountBkdMgr);

		// Update runs: a minute after the start the app info manager records its first sync date.
		Assert.False(mgr.m_DataStorer.HasKey("AppInfos/LastSyncDate"));
		EngineHost.RunSeconds(61f);
		Assert.True(mgr.m_DataStorer.HasKey("AppInfos/LastSyncDate"));

		// A second boot (the first scene loaded again) creates no second GameMgr.
		global::Boot.PlaceBootLoader(mgr.gameObject);
		Application.LoadLevel("ScIntro");
		EngineHost.RunFrames(3);
		Assert.Single(Object.FindObjectsOfType<GameMgr>());
		Assert.Same(mgr, GameMgr.m_Instance);
	}
}
