using System.Linq;
using UnityEngine;
using Xunit;

public class AccessoryTests
{
	const float Ground = -5.5f;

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
			Texture2D map = new Texture2D(2, 1, TextureFormat.RGBA32, false);
			map.SetPixel(0, 0, Color.white);
			map.SetPixel(1, 0, Color.white);
			GameObject win = NumberPlayScene.Place("Win", new Vector3(0, 8, 0));
			win.AddComponent<MeshRenderer>().enabled = false;
			win.AddComponent<BoxCollider>().enabled = false;
			win.SetActive(true);
			GameObject construction = NumberPlayScene.Place("Construction", new Vector3(0, Ground, 5));
			GameObject ground = NumberPlayScene.Place("Ground", Vector3.zero, construction.transform);
			GameObject picture = NumberPlayScene.Place("Picture", Vector3.zero, ground.transform);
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
			Assert.Equal(0.5f, stone.transform.position.x, 3);
			Assert.True(win.GetComponent<Renderer>().enabled);
			Assert.True(win.GetComponent<Collider>().enabled);
		}
	}
}
