/*
 * Builds the sequence for a selected block absorbing an amount. The block rises by at most the
 * room left below ten while Act_PoopN fills it in parallel. Any overflow past ten is spawned as
 * extra blocks, and a final step may record an eating time on ScBiggerZone. The steps run in order
 * through the inherited ActionSerie queue.
 */
using System.Linq;
using UnityEngine;

public class Act_EatBlock : ActionSerie
{
    public BT_Generic_Item m_WhoIsEating;
    /// <summary>
    /// Default rise duration in seconds, also used by Act_EatBlockLauncher as the slice cooldown.
    /// </summary>
    public static float td1 = 0.6f;

    public Act_EatBlock(int _block, BT_Generic_Item m_Selected, BT_Generic_Item prev, BT_Generic_Item next, bool first = false, float timedelay = 0)
    {
        float local = td1;
        this.m_WhoIsEating = m_Selected;
        m_Selected.m_EndAnimValue = m_Selected.m_Value + 1;
        int newbloc = _block + m_Selected.m_Value;
        int totalValue = _block + m_Selected.GetFullValue();
        if (prev != null)
        {
            totalValue += prev.GetFullValue();
        }
        int p = _block;
        // Overflow past a full ten: with a selected value of 7 and _block of 5, newbloc is 12, the
        // rise is capped at 3 and 2 overflows.
        int nextrigthbig = newbloc - 10;
     
        if (newbloc > 10)
        {
            p = 10 - m_Selected.m_Value;
        }
        Vector3 Source = new Vector3(0, 0, 0);
        Source += m_Selected.transform.position;
        Vector3 pos = new Vector3(0, p, 0);
        pos += m_Selected.transform.position;
        ActionParallel actrise = new ActionParallel();

        // A block already worth 10 rises with no delay.
        if (m_Selected.m_Value == 10)
        {
            local = 0;
        }
        actrise.AddAction(new Act_BlockRiseAnim(m_Selected, Source, pos, local));
        int l = p;
        // Only the first eat colours the popped cells by the absorbed amount; later ones use the
        // new total modulo 10.
        if (!first)
            l = newbloc % 10;
        // perfectten is true only when the total lands exactly on ten.
        var actpoop = new Act_PoopN(m_Selected, p, prev, next, local, l, timedelay, nextrigthbig == 0 ? true : false);
        actrise.AddAction(actpoop);
        AddAction(actrise);
        if (nextrigthbig >= 1)
        {
            // Overflow blocks start ten units above the centre of the selected block's lowest
            // cell.
            AddAction(new Act_CreateAndPoop(1, nextrigthbig - 1, Source + new Vector3(0, -(m_Selected.m_Value / 2f) + 0.5f + 10 + 0.01f, 0), actpoop));
        }
        var act = new ActionDelegate();
        act.StartActionEvent += () =>
        {
            var bt = ScBiggerZone.getBiggerNoom();
            int val = bt.GetFullValue();
            var f = Camera.main.WorldToViewportPoint(ScBiggerZone.Instance.m_TargetCamPos);
            // Acts only when the camera target's viewport y falls outside 0 to 1, meaning it is
            // off screen vertically.
            if (Mathf.Clamp01(f.y) != f.y)
            {
                if (m_Selected.GetItmListAndMe().Contains(bt) && ScBiggerZone.Instance != null)
                {
                    ScBiggerZone.Instance.LastEatTime = Time.time;
                }
                if (val <= totalValue && ScBiggerZone.Instance != null)
                {
                    ScBiggerZone.Instance.LastEatTime = Time.time;
                }
            }
        };
        // The eating-time step is queued only when ScBiggerZone exists and the GoosePlateform
        // holds none of the selected items.
        if (GoosePlateform.Instance && !(GoosePlateform.Instance.ContainOneItem(m_Selected.GetItmListAndMe())) && ScBiggerZone.Instance)
            AddAction(act);
    }
}
