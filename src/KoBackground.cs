/*
 * Cross-fades the alpha of two cloud sprites in an endless loop run by an ActionMgr that this
 * component updates each frame. Each cycle is a series of two parallel phases followed by a
 * delegate action that queues the next cycle. OnEnable clears pending actions before queuing a
 * fresh cycle, so re-enabling restarts the loop instead of stacking another.
 */
using UnityEngine;


public class KoBackground : MonoBehaviour
{
    public SpriteRenderer m_Cloud1;
    public SpriteRenderer m_Cloud2;

    ActionMgr m_ActMgr = new ActionMgr();


    void Start()
    {
        m_ActMgr.Start();

        CompteActionFadeCloud();
    }

	void Update ()
    {
        m_ActMgr.Update();
    }

    void OnEnable()
    {
        // Remove all previous action running
        m_ActMgr.Clear();

        CompteActionFadeCloud();
    }


    private void CompteActionFadeCloud()
    {
        ActionSerie ActSerieRand = new ActionSerie();

        ActionDelegate ActVoid = new ActionDelegate();
        // Reaching this action queues a new series, which keeps the loop going. Each cycle is a
        // new set of action objects.
        ActVoid.StartActionEvent += delegate { CompteActionFadeCloud(); };

        ActSerieRand.AddAction(CompteActionFadeCloud_LL());
        ActSerieRand.AddAction(ActVoid);

        m_ActMgr.Add(ActSerieRand);
    }

    private ActionBase CompteActionFadeCloud_LL()
    {
        ActionSerie ActSerie1 = new ActionSerie();

        // ActInt1 and ActInt4 run 0.15 → 1.0 and ActInt2 and ActInt3 run 1.0 → 0.15. Each parallel
        // pair moves the clouds in opposite directions, and the second phase undoes the first.
        ActionInterpolate ActInt1 = new ActionInterpolate(InterpolateFct.Equations.Linear, 0.15f, 1.0f, 3.0f);
        ActInt1.m_UpdateValue += delegate
        {
            // Color is a struct, so it is copied, given the new alpha and assigned back; red,
            // green and blue stay unchanged.
            Color Color = m_Cloud1.color;
            Color.a = ActInt1.GetValue();
            m_Cloud1.color = Color;
        };


        ActionInterpolate ActInt2 = new ActionInterpolate(InterpolateFct.Equations.Linear, 1.0f, 0.15f, 3.0f);
        ActInt2.m_UpdateValue += delegate
        {
            Color Color = m_Cloud2.color;
            Color.a = ActInt2.GetValue();
            m_Cloud2.color = Color;
        };

        ActionParallel ActPar1 = new ActionParallel();
        ActPar1.AddAction(ActInt1);
        ActPar1.AddAction(ActInt2);

        ActionInterpolate ActInt3 = new ActionInterpolate(InterpolateFct.Equations.Linear, 1.0f, 0.15f, 3.0f);
        ActInt3.m_UpdateValue += delegate
        {
            Color Color = m_Cloud1.color;
            Color.a = ActInt3.GetValue();
            m_Cloud1.color = Color;
        };


        ActionInterpolate ActInt4 = new ActionInterpolate(InterpolateFct.Equations.Linear, 0.15f, 1.0f, 3.0f);
        ActInt4.m_UpdateValue += delegate
        {
            Color Color = m_Cloud2.color;
            Color.a = ActInt4.GetValue();
            m_Cloud2.color = Color;
        };

        ActionParallel ActPar2 = new ActionParallel();
        ActPar2.AddAction(ActInt3);
        ActPar2.AddAction(ActInt4);

        // Order matters: phase 2 starts only when both fades of phase 1 are done.
        ActSerie1.AddAction(ActPar1);
        ActSerie1.AddAction(ActPar2);

        return ActSerie1;
    }
}
