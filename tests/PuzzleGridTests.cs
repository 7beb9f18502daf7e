using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The older level screens: a list of categories (GridDisplayer in list mode, one BT_ShowLevel a
// button) and the category's 3x2 grid in ScMenuLevel with each level's progression state.
public class PuzzleGridTests
{
	static void Camera()
	{
		TestKit.MainCamera(new Vector3(0, -3, -10), 8);
	}

	static GameObject ButtonPrefab()
	{
		GameObject prefab = EngineHost.CreatePrefab("Test/LevelButton");
		GameObject thumb = TestKit.Child(prefab, "Thumb");
		thumb.AddComponent<MeshRenderer>();
		thumb.AddComponent<ThumbnailScript>();
		prefab.AddComponent<BoxCollider>().size = new Vector3(2, 2, 1);
		prefab.AddComponent<BT_ShowLevel>();
		prefab.AddComponent<BT_LaunchPuzzle>();
		return prefab;
	}

	static GridDisplayer Place(GameObject button, GridDisplayer.GridMode mode)
	{
		GameObject go = new GameObject("Grid");
		go.SetActive(false);
		GridDisplayer grid = go.AddComponent<GridDisplayer>();
		grid.m_BTPrefab = button;
		grid.m_Grid = mode;
		go.SetActive(true);
		return grid;
	}

	[Fact]
	public void CategoryListOpensTheGridWithTheLevelsStates()
	{
		GameMgr mgr = TestRun.Boot();
		List<string> errors = TestKit.WatchExceptions();
		TestKit.LoadingCurtainPrefab();
		foreach (string fx in new[] { "Puzzle/Fx/ComboVertical", "Puzzle/Fx/ComboHorizontal", "RecoNumber/Fx/Explosion" })
			EngineHost.CreatePrefab(fx);
		GameObject button = ButtonPrefab();
		EngineHost.RegisterScene("ScLoading", () => { Camera(); new GameObject("ScLoading").AddComponent<ScLoading>(); });
		GridDisplayer grid = null;
		EngineHost.RegisterScene("ScMenuLevel", () => { Camera(); grid = Place(button, GridDisplayer.GridMode.Grid); });
		GridDisplayer.m_Progression = new PuzzleProgression();

		Camera();
		GridDisplayer list = Place(button, GridDisplayer.GridMode.List);
		EngineHost.RunFrames(2);
		BT_ShowLevel[] cats = list.GetComponentsInChildren<BT_ShowLevel>();
		Assert.Equal(new[] { "Animals", "Shapes" }, System.Array.ConvertAll(cats, c => c.m_Category));

		// A click on the Animals button: the loading scene, then the category's grid.
		TestKit.Click(cats[0].transform.position);
		for (int i = 0; i < 600 && grid == null; i++) EngineHost.Frame();
		EngineHost.RunFrames(2);
		Assert.Equal("Animals", BT_ShowLevel.SelectedCategory);
		Assert.NotNull(grid);

		// Six levels, all shown locked until done; the first is open, the others closed.
		BT_LaunchPuzzle[] tiles = grid.GetComponentsInChildren<BT_LaunchPuzzle>();
		Assert.Equal(new[] { "Bird", "Dog", "Cat", "Duck", "Cow", "Fish" }, System.Array.ConvertAll(tiles, t => t.m_PuzzleName));
		Assert.All(grid.GetComponentsInChildren<ThumbnailScript>(), t => Assert.True(t.m_Locked));
		Dictionary<string, LevelState> states = GridDisplayer.m_Progression.m_Level["Animals"].m_LLevelState;
		Assert.Equal(LevelState.Open, states["Bird"]);
		Assert.Equal(LevelState.Close, states["Cat"]);

		// Done levels show unlocked and open the next one; a full row fires its combo.
		foreach (string lvl in new[] { "Bird", "Cat", "Cow" }) GridDisplayer.m_Progression.Unlock(lvl);
		grid.Refresh();
		EngineHost.Frame();
		ThumbnailScript[] thumbs = grid.GetComponentsInChildren<ThumbnailScript>();
		Assert.Equal(new[] { false, true, false, true, false, true }, System.Array.ConvertAll(thumbs, t => t.m_Locked));
		Assert.Equal(LevelState.Open, states["Dog"]);
		Assert.True(grid.m_ComboState[2, 0]);
		Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name.StartsWith("ComboHorizontal"));
		TestKit.NoExceptions(errors);
	}
}
