using UnityEngine;
using Xunit;
using static MenusHelp;
using static TestKit;

// App info and sessions.
public class AppInfoTests
{
	[Fact]
	public void AppInfoAndSessions()
	{
		string folder = TestRun.NewFolder();
		GameMgr mgr = Boot(folder);
		AppInfoMgr info = mgr.m_AppInfoMgr;
		Assert.True(info.m_FirstOpeningOnThisDevice);
		Assert.Equal(32, info.DeviceID.Length);
		MainCamera();
		Pn_InfoDebug panel = Place<Pn_InfoDebug>("InfoDebug", Vector3.zero, p =>
		{
			p.m_UserIDValue = Go("Uid").AddComponent<TextMesh>();
			p.m_LastSyncDate = Go("Sync").AddComponent<TextMesh>();
			p.m_YourAccount = Go("YourAccount");
		}, null, false);

		// A minute in: the first session is counted and an upload falls due (none sent: no user).
		EngineHost.RunSeconds(59f);
		Assert.Equal(0, info.m_NbPlaySession);
		Assert.False(info.m_FirstSyncDone);
		EngineHost.RunSeconds(2f);
		Assert.Equal(1, info.m_NbPlaySession);
		Assert.True(info.m_FirstSyncDone);
		Assert.False(panel.m_YourAccount.activeSelf);
		Assert.Equal("", panel.m_UserIDValue.text);

		// The next upload is ten minutes later.
		System.DateTime first = info.m_LastSyncDate;
		EngineHost.RunSeconds(590f);
		Assert.Equal(first, info.m_LastSyncDate);
		EngineHost.RunSeconds(11f);
		Assert.NotEqual(first, info.m_LastSyncDate);

		// A short time away is the same session; more than an hour away starts a new one, counted
		// after its first minute.
		EngineHost.Away(600f);
		EngineHost.RunSeconds(61f);
		Assert.Equal(1, info.m_NbPlaySession);
		EngineHost.Away(3700f);
		EngineHost.RunSeconds(61f);
		Assert.Equal(2, info.m_NbPlaySession);

		NoErrors();

		// The next start in the same folder keeps the first opening, device and session count; a
		// signed-in user is kept too, and the debug panel shows the id.
		string device = info.DeviceID;
		EngineHost.Quit();
		info = Boot(folder).m_AppInfoMgr;
		Assert.False(info.m_FirstOpeningOnThisDevice);
		Assert.Equal(device, info.DeviceID);
		Assert.Equal(2, info.m_NbPlaySession);
		Assert.True(info.m_FirstSyncDone);
		info.SetCurrentUserID("uid-7");
		EngineHost.Quit();
		info = Boot(folder).m_AppInfoMgr;
		Assert.Equal("uid-7", info.CurrentUserID);
		MainCamera();
		panel = Place<Pn_InfoDebug>("InfoDebug", Vector3.zero, p =>
		{
			p.m_UserIDValue = Go("Uid").AddComponent<TextMesh>();
			p.m_LastSyncDate = Go("Sync").AddComponent<TextMesh>();
			p.m_YourAccount = Go("YourAccount");
		}, null, false);
		EngineHost.Frame();
		Assert.Equal("uid-7", panel.m_UserIDValue.text);
		EngineHost.RunSeconds(10f);
		Assert.True(panel.m_YourAccount.activeSelf);
		Assert.Equal(info.m_LastSyncDate.ToString(), panel.m_LastSyncDate.text);
		NoErrors();
	}
}
