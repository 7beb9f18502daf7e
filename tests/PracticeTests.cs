using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static LessonScene;
using static TestKit;

// The practice addition game, from its hub to the end of a level, played with the mouse.
public class PracticeTests
{
	Practice m_Practice;
	List<string> m_Logged;

	// The practice scene: the Practice component on the main camera, the map, the world with its
	// containers, the end screens and the transition; prefabs for icons, rods, balls and the receptor card.
	void BuildScene()
	{
		TestRun.Boot();
		m_Logged = WatchExceptions();
		SoundPrefab();

		GameObject icons = EngineHost.CreatePrefab("Practice/LevelIcons/LevelIcons");
		for (int id = 1; id <= 3; id++)
		{
			GameObject icon = Part(icons, "Level" + id, new Vector3(-6f + 3f * id, 4f, 0f), typeof(MeshRenderer), typeof(BoxCollider));
			icon.AddComponent<LaunchLevel>().levelId = id;
		}
		EngineHost.CreatePrefab("Practice/StepLevelIcon").AddComponent<MeshRenderer>();
		EngineHost.CreatePrefab("Practice/LifeIcon/LifeIcon").AddComponent<MeshRenderer>();
		for (int n = 1; n <= 9; n++)
		{
			GameObject rod = EngineHost.CreatePrefab("Prefab/Block/1/Block" + n);
			// A rod of n units standing on its origin.
			GameObject body = Part(rod, "Body", Vector3.zero, typeof(MeshRenderer), typeof(BoxCollider), typeof(Rigidbody));
			body.GetComponent<BoxCollider>().center = new Vector3(0f, (n - 1) / 2f, 0f);
			body.GetComponent<BoxCollider>().size = new Vector3(1f, n, 1f);
			Part(body, "Shadow", Vector3.zero, typeof(MeshRenderer));

			GameObject ball = EngineHost.CreatePrefab("Prefab/Ball/1/Ball_" + n);
			GameObject bbody = Part(ball, "Body", Vector3.zero, typeof(MeshRenderer), typeof(SphereCollider), typeof(Rigidbody));
			bbody.GetComponent<Rigidbody>().isKinematic = true;
			Part(bbody, "Head", Vector3.zero);
			Part(bbody, "Label", Vector3.zero, typeof(TextMesh));
		}
		GameObject receptor = EngineHost.CreatePrefab("ReceptorCard/ReceptorCard");
		receptor.AddComponent<MeshRenderer>();
		receptor.AddComponent<BoxCollider>().isTrigger = true;
		receptor.AddComponent<ReceptorCardScript>();

		GameObject map = Live("Map", null, Vector3.zero);
		Live("BG1", map.transform, Vector3.zero, typeof(MeshRenderer));
		Live("BG2", map.transform, Vector3.zero, typeof(MeshRenderer));
		GameObject world = Live("World", null, Vector3.zero);
		GameObject deck = Live("Deck", world.transform, new Vector3(-3f, -4f, 0f));
		GameObject table = Live("Table", world.transform, new Vector3(0f, 1f, 0f));
		GameObject lifes = Live("Lifes", world.transform, new Vector3(8f, 6f, 0f));
		GameObject path = Live("LevelPath", world.transform, new Vector3(-9f, -5f, 0f));
		Live("Good", null, Vector3.zero, typeof(MeshRenderer)).GetComponent<Renderer>().enabled = false;
		Live("Bad", null, Vector3.zero, typeof(MeshRenderer)).GetComponent<Renderer>().enabled = false;
		GameObject transition = Live("Transition", null, new Vector3(0f, 0f, -5f));

		Camera cam = MainCamera(new Vector3(0, 0, -10), 7f);
		cam.gameObject.SetActive(false);
		m_Practice = cam.gameObject.AddComponent<Practice>();
		m_Practice.m_deck = deck;
		m_Practice.m_table = table;
		m_Practice.m_lifes = lifes;
		m_Practice.m_levelPath = path;
		m_Practice.m_transition = transition;
		cam.gameObject.SetActive(true);
		EngineHost.RunFrames(2);
	}

	PracticeAddition Level { get { return m_Practice.practiceAddition; } }

	// Clicks the hub's icon for that level and waits for the first round's cards.
	void LaunchFromHub(int levelId)
	{
		LaunchLevel icon = null;
		foreach (LaunchLevel l in Object.FindObjectsOfType<LaunchLevel>())
			if (l.levelId == levelId) icon = l;
		Click(icon.transform.position);
		Assert.True(RunUntil(() => m_Practice.m_table.transform.Find("receptor") != null, 20), string.Join("\n", m_Logged));
	}

	// Drags the deck's card of that value onto the receptor card and lets it go.
	void DropCard(int value)
	{
		Transform card = null;
		foreach (Transform c in m_Practice.m_deck.transform)
			if (c.GetChild(0).GetComponent<PracticeCard>().value == value) card = c;
		Vector3 target = m_Practice.m_table.transform.Find("receptor").position;
		// Held by its top (balls by their middle).
		Vector3 top = card.GetChild(0).GetComponent<Collider>().bounds.max;
		MouseDown(new Vector3(card.position.x, top.y - 0.5f, 0f));
		MouseMove(card.position + new Vector3(0.5f, 0.5f, 0f));
		MouseMove(target, 3);
		MouseUp();
		EngineHost.RunFrames(2);
	}

	int Needed { get { return m_Practice.m_table.transform.Find("receptor").GetComponent<ReceptorCardScript>().m_NeededNumb; } }

	// Waits for the next round's receptor card (or the end of the level).
	void NextRound(int step)
	{
		Assert.True(RunUntil(() => Level.step > step || Level.m_currentLevel == -1));
		RunUntil(() => m_Practice.m_table.transform.Find("receptor") != null || Level.m_currentLevel == -1, 20);
	}

	[Fact]
	public void PracticeAdditionLevelWonWithRightSumsRaisesLevelReached()
	{
		BuildScene();
		Assert.Equal(3, Object.FindObjectsOfType<LaunchLevel>().Length);
		Assert.True(GameObject.Find("/Map/BG2").GetComponent<Renderer>().enabled);

		LaunchFromHub(1);
		Assert.Equal(1, Level.m_currentLevel);
		Assert.True(GameObject.Find("/Map/BG1").GetComponent<Renderer>().enabled);
		Assert.Equal(4, m_Practice.m_deck.transform.childCount);
		Assert.Equal(2, m_Practice.m_lifes.transform.childCount);
		Assert.Equal(15, m_Practice.m_levelPath.transform.childCount);

		// Fifteen rounds over the sums 1+1 .. 5+1, each answered with the card of the sum.
		var sums = new List<int>();
		for (int step = 0; step < 15; step++)
		{
			Assert.Equal(step, Level.step);
			sums.Add(Needed);
			DropCard(Needed);
			Assert.Equal(step + 1, Level.nbCorrectAnswer);
			Assert.True(GameObject.Find("Good").GetComponent<Renderer>().enabled);
			NextRound(step);
		}
		Assert.Equal(new[] { 2, 3, 2, 4, 3, 5, 2, 4, 5, 6, 3, 4, 6, 5, 6 }, sums);
		Assert.Equal(0, Level.nbWrongAnswer);

		// The end screen, then back to the hub with the next level reached.
		Assert.True(RunUntil(() => Level.m_currentLevel == -1, 400));
		Assert.Equal(2, m_Practice.maxReachedLevel);
		Assert.Equal(1, m_Practice.lastPlayedLevel);
		NoExceptions(m_Logged);
	}

	[Fact]
	public void PracticeTwoWrongAnswersEndTheLevelAfterTheCorrection()
	{
		BuildScene();
		// A frame of two physics steps (a slow frame): the released card still reports once.
		Time.fixedDeltaTime = 0.01f;
		LaunchFromHub(1);

		DropCard(Needed + 1);
		Assert.Equal(1, Level.nbWrongAnswer);
		Assert.Equal(0, Level.nbCorrectAnswer);
		Assert.True(GameObject.Find("Bad").GetComponent<Renderer>().enabled);
		// The correction leaves only the sum's card in the deck and moves it onto the receptor.
		EngineHost.RunSeconds(1.5f);
		Assert.Single(m_Practice.m_deck.transform.Cast<Transform>());
		NextRound(0);
		Assert.Equal(1, Level.step);
		Assert.Equal(1, m_Practice.m_lifes.transform.childCount);

		DropCard(Needed);
		Assert.Equal(1, Level.nbCorrectAnswer);
		NextRound(1);
		DropCard(Needed + 3);
		Assert.Equal(2, Level.nbWrongAnswer);

		// Two wrong answers: the rounds left are skipped, the end screen fails and the level reached stays.
		Assert.True(RunUntil(() => Level.step >= 15));
		Assert.True(RunUntil(() => Level.m_currentLevel == -1, 400));
		Assert.Equal(1, m_Practice.maxReachedLevel);
		NoExceptions(m_Logged);
	}
}
