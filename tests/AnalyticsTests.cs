using System.Collections.Generic;
using GameAnalyticsSDK;
using GameAnalyticsSDK.Events;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static PlatformScene;
using static TestKit;

public class AnalyticsTests
{
	static void ClearEvents()
	{
		GA_Design.Events.Clear();
		GA_Business.Events.Clear();
		GA_Progression.Events.Clear();
	}

	static string Design(int i) { return (string)GA_Design.Events[i][0]; }

	[Fact]
	public void SceneEnteredLevelWonAndCoinPurchaseReachGameAnalytics()
	{
		TestRun.Boot();
		List<string> exceptions = WatchExceptions();
		ClearEvents();
		SoundPrefab();
		SceneChangeTests.CurtainPrefab();
		EngineHost.RegisterScene("ScIntro", () => MainCamera());
		EngineHost.RegisterScene("ScLoading", () => { MainCamera(); Place<ScLoading>("ScLoading"); });
		EngineHost.RegisterScene("ScPuzzle", () => MainCamera());
		Application.LoadLevel("ScIntro");
		EngineHost.Frame();
		AnalyticsMgr analytics = GameMgr.m_Instance.m_AnalyticsMgr;

		// Entering a scene through the loader: a first entry is flagged once.
		float entered = Time.time;
		ScLoading.LoadLevel("ScPuzzle");
		Assert.Equal("FirstEntry:ScIntro:MenuEnter:ScPuzzle", Design(0));
		Assert.True(RunUntil(() => !GOLoader.m_IsLoading && SceneManager.GetActiveScene().name == "ScPuzzle", 1000));

		// A level: its start goes out as a design event, its win as a progression with its seconds.
		analytics.EnterALevel("Puzzle", "Animals", "Cat");
		EngineHost.RunSeconds(3f);
		analytics.WinCurrentLevel();
		analytics.WinCurrentLevel();
		Assert.Equal("Puzzle:Animals:Cat", Design(1));
		Assert.Single(GA_Progression.Events);
		Assert.Equal(new object[] { GAProgressionStatus.Complete, "Puzzle", "Animals", "Cat", 3 }, GA_Progression.Events[0]);

		// A purchase with coins.
		analytics.BuyItem("Coins", 30, "Puzzle:Animals:Dog");
		Assert.Equal(new object[] { "Coins", 30, "Buy", "Puzzle:Animals:Dog", "InApp" }, Assert.Single(GA_Business.Events));

		// Leaving the page gives its time; the same page again is no first entry.
		analytics.EnterMenuPage("ScPuzzle", true);
		Assert.Equal("FirstEntry:ScPuzzle:MenuQuit:ScPuzzle", Design(2));
		Assert.Equal(Time.time - entered, (float)GA_Design.Events[2][1], 3);
		Assert.Equal("ScPuzzle:MenuEnter:ScPuzzle", Design(3));
		NoExceptions(exceptions);
	}

	[Fact]
	public void AnalyticsRulesPauseRunningLevelsProgressionTiersAndTheComposite()
	{
		TestRun.Boot();
		ClearEvents();
		AnalyticsMgr analytics = GameMgr.m_Instance.m_AnalyticsMgr;

		// A pause of the app is not counted in the page's time.
		analytics.EnterMenuPage("Options");
		EngineHost.RunSeconds(1f);
		EngineHost.Pause(true);
		EngineHost.RunSeconds(3f);
		EngineHost.Pause(false);
		EngineHost.RunSeconds(1f);
		analytics.LeaveMenuPage();
		Assert.Equal(":MenuQuit:Options", Design(1));
		Assert.Equal(2f, (float)GA_Design.Events[1][1], 2);

		// A level still running when another starts, or when a page is entered, is failed.
		analytics.EnterALevel("Ladder", "Ch1", "L1");
		EngineHost.RunSeconds(1f);
		analytics.EnterALevel("Ladder", "Ch1", "L2");
		analytics.EnterMenuPage("Map");
		Assert.Equal(new object[] { GAProgressionStatus.Fail, "Ladder", "Ch1", "L1", 1 }, GA_Progression.Events[0]);
		Assert.Equal(new object[] { GAProgressionStatus.Fail, "Ladder", "Ch1", "L2", 0 }, GA_Progression.Events[1]);

		// The composite hands each event to every service: the GameAnalytics one and the logging one.
		ClearEvents();
		List<string> log = WatchLog();
		CompositeStatisticsService both = new CompositeStatisticsService();
		both.AddStatisticsService(new GAStatisticsService());
		both.AddStatisticsService(new DummyStatisticsService());
		both.Init();
		both.NotifyCustomMetric("Score", "Design");
		both.NotifyCustomMetricValue("Chap1::Tile3", "ProgressionStart", 2.5f);
		both.NotifyCustomMetricValue("Chap1:Tile3", "Other", 1f);
		both.NotifyBuyEvent("Coins", 5, "Hat");
		Assert.Equal(new[] { "STATS: Using Dummy Statistics Service", "STATS: Design : Score",
			"STATS: ProgressionStart : Chap1::Tile3 = 2.5", "STATS: Other : Chap1:Tile3 = 1", "STATS: Achat Coins : 5 for Hat" }, log);
		Assert.Equal("Score", Design(0));
		// Empty tiers drop out, the score is rounded; an unknown group is not sent.
		Assert.Equal(new object[] { GAProgressionStatus.Start, "Chap1", "Tile3", 2 }, Assert.Single(GA_Progression.Events));
		Assert.Single(GA_Business.Events);
	}
}
