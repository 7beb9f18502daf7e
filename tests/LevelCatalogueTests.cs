using System.Linq;
using UnityEngine;
using Xunit;

public class LevelCatalogueTests
{
	// The template scene: the number scene with the scroll bounds, the camera's zoom child, the level
	// player, and the rod receptor prefab the builders place.
	static void Register(WorldsKit kit)
	{
		kit.Loading();
		GameObject rcpt = EngineHost.CreatePrefab("Receptor/ReceptorRod");
		rcpt.AddComponent<BoxCollider>().isTrigger = true;
		rcpt.AddComponent<ReceptorBase>();
		EngineHost.RegisterScene("ScTest_Template", () =>
		{
			kit.NumberScene(new Vector3(0, 5, -20), 7f);
			WorldsKit.Child(Camera.main.gameObject, "Zoom");
			foreach (string n in new[] { "Min", "Max" }) WorldsKit.Place(n, Vector3.zero).SetActive(true);
			GameObject player = WorldsKit.Place("LevelGenerator_Player", Vector3.zero);
			player.AddComponent<LevelGenerator_Player>();
			player.SetActive(true);
		});
		EngineHost.RegisterScene("ScMenuProf", () => WorldsKit.MainCamera(Vector3.zero));
	}

	// J34: the catalogue's level chosen in the menu is built in the template scene (its receptor and
	// its block) and recorded as the last played; Next after the last entry reloads the template past the
	// end, which builds nothing and asks for the menu.
	[Fact]
	public void CataloguedLevelIsPlayedAndTheLastOneLeadsBackToTheMenu()
	{
		using (WorldsKit kit = new WorldsKit())
		{
			Register(kit);
			LevelGenerator lg = LevelGenerator.Instance;
			int tuto = Enumerable.Range(0, lg.GetNbItems()).First(i => lg.IsItemALevel(i) && lg.GetItemName(i) == "Lvl_TutoMoving");
			lg.Index = tuto;
			Application.LoadLevel("ScTest_Template");
			EngineHost.RunFrames(3);
			Assert.Equal(1, WorldsKit.Blocks().Single().m_Value);
			ReceptorBase r = Object.FindObjectsOfType<ReceptorBase>().Single();
			Assert.Equal(new Vector3(2, lg.rY, 0), r.transform.position);
			Assert.Equal("Lvl_TutoMoving", ScIntroScript.LastPlayed);
			Assert.Equal(tuto, ScIntroScript.LastPlayedIndex);

			// Next from the last entry: the template reloads past the end and the menu opens.
			lg.Index = lg.GetNbItems() - 1;
			LevelGenerator_Player.Instance.Next();
			EngineHost.RunSeconds(4f);
			Assert.Equal(lg.GetNbItems(), lg.Index);
			Assert.Equal("ScTest_Template", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
			Assert.Empty(WorldsKit.Blocks());
			Assert.Equal("Lvl_TutoMoving", ScIntroScript.LastPlayed);
			kit.NoErrors();
		}
	}
}
