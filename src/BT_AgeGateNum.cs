/*
 * A digit button for the number gate. A release plays a sound picked by its value and queues a
 * bounce animation that ends by passing the value to the gate's Test. The action manager runs from
 * ManualUpdate, and Init clears pending animations and the scale so each opening starts clean.
 */
using UnityEngine;

public class BT_AgeGateNum : Touchable
{
	[SerializeField] AgeGatePopUpNum m_AgeGate;
	[SerializeField] int m_Value;

    ActionMgr m_ActMgr = new ActionMgr();

    public void Init()
    {
        m_ActMgr.Clear();
        m_ActMgr.Start();
        transform.localScale = Vector3.one;
    }

    override public void OnTouchUp()
	{
		base.OnTouchUp();
        m_ActMgr.Add(ComputeAct());

		string soundName = RlDragNDrop.RandomFileName( m_Value, true );
		SoundMgr.PlaySoundOnCam( soundName, 0.4f );
    }

    override public void ManualUpdate()
    {
        base.ManualUpdate();
        m_ActMgr.Update();
    }

    /// <summary>
    /// The tap reaches Test only after about 0.45 s: the scale goes from 1 to 2 in 0.3 s, then back
    /// to 1 in 0.15 s. The button is pulled to z -0.1 during the pop and set back to 0 just before
    /// testing.
    /// </summary>
    ActionBase ComputeAct()
    {
        ActionSerie ActSerie = new ActionSerie();

        ActionDelegate ActSetInFront = new ActionDelegate();
        ActSetInFront.StartActionEvent += () => { Vector3 tmp = transform.localPosition; tmp.z = -.1f; transform.localPosition = tmp; };

        ActionInterpolateVec ActIntV = new ActionInterpolateVec(InterpolateFct.Equations.BounceEaseOut, Vector3.one, Vector3.one * 2, .3f);
        ActIntV.m_UpdateValue += () => { transform.localScale = ActIntV.GetValue(); };

        ActionInterpolateVec ActIntVB = new ActionInterpolateVec(InterpolateFct.Equations.QuadEaseIn, Vector3.one * 2, Vector3.one, .15f);
        ActIntVB.m_UpdateValue += () => { transform.localScale = ActIntVB.GetValue(); };

        ActionDelegate ActTest = new ActionDelegate();
        ActTest.StartActionEvent += () => { Vector3 tmp = transform.localPosition; tmp.z = 0f; transform.localPosition = tmp; m_AgeGate.Test(m_Value); };

        ActSerie.AddAction(ActSetInFront);
        ActSerie.AddAction(ActIntV);
        ActSerie.AddAction(ActIntVB);
        ActSerie.AddAction(ActTest);

        return ActSerie;
    }
}
