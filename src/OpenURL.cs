using UnityEngine;

/// <summary>
/// A touchable that opens m_URL when touched down, through the static OpenUrl, which also reports
/// the URL as a button use to analytics.
/// </summary>
public class OpenURL : Touchable
{
	public string m_URL = "http://studio.example";

	public static void OpenUrl(string _url, string _title, bool _forceNewPage)
	{
		Application.OpenURL(_url);
		GameMgr.m_Instance.m_AnalyticsMgr.UseAButton(_url);
	}

	public override void OnTouchDown()
	{
		base.OnTouchDown();
		OpenUrl(m_URL, "DragonBox", true);
	}
}
