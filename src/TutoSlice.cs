/*
 * Places a slice hint on a block and stops blocks from eating until Restore runs. At Start it
 * binds to a block unless one was preset, scales the marker up with an elastic curve and strips
 * RlEat from every block. Restore plays a sound, makes the puzzle pieces responsive, gives RlEat
 * back to each block lacking it and destroys this object. TutoSliceConfig carries the two string
 * settings through the IConfigurable methods.
 */
using UnityEngine;

public class TutoSlice : MonoBehaviour, IConfigurable
{
    public BT_TetriBlock_Item m_BloclOne;
    private ActionMgr m_ActMgr;

    /// <summary>
    /// Read with int.Parse at Start, so both must be integers when forceAnyone is false and no
    /// block is preset.
    /// </summary>
    public string SliceHeight = string.Empty;
    public string RequestedNum = string.Empty;
    public bool forceAnyone = false;

	void Start () 
    {
        m_ActMgr = new ActionMgr();
        m_ActMgr.Start();
        BT_TetriBlock_Item[] blocks = FindObjectsOfType<BT_TetriBlock_Item>();
        if (m_BloclOne == null)
        {
            if (forceAnyone == false)
            {
                for (int i = 0; i < blocks.Length; ++i)
                {
                    // Binds to the first block whose full value equals RequestedNum, with the hint
                    // at height SliceHeight.
                    if (blocks[i].GetFullValue() == int.Parse(RequestedNum))
                    {
                        SetNum(blocks[i], int.Parse(SliceHeight));
                        break;
                    }
                }
            }
            if (forceAnyone == true)
            {
                for (int i = 0; i < blocks.Length; ++i)
                {
                    // Binds to the first block with a full value of at least 2, with the hint at
                    // height 1.
                    if (blocks[i].GetFullValue() >= 2)
                    {
                        SetNum(blocks[i], 1);
                        break;
                    }
                }
            }
        }

        // Every block loses RlEat, the bound one included, until Restore.
        for (int i = 0; i < blocks.Length; ++i)
        {
            if (blocks[i].m_RlMgr.GetRule<RlEat>() != null)
            {
                blocks[i].m_RlMgr.RemoveRule<RlEat>();
            }
        }

        ActionInterpolate ACtI = new ActionInterpolate(InterpolateFct.Equations.ElasticEaseInOut, 0, 1, 0.5f);
        ACtI.m_UpdateValue += () =>
        {
            // y is divided by the block's value; for m_Value 4 the final scale is (1, 0.25, 1).
            transform.localScale = new Vector3(ACtI.GetValue(), ACtI.GetValue() / m_BloclOne.m_Value, 1);
        };
        m_ActMgr.Add(ACtI);
	}

    public void Restore()
    {
        SoundMgr.PlaySoundOnCam("Sound/bzoing2", 0.4f, false);

        // Pieces are made responsive only when both the scene instance and its puzzle exist.
        if (ScPuzzle.Inst && ScPuzzle.Inst.m_Pzl)
        {
            ScPuzzle.Inst.m_Pzl.PiecesInputResponsive(true);
        }

        //we have to restore everyones "eating" capabilities
        BT_TetriBlock_Item[] blocks = FindObjectsOfType<BT_TetriBlock_Item>();
        for (int i = 0; i < blocks.Length; ++i)
        {
            // Added only where missing, so no block ends up with two RlEat rules.
            if (blocks[i].m_RlMgr.GetRule<RlEat>() == null)
            {
                blocks[i].m_RlMgr.Add(new RlEat());
            }
        }
        DestroyImmediate(gameObject);
    }

    public void SetNum(BT_TetriBlock_Item _item, int val)
    {
        m_BloclOne = _item;

        transform.parent = _item.transform;
        // Float math: for m_Value 4, val 1 gives y = 0.25 - 0.5 = -0.25, and val 2 gives 0.
        transform.localPosition = new Vector3(0, 1f / m_BloclOne.m_Value * val - 0.5f, 0);
        transform.localScale = Vector3.zero;

        // Restore gives back only RlEat, so the bound block stays without RlDragNDrop.
        m_BloclOne.m_RlMgr.RemoveRule<RlDragNDrop>();
        m_BloclOne.m_RlMgr.RemoveRule<RlEat>();
    }
	
	void Update () 
    {
        m_ActMgr.Update();
	}

    public bool CanConfig(IConfig _conf)
    {
        return _conf is TutoSliceConfig;
    }

    public void Configure(IConfig _config)
    {
        // Expects CanConfig to have accepted the config; any other type yields null here.
        TutoSliceConfig config = _config as TutoSliceConfig;
        SliceHeight = config.SliceHeight;
        RequestedNum = config.RequestedNum;
    }

    public IConfig GetConfig()
    {
        // PrefabName comes from the constructor; RootObject and Position are left unset.
        return new TutoSliceConfig() { SliceHeight = this.SliceHeight, RequestedNum = this.RequestedNum };
    }
}

public class TutoSliceConfig : IConfig
{
    public TutoSliceConfig()
    {
        this.PrefabName = "TutoSlice";
    }

    public string PrefabName
    {
        get;
        set;
    }

    public string RootObject
    {
        get;
        set;
    }

    public Vector3 Position
    {
        get;
        set;
    }
    public string SliceHeight
    {
        get;
        set;
    }

    public string RequestedNum
    {
        get;
        set;
    }
}
