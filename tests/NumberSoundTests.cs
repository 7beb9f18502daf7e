using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static PlatformScene;
using static TestKit;

public class NumberSoundTests
{
	// The clips the manager plays, in the order their sources start, over that many seconds;
	// each is playing when it starts and starts once the one before has (almost) ended.
	static List<string> Spoken(float seconds)
	{
		List<string> names = new List<string>();
		HashSet<AudioSource> seen = new HashSet<AudioSource>();
		float last = 0f;
		int frames = (int)(seconds / 0.02f);
		for (int i = 0; i <= frames; i++)
		{
			foreach (AudioSource s in Object.FindObjectsOfType<AudioSource>())
			{
				if (!seen.Add(s) || s.clip == null) continue;
				Assert.True(s.isPlaying);
				if (names.Count > 0) Assert.InRange(Time.time - last, 0.94f, 1.1f);
				last = Time.time;
				names.Add(s.clip.name);
			}
			if (i < frames) EngineHost.Frame();
		}
		return names;
	}

	static List<string> Say(int number, NbrSoundMgr.Option option = NbrSoundMgr.Option.BASE)
	{
		NbrSoundMgr.PlayNumber(number, option);
		return Spoken(5f);
	}

	[Fact]
	public void SayNumberAndTheSoundBenchSplitANumberIntoTheClipsOfTheirLanguage()
	{
		TestRun.Boot();
		List<string> exceptions = WatchExceptions();
		MainCamera();
		SoundPrefab();

		// The speaker button, in English (the language the game started in).
		BT_SayNumber say = Place<BT_SayNumber>("BT_SayNumber", b => b.m_Input = Place<InputField>("Input"));
		Button button = say.gameObject.AddComponent<Button>();
		button.onClick.AddListener(say.SayNumber);
		EngineHost.Frame();
		Assert.Equal("12567", say.m_Input.text);
		List<string> Press(string text)
		{
			say.m_Input.text = text;
			button.onClick.Invoke();
			return Spoken(5f);
		}
		Assert.Equal(new[] { "300 LIAISON", "6 WIN" }, Press("306"));
		Assert.Equal(new[] { "2000 LIAISON", "700 LIAISON", "18 WIN" }, Press("2718"));
		Assert.Equal(new[] { "20 LIAISON", "1000 MILLIER LIAISON", "19 WIN" }, Press("20019"));
		Assert.Empty(Press("12a"));

		// The number sound bench speaks Belgian French: seventy is its own word there; then its sentences.
		Object.Destroy(say.gameObject);
		ScNbrSound bench = Place<ScNbrSound>("ScNbrSound");
		InputField field = Place<InputField>("Number1");
		field.onEndEdit.AddListener(s => bench.OnSetNumber(field));
		InputField two = Place<InputField>("Number2");
		EngineHost.Frame();
		field.text = "71";
		field.onEndEdit.Invoke(field.text);
		Assert.Equal(new[] { "71 B WIN" }, Spoken(5f));
		field.text = "8";
		field.onEndEdit.Invoke(field.text);
		Spoken(2f);
		two.text = "5";
		bench.OnSetNumber2(two);
		Assert.Equal(new[] { "8 LIAISON", "PLUS", "5 LIAISON", "13 WIN" }, Spoken(5f));
		bench.OnButtonAgain();
		Assert.Equal(new[] { "8 LIAISON", "MINUS", "5 LIAISON", "3 WIN" }, Spoken(5f));

		// Swedish; Chinese counts by ten thousands and says the zero of a skipped thousand.
		NbrSoundMgr.StartLanguage(TextMgr.Language.Swedish, TextMgr.SubLanguage.None);
		Assert.Equal(new[] { "1000 LIAISON", "100 LIAISON", "50 WIN" }, Say(1150, NbrSoundMgr.Option.WIN));
		NbrSoundMgr.StartLanguage(TextMgr.Language.ChineseSimplified, TextMgr.SubLanguage.None);
		Assert.Equal(new[] { "20000 LIAISON", "0 LIAISON", "19 WIN" }, Say(20019, NbrSoundMgr.Option.WIN));
		NoExceptions(exceptions);
	}

	[Fact]
	public void SpokenNumberRulesRegionsFallBacksZerosAndSentences()
	{
		TestRun.Boot();
		List<string> exceptions = WatchExceptions();
		MainCamera();
		SoundPrefab();
		ScNbrSound bench = Place<ScNbrSound>("ScNbrSound");
		EngineHost.Frame();

		// A sentence: every word but the last links on; the operator is a math clip; the result
		// takes the bench's ending.
		InputField one = Place<InputField>("Number1");
		InputField two = Place<InputField>("Number2");
		one.text = "7";
		bench.OnSetNumber(one);
		Spoken(2f);
		two.text = "3";
		bench.OnSetNumber2(two);
		Assert.Equal(new[] { "7 LIAISON", "PLUS", "3 LIAISON", "10 WIN" }, Spoken(5f));
		// With a second number of 0, the division's turn says the next operation instead, and the
		// presses after it go on round.
		two.text = "0";
		bench.OnSetNumber2(two);
		Assert.Equal(new[] { "7 LIAISON", "MINUS", "0 LIAISON", "7 WIN" }, Spoken(5f));
		bench.OnButtonAgain();
		Assert.Equal(new[] { "7 LIAISON", "MULTIPLIED", "0 LIAISON", "0 WIN" }, Spoken(5f));
		bench.OnButtonAgain();
		Assert.Equal(new[] { "7 LIAISON", "PLUS", "0 LIAISON", "7 WIN" }, Spoken(5f));
		bench.OnButtonAgain();
		Assert.Equal(new[] { "7 LIAISON", "MINUS", "0 LIAISON", "7 WIN" }, Spoken(5f));

		// Swiss French has its own eighty and takes ninety from Belgian French; France has neither.
		NbrSoundMgr.StartLanguage(TextMgr.Language.French, TextMgr.SubLanguage.Switzerland);
		Assert.Equal(new[] { "80 S" }, Say(80));
		Assert.Equal(new[] { "90 B" }, Say(90));
		NbrSoundMgr.StartLanguage(TextMgr.Language.French, TextMgr.SubLanguage.None);
		Assert.Equal(new[] { "90" }, Say(90));
		// Asked plain, English ends on the plain ninety.
		NbrSoundMgr.StartLanguage(TextMgr.Language.English, TextMgr.SubLanguage.None);
		Assert.Equal(new[] { "45 LIAISON", "1000 MILLIER LIAISON", "300 LIAISON", "90" }, Say(45390));

		// Swedish says one hundred with its own word; Chinese says the zero of a skipped thousand.
		NbrSoundMgr.StartLanguage(TextMgr.Language.Swedish, TextMgr.SubLanguage.None);
		Assert.Equal(new[] { "100 CENTAINE LIAISON", "50" }, Say(150));
		NbrSoundMgr.StartLanguage(TextMgr.Language.ChineseSimplified, TextMgr.SubLanguage.None);
		Assert.Equal(new[] { "10000 LIAISON", "0 LIAISON", "500" }, Say(10500));
		// A round thousand ends on its thousands word.
		Assert.Equal(new[] { "10000 LIAISON", "4000" }, Say(14000));

		// A voice without listings says nothing, and the sentence still ends.
		NbrSoundMgr.StartLanguage(TextMgr.Language.Spanish, TextMgr.SubLanguage.None);
		int id = NbrSoundMgr.PlayNumber(45);
		Assert.Empty(Spoken(1f));
		Assert.False(NbrSoundMgr.IsStillPlayingSentence(id));
		NoExceptions(exceptions);
	}
}
