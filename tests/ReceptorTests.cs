/*
 * Checks that number receptors accept only the asked value. Each test opens a NumberPlayScene in a
 * using block, places receptors and number items, drags items with simulated touches and runs
 * frames before checking. Rod receptors are tested for validity, their freeze bell and their group
 * state. A rod of another power of ten must bounce off, and a ball receptor must seat a wrong ball
 * without counting it valid.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ReceptorTests
{
	[Fact]
	public void RodReceptorsAcceptTheAskedValueAndGroupsReportValid()
	{
		using (NumberPlayScene s = new NumberPlayScene())
		{
			// Both receptors share group "A", so the group and AllIsValid can only be true once
			// both hold their value.
			ReceptorScript r5 = NumberPlayScene.Receptor<ReceptorScript>(ReceptorBase.ReceptorType.ROD, 5, new Vector3(-4, 0, 0), "A");
			ReceptorScript r3 = NumberPlayScene.Receptor<ReceptorScript>(ReceptorBase.ReceptorType.ROD, 3, new Vector3(4, 0, 0), "A");
			ReceptorContainers groups = NumSceneDirectoryServices.m_Instance.m_RcptMgr;
			// The four is the wrong value for either receptor and is used first to show a refusal.
			BT_TetriBlock_Item four = NumFactory.Instance.Create<BT_TetriBlock_Item>(4, new Vector3(-8, 8, 0));
			BT_TetriBlock_Item five = NumFactory.Instance.Create<BT_TetriBlock_Item>(5, new Vector3(0, 8, 0));
			BT_TetriBlock_Item three = NumFactory.Instance.Create<BT_TetriBlock_Item>(3, new Vector3(8, 8, 0));
			EngineHost.RunFrames(3);
			Assert.Equal("5", r5.GetComponentInChildren<TextMesh>().text);
			Renderer bell = r5.transform.Find("ClocheFreeze/Up").GetComponent<Renderer>();
			Assert.False(bell.enabled);

			s.Drag(four.transform.position, r5.transform.position + new Vector3(0, 2, 0));
			EngineHost.RunFrames(3);
			Assert.False(r5.IsValide());
			// Putting the four back at its start clears it away from r5 before the right pieces
			// come in.
			s.Drag(four.transform.position, new Vector3(-8, 8, 0));
			EngineHost.RunFrames(3);
			// Two fingers seat the five and the three together.
			s.DragFingers(10, new[] { five.transform.position, r5.transform.position + new Vector3(0, 2.5f, 0) },
				new[] { three.transform.position, r3.transform.position + new Vector3(0, 1.5f, 0) });
			EngineHost.RunFrames(2);
			s.NoErrors();
			Assert.True(r3.IsValide());
			Assert.True(r5.IsValide());
			// The freeze bell's renderer turns on once the receptor is valid, and goes off again
			// when it empties.
			Assert.True(bell.enabled);
			Assert.True(groups.GroupIsValid("A"));
			Assert.True(groups.AllIsValid());
			// Taking the five out empties its receptor again.
			s.Drag(five.transform.position, new Vector3(0, 8, 0));
			EngineHost.RunFrames(3);
			Assert.False(r5.IsValide());
			Assert.False(bell.enabled);
			Assert.False(groups.AllIsValid());
			// Seated again after the three, the five stays seated beside it.
			s.Drag(five.transform.position, r5.transform.position + new Vector3(0, 2.5f, 0));
			// Two seconds give the five time to settle before the group is checked.
			EngineHost.RunSeconds(2);
			s.NoErrors();
			Assert.True(groups.AllIsValid());
		}
	}

	[Fact]
	public void RodOfAnotherTenPowerIsThrownOut()
	{
		using (NumberPlayScene s = new NumberPlayScene())
		{
			ReceptorScript r5 = NumberPlayScene.Receptor<ReceptorScript>(ReceptorBase.ReceptorType.ROD, 5, new Vector3(0, 0, 0));
			BT_TetriBlock_Item fifty = NumFactory.Instance.Create<BT_TetriBlock_Item>(50, new Vector3(6, 8, 0), true);
			EngineHost.RunFrames(3);
			s.Drag(fifty.transform.position, r5.transform.position + new Vector3(0, 2.5f, 0));
			EngineHost.RunFrames(2);
			s.NoErrors();
			Assert.False(r5.IsValide());
			// A positive upward speed shows that the fifty was pushed back out rather than seated.
			Assert.True(fifty.GetComponent<Rigidbody>().velocity.y > 0);
		}
	}

	[Fact]
	public void BallReceptorSeatsTheAskedBallAndRefusesAnother()
	{
		using (NumberPlayScene s = new NumberPlayScene())
		{
			ReceptorBallScript r7 = NumberPlayScene.Receptor<ReceptorBallScript>(ReceptorBase.ReceptorType.BALL, 7, new Vector3(0, 0, 0));
			BT_Ball_Item six = NumFactory.Instance.Create<BT_Ball_Item>(6, new Vector3(-6, 6, 0));
			BT_Ball_Item seven = NumFactory.Instance.Create<BT_Ball_Item>(7, new Vector3(6, 6, 0));
			EngineHost.RunFrames(3);
			Assert.Equal("7", r7.GetComponentInChildren<TextMesh>().text);
			// The wrong ball is dropped slightly off centre; the check below shows it still snaps
			// to the StickPoint without making the receptor valid.
			s.Drag(six.transform.position, new Vector3(0.3f, 0.2f, 0));
			EngineHost.RunFrames(3);
			Assert.False(r7.IsValide());
			Assert.Equal(r7.transform.Find("StickPoint").position, six.transform.position);
			// The six goes back to its start so the seven can take the StickPoint.
			s.Drag(six.transform.position, new Vector3(-6, 6, 0));
			EngineHost.RunFrames(3);
			s.Drag(seven.transform.position, new Vector3(0.3f, 0.2f, 0));
			EngineHost.RunFrames(3);
			s.NoErrors();
			Assert.True(r7.IsValide());
			Assert.Equal(r7.transform.Find("StickPoint").position, seven.transform.position);
		}
	}
}
