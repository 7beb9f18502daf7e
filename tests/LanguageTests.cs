/*
 * Checks the game's language handling end to end. Both tests start the game in a test folder,
 * place language buttons and self-translating labels, click them through the shared test kit, then
 * read back the current language, sub-language and shown texts. The first counts language-change
 * notifications and reboots on the same folder to see the choice kept. The second starts the game
 * with a set device language and checks line breaking, unknown keys and which language wins on a
 * later start. Both require that no exception was raised before their final restarts.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static PlatformScene;
using static TestKit;

public class LanguageTests
{
	/// <summary>
	/// Creates a TextMesh child under parent; BT_Language receives these as its name and region
	/// labels through SetField.
	/// </summary>
	static TextMesh Label(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		return go.AddComponent<TextMesh>();
	}

	[Fact]
	public void LanguageButtonsChangeLanguageAndRegionLabelsFollowAndARestartReadsThemBack()
	{
		string folder = TestRun.NewFolder();
		TestRun.Boot(folder);
		List<string> exceptions = WatchExceptions();
		MainCamera();
		// Before any choice the key reads in English; after the restart the same key is expected
		// in French.
		Assert.Equal("January", TextMgr.Get("Month.January"));

		int changes = 0;
		// Kept in a variable so the same delegate can be removed at the end, since the event is
		// reached through the type and outlives this test.
		System.Action counted = () => changes++;
		PrefMgr.m_OnLanguageChange += counted;
		TextMesh[] regions = new TextMesh[3];
		BT_Language french = Place<BT_Language>("BT_French", b =>
		{
			b.gameObject.AddComponent<BoxCollider>();
			b.transform.position = new Vector3(-2, 0, 0);
			b.m_Language = TextMgr.Language.French;
			SetField(b, "m_LngName", Label("Name", b.transform));
			SetField(b, "m_AutoComputeFlag", true);
			SetField(b, "m_Sprt", b.gameObject.AddComponent<SpriteRenderer>());
			// The three labels fill m_TxtRegion1 to m_TxtRegion3, and regions keeps them so their
			// colours can be checked after each click.
			for (int i = 0; i < 3; i++) SetField(b, "m_TxtRegion" + (i + 1), regions[i] = Label("Region" + i, b.transform));
		});
		BT_LanguageRegion belgium = Place<BT_LanguageRegion>("BT_Belgium", b =>
		{
			b.gameObject.AddComponent<BoxCollider>();
			b.transform.position = new Vector3(2, 0, 0);
			SetField(b, "m_SubLang", TextMgr.SubLanguage.Belgium);
		});
		AutoMultiligual label = Place<AutoMultiligual>("Label", l =>
		{
			l.gameObject.AddComponent<TextMesh>();
			l.transform.position = new Vector3(0, 3, 0);
			l.Key = "Month.January";
		});
		EngineHost.Frame();
		TextMesh name = french.transform.Find("Name").GetComponent<TextMesh>();
		// After one frame the button shows its own name and flag, the label is still English, and
		// the first region label is hidden.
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
		// The white mark moves from the first region label to the second, so regions[1] belongs to
		// Belgium in this setup.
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

	// The game started as its start does, on a device in that language.
	static void Start(string folder, SystemLanguage device)
	{
		// Two frames run after the device language is set, so the game has settled before the test
		// reads the language.
		global::Boot.Start(folder);
		EngineHost.SystemLanguage = device;
		EngineHost.RunFrames(2);
	}

	/// <summary>
	/// Places a choose button under column at height y, named from its language and sub-language so
	/// each name differs; its TextMesh colour marks whether it is chosen.
	/// </summary>
	static BT_ChooseLanguage Choose(Transform column, TextMgr.Language lang, TextMgr.SubLanguage sub, float y)
	{
		return Place<BT_ChooseLanguage>("Choose" + lang + sub, b =>
		{
			b.gameObject.AddComponent<TextMesh>();
			b.gameObject.AddComponent<BoxCollider>();
			b.transform.position = new Vector3(0, y, 0);
			b.m_Language = lang;
			b.m_SubLanguage = sub;
		}, column);
	}

	[Fact]
	public void LanguageRulesDeviceLanguageSavedChoiceChooseButtonsLineBreaksAndUnknownKeys()
	{
		// A first start follows the device's language.
		string folder = TestRun.NewFolder();
		Start(folder, SystemLanguage.French);
		List<string> exceptions = WatchExceptions();
		Assert.Equal(TextMgr.Language.French, PrefMgr.GetCurrentLanguage());
		Assert.Equal("Nom", TextMgr.Get("Profile.Name"));
		// An unknown key comes back as its own text.
		Assert.Equal("No.Such.Key", TextMgr.Get("No.Such.Key"));

		// A label breaks its text before a word would pass its line length.
		MainCamera();
		AutoMultiligual label = Place<AutoMultiligual>("Label", l =>
		{
			l.gameObject.AddComponent<TextMesh>();
			l.transform.position = new Vector3(3, 3, 0);
			l.Key = "ErrorMessage.InvalidEmail";
			// With 12 characters per line, breaks fall at spaces: "Cette adresse" would be 13
			// characters, so it splits, while "e-mail n'est" is exactly 12 and stays on one line.
			l.NbrMaxCharPerLine = 12;
		});
		Transform column = new GameObject("Languages").transform;
		Choose(column, TextMgr.Language.English, TextMgr.SubLanguage.None, 2);
		BT_ChooseLanguage french = Choose(column, TextMgr.Language.French, TextMgr.SubLanguage.None, 0);
		BT_ChooseLanguage swiss = Choose(column, TextMgr.Language.French, TextMgr.SubLanguage.Switzerland, -2);
		BT_ChooseLanguage chinese = Choose(column, TextMgr.Language.ChineseSimplified, TextMgr.SubLanguage.None, -4);
		EngineHost.Frame();
		Assert.Equal("Cette\nadresse\ne-mail n'est\npas valide.", label.GetComponent<TextMesh>().text);
		// The chosen button takes the first colour and the others the second; French starts chosen
		// because the device language made it current.
		Color on = new Color(0.6f, 0.6f, 0.8f), off = new Color(0.8f, 0.3f, 0.4f);
		Assert.Equal(on, french.GetComponent<TextMesh>().color);

		// The choose buttons set language and region and mark the chosen one.
		Click(swiss.transform.position);
		Assert.Equal(TextMgr.SubLanguage.Switzerland, PrefMgr.GetCurrentSubLanguage());
		Assert.Equal(on, swiss.GetComponent<TextMesh>().color);
		Assert.Equal(off, french.GetComponent<TextMesh>().color);

		// Chinese lines are cut every half line length, words or not.
		Click(chinese.transform.position);
		EngineHost.Frame();
		// The cut comes every 6 characters, half of 12, so the six characters fill the first line
		// and the full stop goes to the second.
		Assert.Equal("邮箱地址无效\n。", label.GetComponent<TextMesh>().text);
		NoExceptions(exceptions);

		// The saved choice wins over the device's language; a device language without texts gives English.
		Start(folder, SystemLanguage.German);
		Assert.Equal(TextMgr.Language.ChineseSimplified, PrefMgr.GetCurrentLanguage());
		// A new folder has no saved choice, and the test expects English for a German device.
		Start(TestRun.NewFolder(), SystemLanguage.German);
		Assert.Equal(TextMgr.Language.English, PrefMgr.GetCurrentLanguage());
	}
}
