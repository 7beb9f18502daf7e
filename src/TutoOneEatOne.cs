/*
 * Marker placed on the first BT_TetriBlock_Item found with a full value of 1. It pops in with an
 * elastic scale, keeps that block from being dragged and holds its SWF_Numb mouth open. It
 * destroys itself once the block is gone or its m_Value is no longer 1. Instance points to the
 * most recently started marker.
 */
using UnityEngine;

public class TutoOneEatOne : Props
{
    public BT_TetriBlock_Item m_BloclOne;

    private ActionMgr m_ActMgr;
    public static TutoOneEatOne Instance = null;

	void Start () 
    {
        Instance = this;
        m_ActMgr = new ActionMgr();
        m_ActMgr.Start();
        BT_TetriBlock_Item[] blocks = FindObjectsOfType<BT_TetriBlock_Item>();
        // Only the first match is used. If none matches and no block was assigned beforehand,
        // Update destroys the marker on its first frame.
        for (int i = 0; i < blocks.Length; ++i)
        {
            if (blocks[i].GetFullValue() == 1)
            {
                SetNum(blocks[i]);  
                break;  
            }
        }

        ActionInterpolate ACtI = new ActionInterpolate(InterpolateFct.Equations.ElasticEaseInOut, 0, 1, 0.5f);
        ACtI.m_UpdateValue += () =>
        {
            transform.localScale = new Vector3(ACtI.GetValue(), ACtI.GetValue(), 1);
        };
        m_ActMgr.Add(ACtI);
	}

    public void SetNum(BT_TetriBlock_Item _item)
    {
        m_BloclOne = _item;
        transform.parent = _item.transform;
        // Sits one unit up and right in the block's local space, starting at zero scale so the
        // animation grows it from nothing.
        transform.localPosition = new Vector3(1, 1, 0);
        transform.localScale = Vector3.zero;
    }
	
	void Update () 
    {
        m_ActMgr.Update();

        if (m_BloclOne == null || m_BloclOne.m_Value != 1)
        {
           GameObject.Destroy(gameObject);     
           return;
        }

        // Repeated every frame while the marker is alive.
        GetComponentInParent<BT_TetriBlock_Item>().m_RlMgr.RemoveRule<RlDragNDrop>();

        if (!transform.parent.GetComponentInChildren<SWF_Numb>().isOpeningMouth)
            transform.parent.GetComponentInChildren<SWF_Numb>().isOpeningMouth = true;
	}

    /// <summary>
    /// Takes no configuration.
    /// </summary>
    override protected void Config_LL(IConfig _conf)
    { }  
}
