using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static MenusHelp;

// J14 market intro without an account, J15 parent gate, J16 parents' corner and store.
public class MarketTests
{
	// The hold gate as its prefab holds it: a panel to hold (collider, renderer, touchable).
	public static AgeGatePopUp HoldGate()
	{
		GameObject gate = Go("AgeGate", null, new Vector3(0, 0, 1));
		gate.SetActive(false);
		gate.AddComponent<BoxCollider>().size = new Vector3(6, 6, 0.1f);
		gate.AddComponent<MeshRenderer>();
		AgeGatePopUp popup = gate.AddComponent<AgeGatePopUp>();
		Set(popup, "m_Tch", gate.AddComponent<Touchable>());
		gate.SetActive(true);
		return popup;
	}

	// The number gate: X and Y labels, the root and quad it shows, nine number buttons (1..9) and a
	// close button under the root.
	static AgeGatePopUpNum NumberGate()
	{
		GameObject go = Go("AgeGateNum");
		go.SetActive(false);
		AgeGatePopUpNum gate = go.AddComponent<AgeGatePopUpNum>();
		GameObject root = Go("Root", go);
		Set(gate, "m_Root", root);
		Set(gate, "m_Quad", Go("Quad", go));
		foreach (string f in new[] { "m_Tilte", "m_Content", "m_X", "m_Y" }) Set(gate, f, Go(f, root).AddComponent<TextMesh>());
		Set(gate, "m_CamSync", go.AddComponent<CamOrthoSync>());
		List<BT_AgeGateNum> buttons = new List<BT_AgeGateNum>();
		for (int v = 1; v <= 9; v++)
		{
			int value = v;
			buttons.Add(Place<BT_AgeGateNum>("Num" + v, new Vector3(v - 5, 0, 0), b => { Set(b, "m_AgeGate", gate); Set(b, "m_Value", value); }, root));
		}
		Set(gate, "m_LBT", buttons);
		Place<BT_CloseAgeGateNum>("Close", new Vector3(0, 3, 0), b => Set(b, "m_AgeGate", gate), root);
		go.SetActive(true);
		return gate;
	}

	static readonly List<string> Names = new List<string> { "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine" };

	static int Asked(AgeGatePopUpNum gate, string field)
	{
		return Names.IndexOf(GameObject.Find(field).GetComponent<TextMesh>().text) + 1;
	}

	// A tap on a number button, then the time its bounce takes before it answers.
	static void TapNum(int v)
	{
		Tap(GameObject.Find("Num" + v));
		EngineHost.RunSeconds(0.6f);
	}

	[Fact]
	public void ParentGate()
	{
		Boot();
		MainCamera();
		int opened = 0;

		// The hold gate: a 2 s hold and release closes it unopened; a full hold opens once.
		AgeGatePopUp hold = HoldGate();
		AgeGateLocker locker = Place<AgeGateLocker>("Locker", new Vector3(4, 4, 2), l => l.m_AgeGate = hold);
		GameObject zone = hold.gameObject;
		hold.Open(() => opened++, "Test");
		Press(zone);
		EngineHost.RunSeconds(2f);
		Release();
		EngineHost.RunSeconds(3f);
		Assert.Equal(0, opened);
		Assert.False(hold.IsOpened);
		hold.Open(() => opened++, "Test");
		EngineHost.Frame();
		Assert.True(hold.GetComponent<Collider>().enabled);
		Press(zone);
		EngineHost.RunSeconds(3.1f);
		Assert.Equal(1, opened);
		Assert.False(hold.IsOpened);
		EngineHost.RunSeconds(4f);
		Release();
		Assert.Equal(1, opened);

		// The locker beside it: enabled only while the gate is open, a tap on it shuts the gate.
		EngineHost.Frame();
		Assert.False(locker.GetComponent<Collider>().enabled);
		hold.Open(() => opened++, "Test");
		EngineHost.Frame();
		Assert.True(locker.GetComponent<Collider>().enabled);
		Tap(locker.gameObject);
		Assert.False(hold.IsOpened);
		Press(zone);
		EngineHost.RunSeconds(3.5f);
		Release();
		Assert.Equal(1, opened);
		Object.Destroy(hold.gameObject);
		Object.Destroy(locker.gameObject);

		// The number gate: the two numbers asked for, tapped in order, open it.
		AgeGatePopUpNum num = NumberGate();
		EngineHost.Frame();
		num.Open(() => opened++, "Test");
		EngineHost.RunSeconds(1f);
		int x = Asked(num, "m_X"), y = Asked(num, "m_Y");
		Assert.NotEqual(x, y);
		Assert.True(x >= 1 && y >= 1);
		TapNum(x);
		TapNum(y);
		Assert.Equal(2, opened);
		Assert.False(num.IsOpened);
		Assert.False(GameObject.Find("AgeGateNum").transform.Find("Root").gameObject.activeSelf);

		// In the wrong order it stays shut and asks again; the close button and Escape shut it.
		num.Open(() => opened++, "Test");
		EngineHost.RunSeconds(1f);
		x = Asked(num, "m_X");
		y = Asked(num, "m_Y");
		TapNum(y);
		TapNum(x);
		Assert.Equal(2, opened);
		Assert.True(num.IsOpened);
		Tap(GameObject.Find("Close"));
		Assert.False(num.IsOpened);
		num.Open(() => opened++, "Test");
		EngineHost.RunSeconds(1f);
		Input.SetKey(KeyCode.Escape, true);
		EngineHost.Frame();
		Input.SetKey(KeyCode.Escape, false);
		EngineHost.Frame();
		Assert.False(num.IsOpened);
		Assert.Equal(2, opened);
		NoErrors();
	}
}
