using System.Linq;
using UnityEngine;
using Xunit;

public class VillageTests
{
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

	// J38: four stars carried one by one onto the balcony shop pay its price; the last one makes the
	// shop give its brick and set its price again.
	[Fact]
	public void StarsCarriedToTheBalconyShopBuyItsBrick()
	{
		using (WorldsKit kit = new WorldsKit())
		{
			WorldsKit.MainCamera(new Vector3(0, 0, -10));
			WorldsKit.Place("World", Vector3.zero).SetActive(true);
			GameObject star = ItemPrefab("Accessoires/Star");
			ItemPrefab("Prefab/Item/brique_14_Props");
			GameObject mgr = WorldsKit.Place("BuildingManager", Vector3.zero);
			mgr.AddComponent<BuildingManager>();
			GameObject shopRoot = WorldsKit.Place("Shop_Balcon", new Vector3(6, 0, 0));
			WorldsKit.Child(shopRoot, "Type_From").AddComponent<MeshRenderer>();
			WorldsKit.Child(shopRoot, "Type_To").AddComponent<MeshRenderer>();
			TextMesh valFrom = WorldsKit.Child(shopRoot, "Val_From").AddComponent<TextMesh>();
			WorldsKit.Child(shopRoot, "Val_To").AddComponent<TextMesh>();
			GameObject shopGo = WorldsKit.Child(shopRoot, "Shop");
			shopGo.AddComponent<BoxCollider>().size = new Vector3(4, 4, 40);
			Shop_Balcon shop = shopGo.AddComponent<Shop_Balcon>();
			mgr.SetActive(true);
			shopRoot.SetActive(true);
			for (int i = 0; i < 4; i++) Object.Instantiate(star, new Vector3(-6 + 2 * i, -3, 0), Quaternion.identity);
			EngineHost.RunFrames(2);
			Assert.Equal("4", valFrom.text);

			for (int i = 0; i < 3; i++) WorldsKit.Drag(new Vector3(-6 + 2 * i, -3, 0), new Vector3(6, 0, 0));
			Assert.Equal(1, shop.m_Input.m_Quantity);
			Assert.Equal("1", valFrom.text);
			Assert.Single(Object.FindObjectsOfType<Accessoire>());

			WorldsKit.Drag(new Vector3(0, -3, 0), new Vector3(6, 0, 0));
			Accessoire brick = Object.FindObjectsOfType<Accessoire>().Single();
			Assert.Equal("brique_14_Props(Clone)", brick.name);
			Assert.Equal(new Vector3(6, 0, 0), brick.transform.position);
			Assert.Equal(4, shop.m_Input.m_Quantity);
			Assert.Equal("4", valFrom.text);
			kit.NoErrors();
		}
	}
}
