/*
 * Fills a block by n units. First, n fake cells are spawned and grown one after another in the
 * given colour. Then a new stack is built whose values sum to the block's value plus n, split into
 * tens. Act_PoopNFinalize then removes the fake cells, which Act_PoopOne recorded in m_LPop, and
 * the original block is destroyed last.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
// faire popper n en enlevant un par un et en réajouter a la fin l
public class Act_PoopN : ActionSerie
{
    public List<GameObject> m_LPop = new List<GameObject>();
    public Act_PoopN(BT_Generic_Item _block, int n, BT_Generic_Item prev, BT_Generic_Item next, float dTime = 0.6f, int colorn = -1, float timedelay = 0, bool perfectten = false)
    {
        // A colour of -1 means use n.
        if(colorn==-1)
            colorn = n;
        _block.GetComponent<Rigidbody>().isKinematic = true;
        var _blockfab1 = Resources.Load<GameObject>("Prefab/Block/1/FakeBlock1");
        var _blockfab = _blockfab1;
        if (n == 1)
            _blockfab = _blockfab1;
        (_block as BT_TetriBlock_Item).m_AllowOnlyMove = true;
        float to = Time.time + timedelay;
        float from = to;
        // Each cell gets an equal window of dTime/n: with n 4 and dTime 0.6, the cells grow over
        // successive 0.15 second windows starting after timedelay.
        float to1 = to + 1.0f * (1f / n) * dTime;

        for (int i = 0; i < n; i++)
        {
            // Cell i sits i units above the block's lower edge (its centre minus half its value),
            // one unit forward in z.
            Vector3 vv = _block.transform.position + new Vector3(0, i - 0.5f, 1);
            vv.y -= (_block.m_Value / 2f - 0.5f);
            float t = to + (i + 1) * (1f / n) * dTime;
            AddAction(new Act_PoopOne(_blockfab, vv, colorn, this, from,to1));
            from += 1.0f * (1f / n) * dTime;

            to1 += 1.0f * (1f / n) * dTime;

        }
        int _v = _block.m_Value + n;
        List<int> lallnumbo = GetList(_v);
        // A lone 10 becomes -10 when perfectten is set, which makes Act_CreateNumbList play the
        // appearing effect.
        if (_v == 10)
        {
            if (perfectten)
                lallnumbo[0] = -10;
        }

        // The new stack starts at the centre of the block's lowest cell.
        Vector3 pos = _block.transform.position - new Vector3(0, (_block.m_Value - 1f) / 2f, 0);

        bool lginsideetween = true;

        actc = new Act_CreateNumbList(lallnumbo, pos, prev, next, _block.m_TenPow, lginsideetween);
        AddAction(actc);
        AddAction(new Act_PoopNFinalize(this));
        AddAction(new Act_DestroyNumb(_block.transform.parent.gameObject));
    }

    public Act_CreateNumbList actc;

    /// <summary>
    /// Splits a total into tens with the remainder last: 23 gives {10, 10, 3}, 20 gives {10, 10},
    /// and 0 gives {0}.
    /// </summary>
    public List<int> GetList(int v)
    {
        List<int> lall = new List<int>();
        do
        {
            if (v > 10)
            {
                lall.Add(10);
                v -= 10;
            }
            else
            {
                lall.Add(v);
                v = 0;
            }
        }
        while (v != 0);
        return lall;
    }
}
public class Act_PoopNFinalize : ActionSerie
{
    Act_PoopN m_actp;
    public Act_PoopNFinalize(Act_PoopN _actp)
    {
        m_actp = _actp;
    }
    public override void StartAction()
    {
        base.StartAction();
        // DestroyImmediate removes the cells within this step, before the next step destroys the
        // original block.
        for (int i = 0; i < m_actp.m_LPop.Count; i++)
            UnityEngine.Object.DestroyImmediate(m_actp.m_LPop[i]);
        m_actp.m_LPop.Clear();
    }

    public override bool FixedUpdate_LL()
    {
        return base.FixedUpdate_LL();
    }
}

public class Act_PoopOne : ActionBase
{
    Vector3 offset;
    public GameObject m_CubePrefab;
    int m_colorindex;
    Act_PoopN m_actp;
    float TimeFrom;
    float TimeTo;
    GameObject g;
    public Act_PoopOne(GameObject _prefab, Vector3 _offset,int colorindex, Act_PoopN actp, float timeFrom, float timeTo)
    {
        m_actp = actp;
        m_colorindex = colorindex;
        m_CubePrefab = _prefab;
        offset = _offset;
        TimeFrom = timeFrom;
        TimeTo = timeTo;
    }
    public override void StartAction()
    {
        base.StartAction();
        g = (GameObject)GameObject.Instantiate(m_CubePrefab, offset, Quaternion.identity);
        var b_g_i = g.GetComponentInChildren<BT_Generic_Item>();
        Color c = Color.red;
        c = SWF_Ball.getColor(m_colorindex);
        b_g_i.GetComponent<Renderer>().material.SetColor("_TintColor", c);
        // After tinting, the item component and rigidbody are removed, so the cell is only shown
        // and has neither item behaviour nor physics.
        UnityEngine.Object.DestroyImmediate(b_g_i);
        UnityEngine.Object.DestroyImmediate(g.GetComponentInChildren<Rigidbody>());
        m_actp.m_LPop.Add(g);
    }

    public override bool Update_LL()
    {
        // Scale grows linearly from 0 at TimeFrom to 1 at TimeTo, and the action ends once TimeTo
        // has passed.
        float f = Time.time - TimeFrom;
        if (TimeTo - TimeFrom != 0)
            f /= TimeTo - TimeFrom;
        else
            f = 0;
        g.transform.localScale = new Vector3(1, f, 1);

        if (Time.time > TimeTo)
            return false;
        return true;
    }
}
