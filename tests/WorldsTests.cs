using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldsTests
{
	// The number, ball, door, electro and test sprites load their movie on the LWF stand-in and
	// go to the frames their state asks for.
	[Fact]
	public void AnimatedSpritesGoToTheFramesTheirStateAsksFor()
	{
		using (WorldsKit kit = new WorldsKit())
		{
			GameObject rod = TestKit.Place("Block3", new Vector3(2, 1, 0));
			GameObject le3 = TestKit.Child(rod, "Le3");
			SWF_Numb numb = le3.AddComponent<SWF_Numb>();
			GameObject ten = TestKit.Place("Block10", Vector3.zero);
			SWF_Numb numb10 = TestKit.Child(ten, "Le10").AddComponent<SWF_Numb>();
			GameObject ball = TestKit.Place("Ball2", Vector3.zero);
			SWF_Ball swfBall = TestKit.Child(ball, "Le2").AddComponent<SWF_Ball>();
			GameObject gate = TestKit.Place("Gate", Vector3.zero);
			GameObject porteGo = TestKit.Child(gate, "Porte");
			TestKit.Child(porteGo, "Le1");
			SWF_Porte porte = porteGo.AddComponent<SWF_Porte>();
			GameObject elec = TestKit.Place("Elec", Vector3.zero);
			SWF_Electro electro = TestKit.Child(elec, "Electro").AddComponent<SWF_Electro>();
			GameObject test = TestKit.Place("Anim", Vector3.zero);
			SWFTest swfTest = test.AddComponent<SWFTest>();
			foreach (GameObject go in new[] { rod, ten, ball, gate, elec, test }) go.SetActive(true);

			EngineHost.Frame();
			Assert.Equal(3, numb.num);
			Assert.Equal("Idle", numb.GetCurrentAnim());
			Assert.Equal(new Vector3(2, 1, 0) + numb.GetOffset(1f), le3.transform.position);
			Assert.NotNull(electro.lwf);
			Assert.NotNull(swfTest.lwf);
			Assert.Equal(-5f, porteGo.transform.Find("Le1").localPosition.z);

			// Idle runs to its end, starts again once, then the movie is held still until a state changes.
			EngineHost.RunFrames(60);
			Assert.False(numb.UpdatePlugin);
			int frozen = numb.lwf.rootMovie.currentFrame;
			EngineHost.RunFrames(5);
			Assert.Equal(frozen, numb.lwf.rootMovie.currentFrame);

			numb.ishold = true;
			EngineHost.Frame();
			Assert.Equal("Hold", numb.GetCurrentAnim());
			Assert.Equal(32, numb.lwf.rootMovie.currentFrame);
			numb.isOpeningMouth = true;
			EngineHost.Frame();
			Assert.Equal(78, numb.lwf.rootMovie.currentFrame);
			numb.isOpeningMouth = numb.ishold = false;
			EngineHost.Frame();
			Assert.Equal("Idle", numb.GetCurrentAnim());

			// A perfect ten appears, and the Appear frames play to their end before it goes back to idle.
			numb10.isAppearing = true;
			EngineHost.Frame();
			Assert.Equal(177, numb10.lwf.rootMovie.currentFrame);
			EngineHost.RunFrames(10);
			Assert.Equal("Appear", numb10.GetCurrentAnim());
			EngineHost.RunFrames(20);
			Assert.Equal("Idle", numb10.GetCurrentAnim());

			// The ball: idle, head, mouth.
			Assert.Equal(2, swfBall.m_num);
			Assert.Equal("Idle", swfBall.CurrentAnim);
			swfBall.isHead = true;
			EngineHost.Frame();
			Assert.Equal(35, swfBall.lwf.rootMovie.currentFrame);
			swfBall.isOpeningMouth = true;
			EngineHost.RunFrames(2);
			Assert.Equal("GoingToEat", swfBall.CurrentAnim);
			kit.NoErrors();
		}
	}
}
