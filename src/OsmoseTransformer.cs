/*
 * Merges the blocks sitting in its slots into one numeric ball. ComputeTransform queues the action
 * built by ComputeTransformAction on m_ActMgr, and Update drives it each frame. Each occupied slot
 * gets its own step sequence: gravity off, ease up above the transformer, squash height, then
 * destroy the chain and reset the slot. These sequences run in parallel. Once all of them finish,
 * a ball with the summed value is created and its items are lined up over the slots.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

public class OsmoseTransformer : MonoBehaviour
{
    /// <summary>
    /// Slot order drives the digit layout: element 0 anchors the new ball's x, and the ball's items
    /// are mapped to slots in reverse.
    /// </summary>
    [SerializeField]
    private List<OsmoseTrSlot> m_LSlot;
    ActionMgr m_ActMgr = new ActionMgr();
    // Use this for initialization
    void Start()
    {
        m_ActMgr.Start();
    }
    // Update is called once per frame
    void Update()
    {
        m_ActMgr.Update();
    }
    private ActionBase ComputeTransformAction()
    {
        ActionSerie finalTfmAction = new ActionSerie();
        ActionParallel LsmoAct = new ActionParallel();
        int FinalValue = 0;
        for (int i = 0; i < m_LSlot.Count; i++)
        {
            OsmoseTrSlot Slot = m_LSlot[i];
            BT_TetriBlock_Item Bloc = Slot.Nums;
            if (Bloc != null)
            {
                // Each block adds value times ten to its power. For example, 3 at power 1 plus 4
                // at power 0 gives 34.
                FinalValue += (int)(Bloc.m_Value * Mathf.Pow(10, Bloc.m_TenPow));
                ActionSerie blocAction = new ActionSerie();
                Vector3 v = Bloc.transform.position;
                // The target keeps the block's x and sits 5 units above the transformer.
                v.y = this.transform.position.y + 5;
                Vector3 v2 = Bloc.transform.localScale;
                Vector3 v3 = Bloc.transform.localScale;
                // The target height is the height divided by the value, so a block with scale y 5
                // and value 5 shrinks to 1.
                v3.y = v2.y / Bloc.m_Value;
                ActionDelegate a1 = new ActionDelegate();
                a1.StartActionEvent += new ActionDelegate.VoidDelegate(
                   delegate
                   {
                       Bloc.GetComponent<Rigidbody>().useGravity = false;
                   }
               );
                // Interpolating through Vector2 means the written position and scale get z 0 when
                // converted back to Vector3.
                ActionInterpolateVec actIV1 = new ActionInterpolateVec(InterpolateFct.Equations.CubicEaseIn, (Vector2)Bloc.transform.position, (Vector2)v, 0.5f, null);
                actIV1.m_UpdateValue += new ActionInterpolateVec.Fct(
                    delegate
                    {
                        Bloc.transform.position = (Vector3)actIV1.GetValue();
                    }
                );
                ActionInterpolateVec actIVScl = new ActionInterpolateVec(InterpolateFct.Equations.BounceEaseOut, (Vector2)v2, (Vector2)v3, 0.5f, null);
                actIVScl.m_UpdateValue += new ActionInterpolateVec.Fct(
                   delegate
                   {
                       Bloc.transform.localScale = (Vector3)actIVScl.GetValue();
                   });
                ActionDelegate actFinal = new ActionDelegate();
                actFinal.StartActionEvent += new ActionDelegate.VoidDelegate(
                   delegate
                   {
                       // Bloc and Slot are declared inside the loop body, so each closure captures
                       // its own block and slot rather than the last ones.
                       Bloc.DestroyAllChain();
                       Slot.Reset();

                   }
                );
                blocAction.AddAction(a1);
                blocAction.AddAction(actIV1);
                blocAction.AddAction(actIVScl);
                blocAction.AddAction(actFinal);
                LsmoAct.AddAction(blocAction);
            }
        }
        // finalTfmAction is a serie, so this runs only after every block sequence in the parallel
        // group has finished. FinalValue is already complete by then.
        ActionDelegate actFinal2 = new ActionDelegate();
        actFinal2.StartActionEvent += new ActionDelegate.VoidDelegate(
                   delegate
                   {
                       Vector3 v4 = this.transform.position;
                       v4.y += 5;
                       v4.x = m_LSlot[0].transform.position.x;
                       // The start x moves left by one unit per extra digit. For example, 34 has
                       // two digits, so it shifts by 1.
                       v4.x -= FinalValue.ToString().Length-1;
                       BT_Ball_Item new_Ball = NumFactory.Instance.Create<BT_Ball_Item>(FinalValue, v4, false);
                       List<BT_Generic_Item> ls =  new_Ball.GetRoot().GetItmRecursivlyUP();
                       for (int i= 0;i< ls.Count;i++)
                       {
                           BT_Generic_Item itm = ls[i];
                           // Item i goes to slot Count-1-i, so the ball's item count must not
                           // exceed the number of slots.
                           OsmoseTrSlot curSlot = m_LSlot[ls.Count - 1 - i ];
                           Vector3 v5 = itm.transform.position;
                           v5.x = curSlot.transform.position.x;
                           itm.transform.position = v5;
                       }
                   }
                );
        finalTfmAction.AddAction(LsmoAct);
        finalTfmAction.AddAction(actFinal2);
        return finalTfmAction;
    }
    /// <summary>
    /// Each call builds its actions from the slot contents at call time.
    /// </summary>
    public void ComputeTransform()
    {
        m_ActMgr.Add(ComputeTransformAction());
    }

}
