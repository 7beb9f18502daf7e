using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static PlatformScene;

public class LanguageTests
{
	static TextMesh Label(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		return go.AddComponent<TextMesh>();
	}

	[Fact]
	public void J5_LanguageButtonsChangeLanguageAndRegionLabelsFollowAndARestartReadsThemBack()
	{
		string folder = TestRun.NewFolder();
		TestRun.Boot(folder);
		List<string> exceptions = WatchExceptions();
		MainCamera();
		Assert.Equal("January", TextMgr.Get("Month.January"));

		int changes = 0;
		System.Action counted = () => changes++;
		PrefMgr.m_OnLanguageChange += counted;
		TextMesh[] regions = new TextMesh[3];
		BT_Language french = Place<BT_Language>("BT_French", b =>
		{
			b.gameObject.AddComponent<BoxCollider>();
			b.transform.position = new Vector3(-2, 0, 0);
			b.m_Language = TextMgr.Language.French;
			Set(b, "m_LngName", Label("Name", b.transform));
			Set(b, "m_AutoComputeFlag", true);
			Set(b, "m_Sprt", b.gameObject.AddComponent<SpriteRenderer>());
			for (int i = 0; i < 3; i++) Set(b, "m_TxtRegion" + (i + 1), regions[i] = Label("Region" + i, b.transform));
		});
		BT_LanguageRegion belgium = Place<BT_LanguageRegion>("BT_Belgium", b =>
		{
			b.gameObject.AddComponent<BoxCollider>();
			b.transform.position = new Vector3(2, 0, 0);
			Set(b, "m_SubLang", TextMgr.SubLanguage.Belgium);
		});
		AutoMultiligual label = Place<AutoMultiligual>("Label", l =>
		{
			l.gameObject.AddComponent<TextMesh>();
			l.transform.position = new Vector3(0, 3, 0);
			l.Key = "Month.January";
		});
		EngineHost.Frame();
		TextMesh name = french.transform.Find("Name").GetComponent<TextMesh>();
		Assert.Equal("Français", name.text);
		Assert.Equal("Flag_fr-FR", french.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("January", label.GetComponent<TextMesh>().text);
		Assert.False(regions[0].gameObject.activeSelf);

		// The French button: the language changes, is told, and the label shows the French text.
		Click(french.transform.position);
		EngineHost.Frame();
		Assert.Equal(TextMgr.Language.French, PrefMgr.GetCurrentLanguage());
		Assert.Equal(1, changes);
		Assert.Equal("Janvier", label.GetComponent<TextMesh>().text);
		Assert.Equal(Color.white, name.color);
		Assert.True(regions[0].gameObject.activeSelf);
		Assert.Equal(Color.white, regions[0].color);

		// The Belgian region keeps French and changes the sub-language.
		Click(belgium.transform.position);
		EngineHost.Frame();
		Assert.Equal(TextMgr.Language.French, PrefMgr.GetCurrentLanguage());
		Assert.Equal(TextMgr.SubLanguage.Belgium, PrefMgr.GetCurrentSubLanguage());
		Assert.Equal(2, changes);
		Assert.Equal(Color.white, regions[1].color);
		Assert.Equal(Color.black, regions[0].color);
		// The same choice again changes nothing.
		Click(belgium.transform.position);
		Assert.Equal(2, changes);
		PrefMgr.m_OnLanguageChange -= counted;
		NoExceptions(exceptions);

		// A restart on the same folder reads the choice back.
		TestRun.Boot(folder);
		Assert.Equal(TextMgr.Language.French, PrefMgr.GetCurrentLanguage());
		Assert.Equal(TextMgr.SubLanguage.Belgium, PrefMgr.GetCurrentSubLanguage());
		Assert.Equal("Janvier", TextMgr.Get("Month.January"));
	}
}
