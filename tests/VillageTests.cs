/*
 * Runs three village scenarios under xunit through an engine host. Each test registers prefabs by
 * path, builds scene objects with TestKit and adds their components, and only then activates the
 * roots. It advances the host by frames or seconds, simulates mouse drags of items onto targets,
 * and asserts on prices, levels, slots and spawned objects. Every test runs inside a WorldsKit
 * using block and ends by calling NoErrors on it.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class VillageTests
{
	/// <summary>
	/// Registers a prefab under the given path with a renderer, a trigger box collider, a second
	/// non-trigger box collider, a rigidbody and an Accessoire. The tests use it both for stars
	/// that get dragged and for the brick the shop must give, whose clone name is checked.
	/// </summary>
	static GameObject ItemPrefab(string path)
	{
		GameObject p = EngineHost.CreatePrefab(path);
		p.AddComponent<MeshRenderer>();
		p.AddComponent<BoxCollider>().isTrigger = true;
		p.AddComponent<BoxCollider>();
		p.AddComponent<Rigidbody>();
		p.AddComponent<Accessoire>();
		return p;
	}

	// Four stars carried one by one onto the balcony shop pay its price; the last one makes the
	// shop give its brick and set its price again.
	[Fact]
	public void StarsCarriedToTheBalconyShopBuyItsBrick()
	{
		using (WorldsKit kit = new WorldsKit())
		{
			TestKit.MainCamera(new Vector3(0, 0, -10), 10f);
			TestKit.Place("World", Vector3.zero).SetActive(true);
			GameObject star = ItemPrefab("Accessoires/Star");
			ItemPrefab("Prefab/Item/brique_14_Props");
			GameObject mgr = TestKit.Place("BuildingManager", Vector3.zero);
			mgr.AddComponent<BuildingManager>();
			GameObject shopRoot = TestKit.Place("Shop_Balcon", new Vector3(6, 0, 0));
			TestKit.Child(shopRoot, "Type_From").AddComponent<MeshRenderer>();
			TestKit.Child(shopRoot, "Type_To").AddComponent<MeshRenderer>();
			TextMesh valFrom = TestKit.Child(shopRoot, "Val_From").AddComponent<TextMesh>();
			TestKit.Child(shopRoot, "Val_To").AddComponent<TextMesh>();
			GameObject shopGo = TestKit.Child(shopRoot, "Shop");
			// A depth of 40 along z spans -20 to 20 around the shop, which encloses both the
			// camera at z = -10 and the items at z = 0.
			shopGo.AddComponent<BoxCollider>().size = new Vector3(4, 4, 40);
			Shop_Balcon shop = shopGo.AddComponent<Shop_Balcon>();
			mgr.SetActive(true);
			shopRoot.SetActive(true);
			// Stars land at x = -6, -4, -2 and 0, all at y = -3. The drags below start from these
			// same points.
			for (int i = 0; i < 4; i++) Object.Instantiate(star, new Vector3(-6 + 2 * i, -3, 0), Quaternion.identity);
			// Two frames pass before the shop's price text is read.
			EngineHost.RunFrames(2);
			Assert.Equal("4", valFrom.text);

			// The three stars at x = -6, -4 and -2 are dragged onto the shop centre in 8 steps
			// each. The price falls from 4 to 1, and only the star at x = 0 is left.
			for (int i = 0; i < 3; i++) TestKit.Drag(new Vector3(-6 + 2 * i, -3, 0), new Vector3(6, 0, 0), 8);
			Assert.Equal(1, shop.m_Input.m_Quantity);
			Assert.Equal("1", valFrom.text);
			Assert.Single(Object.FindObjectsOfType<Accessoire>());

			// The last star brings the price to zero. The brick appears at the shop position and
			// the price is back to 4.
			TestKit.Drag(new Vector3(0, -3, 0), new Vector3(6, 0, 0), 8);
			Accessoire brick = Object.FindObjectsOfType<Accessoire>().Single();
			Assert.Equal("brique_14_Props(Clone)", brick.name);
			Assert.Equal(new Vector3(6, 0, 0), brick.transform.position);
			Assert.Equal(4, shop.m_Input.m_Quantity);
			Assert.Equal("4", valFrom.text);
			kit.NoErrors();
		}
	}

	// A building placed by the level builder shows its first level and asks its next price; two
	// stars carried onto it pay the upgrade: the next level shows, with a firework, and the next price.
	[Fact]
	public void StarsCarriedToABuildingUpgradeIt()
	{
		using (WorldsKit kit = new WorldsKit())
		{
			TestKit.MainCamera(new Vector3(0, 0, -10), 10f);
			TestKit.Place("World", Vector3.zero).SetActive(true);
			GameObject star = ItemPrefab("Accessoires/Star");
			EngineHost.CreatePrefab("Prefab/Fx/Firework").AddComponent<ParticleSystem>();
			GameObject man = EngineHost.CreatePrefab("Prefab/Building/Buildman");
			TestKit.Child(man, "Quad", new Vector3(0, 2, 0));
			GameObject bubble = TestKit.Child(man, "Bubble", new Vector3(6, 0, 0));
			man.AddComponent<BuildingMan>().m_BubblePosition = bubble.transform;
			GameObject[] levels = Enumerable.Range(0, 3).Select(i =>
			{
				GameObject l = EngineHost.CreatePrefab("Prefab/Building/House" + i);
				l.AddComponent<MeshRenderer>();
				return l;
			}).ToArray();
			GameObject building = EngineHost.CreatePrefab("Prefab/Building/Instance/Building_1/Building_1");
			TestKit.Child(building, "Type_From").AddComponent<MeshRenderer>();
			TestKit.Child(building, "Val_From").AddComponent<TextMesh>();
			GameObject up = TestKit.Child(building, "Upgrader");
			up.AddComponent<BoxCollider>().size = new Vector3(4, 4, 40);
			BuildingUpgrader upgrader = up.AddComponent<BuildingUpgrader>();
			// Entry 0 has no input and is the starting level. The shown price "2" comes from entry
			// 1's input, and "3" Feuille follows after the upgrade.
			upgrader.m_LUpgrade.Add(new BuildingOpportunityGameObject { m_Output = levels[0] });
			upgrader.m_LUpgrade.Add(new BuildingOpportunityGameObject { m_Output = levels[1], m_Input = new EconomicData(2, "Star") });
			upgrader.m_LUpgrade.Add(new BuildingOpportunityGameObject { m_Output = levels[2], m_Input = new EconomicData(3, "Feuille") });
			GameObject mgr = TestKit.Place("BuildingManager", Vector3.zero);
			mgr.AddComponent<BuildingManager>();
			mgr.SetActive(true);

			// As the village builder does (LevelGenerator.CreateBuilding).
			BuildingMan bm = (BuildingMan)typeof(LevelGenerator).GetMethod("CreateBuilding", BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(LevelGenerator.Instance, new object[] { "Prefab/Building/Instance/Building_1/Building_1", Vector3.zero });
			for (int i = 0; i < 2; i++) Object.Instantiate(star, new Vector3(-6 + 2 * i, -3, 0), Quaternion.identity);
			EngineHost.RunFrames(2);
			// The asserts use the upgrader reached through bm, not the prefab's upgrader
			// configured above.
			BuildingUpgrader live = bm.m_Upgrader;
			Assert.Equal(0, live.m_Level);
			Assert.Equal("House0(Clone)", live.cur.name);
			Assert.Equal("2", live.transform.parent.Find("Val_From").GetComponent<TextMesh>().text);

			// Both stars are dragged to (6, 0, 0), the same offset given to the Bubble child of
			// the Buildman prefab.
			TestKit.Drag(new Vector3(-6, -3, 0), new Vector3(6, 0, 0), 8);
			TestKit.Drag(new Vector3(-4, -3, 0), new Vector3(6, 0, 0), 8);
			Assert.Equal(1, live.m_Level);
			Assert.Equal("House1(Clone)", live.cur.name);
			Assert.True(live.cur.activeSelf);
			// m_LPreloaded[0] holds the level-0 house, which is hidden once level 1 shows.
			Assert.False(live.m_LPreloaded[0].activeSelf);
			Assert.NotNull(GameObject.Find("Firework(Clone)"));
			Assert.Equal("Feuille", live.m_Input.m_Object);
			Assert.Equal("3", live.transform.parent.Find("Val_From").GetComponent<TextMesh>().text);
			Assert.Empty(Object.FindObjectsOfType<Accessoire>());
			kit.NoErrors();
		}
	}

	// A generator counts down its duration, then fills its slot with a star (the counter hides
	// while the slot is full); the star carried away empties the slot and the count starts again.
	[Fact]
	public void GeneratorProducesAStarEachTimeItsSlotIsEmptied()
	{
		using (WorldsKit kit = new WorldsKit())
		{
			TestKit.MainCamera(new Vector3(0, 0, -10), 10f);
			TestKit.Place("World", Vector3.zero).SetActive(true);
			ItemPrefab("Accessoires/Star");
			EngineHost.CreatePrefab("Prefab/Fx/Firework").AddComponent<ParticleSystem>();
			EngineHost.CreatePrefab("Prefab/Fx/FireworkLoop").AddComponent<ParticleSystem>();
			GameObject mgr = TestKit.Place("BuildingManager", Vector3.zero);
			mgr.AddComponent<BuildingManager>();
			// The generator sits at (4, 0, 0) and its slot is a child at local (0, 2, 0), so the
			// star is expected at (4, 2, 0).
			GameObject gen = TestKit.Place("Generateur", new Vector3(4, 0, 0));
			TextMesh counter = TestKit.Child(gen, "Counter").AddComponent<TextMesh>();
			SpriteRenderer clock = TestKit.Child(counter.gameObject, "Clock").AddComponent<SpriteRenderer>();
			BuildingGeneratorSlot slot = TestKit.Child(gen, "Slot", new Vector3(0, 2, 0)).AddComponent<BuildingGeneratorSlot>();
			BuildingGenerator g = gen.AddComponent<BuildingGenerator>();
			g.m_TextMesh = counter;
			g.m_Slot.Add(slot);
			mgr.SetActive(true);
			gen.SetActive(true);
			// At 1.1 s the counter still shows "1" with the clock visible. By 3.1 s the slot has
			// already been filled.
			EngineHost.RunSeconds(1.1f);
			Assert.Equal("1", counter.text);
			Assert.True(clock.enabled);

			EngineHost.RunSeconds(2f);
			Accessoire star = Object.FindObjectsOfType<Accessoire>().Single();
			Assert.Equal(new Vector3(4, 2, 0), star.transform.position);
			Assert.True(slot.isFull);
			Assert.Equal("", counter.text);
			Assert.False(clock.enabled);
			// Four more seconds with the slot full still leave exactly one star.
			EngineHost.RunSeconds(4f);
			Assert.Single(Object.FindObjectsOfType<Accessoire>());

			// The star is dragged away from the slot, and two frames let the slot register that it
			// is empty.
			TestKit.Drag(star.transform.position, new Vector3(-4, -2, 0), 8);
			EngineHost.RunFrames(2);
			Assert.False(slot.isFull);
			Assert.Equal("2", counter.text);
			// After 3.2 s a second star has been produced alongside the first.
			EngineHost.RunSeconds(3.2f);
			Assert.Equal(2, Object.FindObjectsOfType<Accessoire>().Length);
			kit.NoErrors();
		}
	}
}
