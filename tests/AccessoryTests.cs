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
}
