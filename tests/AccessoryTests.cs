/*
 * Drives accessory behaviour through whole engine frames. Each test opens a NumberPlayScene in a
 * using block, which disposes it at the end. It creates its objects from Resources prefabs,
 * NumFactory or TestKit.Place, runs three frames with EngineHost.RunFrames and moves objects with
 * s.Drag. It then calls s.NoErrors() and checks resting positions, positions carried along with
 * another object, the win object being switched on, or the velocity left on a thrown accessory.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AccessoryTests
{
	/// <summary>
	/// The stones and the construction are placed at y offsets from this height, such as Ground +
	/// 1.01f.
	/// </summary>
	const float Ground = -5.5f;

	/// <summary>
	/// Pads size to two digits in the prefab path, so 2 loads Accessoires/WoodRod_02_Movable. The
	/// prefab is instantiated unrotated at pos, and its AccessoireStone component is returned.
	/// </summary>
	static AccessoireStone Stone(int size, Vector3 pos)
	{
		GameObject go = (GameObject)Object.Instantiate(Resources.Load("Accessoires/WoodRod_" + size.ToString("00") + "_Movable"), pos, Quaternion.identity);
		return go.GetComponent<AccessoireStone>();
	}

	[Fact]
	public void StoneSnapsToTheNearestFreePlace()
	{
		using (NumberPlayScene s = new NumberPlayScene())
		{
			AccessoireStone below = Stone(2, new Vector3(0, Ground + 1.01f, 5));
			AccessoireStone held = Stone(2, new Vector3(4, Ground + 2.51f, 5));
			EngineHost.RunFrames(3);
			// Pushed sideways into the stone below, half a unit too low: the place half a unit up is free.
			s.Drag(held.transform.position, new Vector3(0, Ground + 2.51f, 5), 8);
			s.NoErrors();
			// The held stone ends at x 0 over the stone below, 0.5 higher than the drag target
			// (Ground + 2.51 becomes Ground + 3.01), and the stone below keeps its y.
			Assert.Equal(0f, held.transform.position.x, 3);
			Assert.Equal(Ground + 3.01f, held.transform.position.y, 3);
			Assert.Equal(Ground + 1.01f, below.transform.position.y, 3);
		}
	}

	[Fact]
	public void ConstructionIsDoneOnceStonesCoverItsPicture()
	{
		using (NumberPlayScene s = new NumberPlayScene())
		{
			// The map is two white pixels wide and one high, and it becomes the loader's m_Map.
			Texture2D map = new Texture2D(2, 1, TextureFormat.RGBA32, false);
			map.SetPixel(0, 0, Color.white);
			map.SetPixel(1, 0, Color.white);
			// The win object starts with its renderer and collider off, and the final asserts
			// expect both switched on.
			GameObject win = TestKit.Place("Win", new Vector3(0, 8, 0));
			win.AddComponent<MeshRenderer>().enabled = false;
			win.AddComponent<BoxCollider>().enabled = false;
			win.SetActive(true);
			// Builds the hierarchy Construction > Ground > Picture. The children are activated,
			// and the loader is added and given its map, before the construction itself is
			// activated.
			GameObject construction = TestKit.Place("Construction", new Vector3(0, Ground, 5));
			GameObject ground = TestKit.Place("Ground", Vector3.zero, construction.transform);
			GameObject picture = TestKit.Place("Picture", Vector3.zero, ground.transform);
			picture.AddComponent<MeshRenderer>();
			picture.SetActive(true);
			ground.SetActive(true);
			ConstructionLoader loader = construction.AddComponent<ConstructionLoader>();
			loader.m_Map = map;
			construction.SetActive(true);
			AccessoireStone stone = Stone(1, new Vector3(4, Ground + 0.51f, 5));
			EngineHost.RunFrames(3);
			Assert.False(win.GetComponent<Renderer>().enabled);

			s.Drag(stone.transform.position, new Vector3(0.5f, Ground + 0.5f, 5), 8);
			EngineHost.RunFrames(2);
			s.NoErrors();
			// The stone stays at the dropped x of 0.5, and covering the picture switches the win
			// object on.
			Assert.Equal(0.5f, stone.transform.position.x, 3);
			Assert.True(win.GetComponent<Renderer>().enabled);
			Assert.True(win.GetComponent<Collider>().enabled);
		}
	}

	static Accessoire Accessory(NumberPlayScene s, string name, Vector3 pos)
	{
		// Instantiates the prefab named Accessoires/ plus name, unrotated at pos, and returns its
		// Accessoire component.
		return ((GameObject)Object.Instantiate(Resources.Load("Accessoires/" + name), pos, Quaternion.identity)).GetComponent<Accessoire>();
	}

	// The village holds the building manager the accessories ask on release.
	static void PlaceBuildingManager()
	{
		GameObject go = TestKit.Place("BuildingManager", Vector3.zero);
		go.AddComponent<BuildingManager>();
		go.SetActive(true);
	}

	[Fact]
	public void AccessoryRidesItsRodAndVehicleCarriesIt()
	{
		using (NumberPlayScene s = new NumberPlayScene())
		{
			PlaceBuildingManager();
			NumberPlayScene.AccessoirePrefab("Accessoires/Bonnet01", false, Accessoire.enumStickPoint.HEAD);
			NumberPlayScene.AccessoirePrefab("Accessoires/Car", true, Accessoire.enumStickPoint.FOOT);
			BT_TetriBlock_Item three = NumFactory.Instance.Create<BT_TetriBlock_Item>(3, new Vector3(-6, 4, 0));
			BT_TetriBlock_Item five = NumFactory.Instance.Create<BT_TetriBlock_Item>(5, new Vector3(6, 6, 0));
			Accessoire bonnet = Accessory(s, "Bonnet01", new Vector3(-2, 9, 0));
			Accessoire car = Accessory(s, "Car", new Vector3(2, 0, 0));
			EngineHost.RunFrames(3);

			// The cap dropped on the three's head stays there when the three is moved.
			s.Drag(bonnet.transform.position, three.transform.position + new Vector3(0, 1.3f, 0));
			EngineHost.RunFrames(3);
			s.Drag(three.transform.position, new Vector3(-9, 4, 0));
			EngineHost.RunFrames(2);
			s.NoErrors();
			// Assert.Equal on Vector3 goes through IEquatable Equals, which compares each
			// component exactly and not within the 1e-5 tolerance of ==. The bonnet was dropped
			// 1.3 above the three but is expected 1.5 above it after the three moves.
			Assert.Equal(three.transform.position + new Vector3(0, 1.5f, 0), bonnet.transform.position);

			// The five dropped on the car rides it wherever the car is driven.
			s.Drag(five.transform.position, car.transform.position + new Vector3(0, 2.3f, 0));
			EngineHost.RunFrames(3);
			// The car is grabbed 0.4 below its position rather than at it.
			s.Drag(car.transform.position + new Vector3(0, -0.4f, 0), new Vector3(6, -2, 0));
			EngineHost.RunFrames(2);
			s.NoErrors();
			// The five was dropped 2.3 above the car and is expected 2.5 above it after the drive.
			Assert.Equal(car.transform.position + new Vector3(0, 2.5f, 0), five.transform.position);
		}
	}

	[Fact]
	public void ThrownAccessoryKeepsTheDragSpeed()
	{
		using (NumberPlayScene s = new NumberPlayScene())
		{
			PlaceBuildingManager();
			NumberPlayScene.AccessoirePrefab("Accessoires/Champi", false, Accessoire.enumStickPoint.FOOT);
			Accessoire champi = Accessory(s, "Champi", new Vector3(-6, 4, 0));
			EngineHost.RunFrames(3);
			s.Drag(champi.transform.position, new Vector3(0, 4, 0), 12, true, 0);
			s.NoErrors();
			// Six units in twelve frames: half a unit a frame.
			Vector3 v = champi.GetComponent<Rigidbody>().velocity;
			// Dividing 0.5 units per frame by the frame time gives units per second, so a 0.02 s
			// frame would expect 25. The drag stays at y 4, so no vertical speed is expected.
			Assert.Equal(0.5f / Time.deltaTime, v.x, 1);
			Assert.Equal(0f, v.y, 3);
		}
	}
}
