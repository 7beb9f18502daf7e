/*
 * Builds number pieces, either chains of balls or rod blocks, from an integer. It uses prefabs
 * loaded once from Resources into tables keyed by power of ten and by digit or length. Callers
 * reach the single instance through Instance, whose first use runs PreLoadData, so every create
 * path depends on those tables. Values are split into up to four decimal digits, ones first.
 * CreateNum is the config-driven entry and returns the root of the first piece built, while Create
 * returns the last piece from CreateL.
 */
using System.Collections.Generic;
using UnityEngine;

public class NumFactory : IFactory<IConfigurable>
{
    public enum NumType
    {
        BLOC,
        BALL,
        BLOB
    }

    /// <summary>
    /// Created lazily by Instance; the private constructor leaves Instance as the only way to get a
    /// factory.
    /// </summary>
    static NumFactory m_Instance;


    /// <summary>
    /// Rod block prefabs: the outer key is 1, 10, 100 or 1000, and the inner key is the rod length,
    /// 1 to 10.
    /// </summary>
    Dictionary<int, Dictionary<int, GameObject>> m_RodPrefabs;
    /// <summary>
    /// Ball prefabs: the outer key is the place value, 1 to 1000, and the inner key is the digit, 0
    /// to 9, so a zero digit in a middle place still has a prefab.
    /// </summary>
    Dictionary<int, Dictionary<int, GameObject>> m_BallPrefabs;

    GameObject m_BallLink;

    NumFactory()
    {
        // Loading every prefab up front means later creation calls only index the dictionaries.
        PreLoadData();
    }

    public static NumFactory Instance
    {
        get
        {
            if (m_Instance == null)
                m_Instance = new NumFactory();

            return m_Instance;
        }
    }

    private void AddRange<T>(ref List<BT_Generic_Item> _L1, List<T> _L2) where T : BT_Generic_Item
    {
        for (int i = 0; i < _L2.Count; i++)
        {
            _L1.Add(_L2[i]);
        }
    }
    /// <summary>
    /// Returns the pieces in creation order; BLOB adds nothing, so the list comes back empty.
    /// </summary>
    public List<BT_Generic_Item> CreateL(int _value, NumType _type, Vector3 _pos, bool _TenPow = false)
    {
        List<BT_Generic_Item> Ls = new List<BT_Generic_Item>();

        switch (_type)
        {
            case NumType.BALL:
                AddRange(ref Ls, CreateBall_LL(_value, _TenPow, _pos));
                break;
            case NumType.BLOB:
                break;
            case NumType.BLOC:
                AddRange(ref Ls, CreateBloc_LL(_value, _TenPow, _pos));
                break;
        }
        return Ls;
    }

    public BT_Generic_Item Create(int _value, NumType _type, Vector3 _pos, bool _TenPow = false)
    {
        BT_Generic_Item elt = null;

        List<BT_Generic_Item> Ls = CreateL(_value, _type, _pos, _TenPow);

        // The last piece is returned, which for balls is the highest place, the one given the
        // head; the result is null when nothing was built, e.g. for value 0.
        if (Ls.Count > 0)
        {
            elt = Ls[Ls.Count - 1];
        }

        return elt;
    }

    public T Create<T>(int _value, Vector3 _pos, bool _TenPow = false) where T : BT_Generic_Item
    {
        T elt = null;
        List<T> Ls = CreateL<T>(_value, _pos, _TenPow);

        if (Ls.Count > 0)
        {
            elt = Ls[Ls.Count - 1];
        }

        return elt;
    }


    public List<T> CreateL<T>(int _value, Vector3 _pos, bool _TenPow = false) where T : BT_Generic_Item
    {
        List<T> Ls = new List<T>();

        // T is mapped to a NumType and each built item is cast back to T; a T other than the three
        // item types falls back to BLOC.
        NumType type = TypeFromNumType<T>();

        List<BT_Generic_Item> L = CreateL(_value, type, _pos, _TenPow);

        for (int i = 0; i < L.Count; i++)
        {
            Ls.Add((T)L[i]);
        }

        return Ls;
    }
    System.Type NumTypeFromGenType(NumType _type)
    {
        System.Type type = null;
        switch (_type)
        {
            case NumType.BALL:
                type = typeof(BT_Ball_Item);
                break;
            case NumType.BLOB:
                type = typeof(BT_Blob_Item);
                break;
            case NumType.BLOC:
                type = typeof(BT_TetriBlock_Item);
                break;
        }
        return type;
    }

    NumType TypeFromNumType<T>() where T : BT_Generic_Item
    {
        NumType type = NumFactory.NumType.BLOC;
        if (typeof(T) == typeof(BT_Ball_Item))
            type = NumType.BALL;
        else if (typeof(T) == typeof(BT_TetriBlock_Item))
            type = NumType.BLOC;
        else if (typeof(T) == typeof(BT_Blob_Item))
            type = NumType.BLOB;

        return type;
    }


    private void PreLoadData()
    {
        m_RodPrefabs = new Dictionary<int, Dictionary<int, GameObject>>();

        //Rods Preload
        for (int i = 0; i < 4; i++)
        {
            // Place values 1, 10, 100 and 1000; these keys must match the lookups in CreateBall_LL
            // and Create_Teriblock_LLL.
            int powi = (int)Mathf.Pow(10, i);
            m_RodPrefabs[powi] = new Dictionary<int, GameObject>();
            for (int j = 1; j <= 10; j++)
            {
                // Rods are keyed 1 to 10, so a full ten-rod exists for each place.
                m_RodPrefabs[powi].Add(j, (GameObject)Resources.Load("Prefab/Block/" + powi + "/Block" + j));
            }
        }

        //Balls PreLoad
        m_BallPrefabs = new Dictionary<int, Dictionary<int, GameObject>>();

        for (int i = 0; i < 4; i++)
        {
            int powi = (int)Mathf.Pow(10, i);
            m_BallPrefabs[powi] = new Dictionary<int, GameObject>();
            for (int j = 0; j <= 9; j++)
            {
                m_BallPrefabs[powi].Add(j, (GameObject)Resources.Load("Prefab/Ball/" + powi + "/Ball_" + j));
            }
        }

        m_BallLink = (GameObject)Resources.Load("Prefab/Ball/Ball_Link");
    }


    private void UnLoadData()
    { }

    private void DestroyFactory()
    { }


    //---------------------------------------------//
    //--------------Balls Design-------------------//
    //---------------------------------------------//
    private List<BT_Ball_Item> CreateBall_LL(int _value, bool _TenPow, Vector3 _Pos)
    {
        List<BT_Ball_Item> Lbi = new List<BT_Ball_Item>();

        List<int> Lint = new List<int>();
        BT_Ball_Item balli = null;

        string strValue = _value.ToString();
        strValue = strValue.TrimStart(new char[] { '0' });

        for (int i = 0; i < 4; i++)
        {
            // Digit at place i, ones first; only four places are read, so 12345 yields 5, 4, 3, 2.
            // E.g. 305 gives 5, 0, 3, 0.
            Lint.Add((Mathf.FloorToInt(_value / Mathf.Pow(10, i)) % 10));
        }

        // Drops high-place zeros, so 305 becomes 5, 0, 3 while its inner zero stays; a value of 0
        // leaves no digits and so no balls.
        for (int i = Lint.Count - 1; i >= 0; i--)
        {
            if (Lint[i] == 0)
                Lint.RemoveAt(i);
            else
                break;
        }

        for (int i = 0; i < Lint.Count; i++)
        {
            GameObject balle = m_BallPrefabs[(int)Mathf.Pow(10, i)][Lint[i]];

            // The x offset is the string length minus one minus i, so the ones ball is rightmost:
            // for 305 the balls sit at x+2, x+1 and x+0. The length comes from the string, not
            // from the trimmed digit list.
            balle = (GameObject)Object.Instantiate(balle, _Pos + new Vector3(-i + strValue.Length - 1, 0, 0), Quaternion.identity);

            balli = balle.GetComponentInChildren<BT_Ball_Item>();

            Lbi.Add(balli);
        }

        // Each lower-place ball follows the next higher one, forming a chain from the ones up to
        // the leading digit.
        for (int i = 0; i < Lbi.Count - 1; i++)
        {
            LinkBall(Lbi[i], Lbi[i + 1]);
        }

        // balli is the last ball made, the highest place; it becomes the head and, with _TenPow,
        // is folded.
        if (balli != null)
        {
            balli.CreateHead();
            if (_TenPow)
                balli.Fold();
        }
        return Lbi;
    }

    void LinkBall(BT_Ball_Item _ballTie, BT_Ball_Item _ballHead)
    {
        // The follow references point both ways, and one link object fills both the head's next
        // slot and the tie's previous slot.
        _ballTie.m_Follow = _ballHead;
        _ballHead.m_FollowedBy = _ballTie;

        GameObject go = Object.Instantiate(m_BallLink);
        go.GetComponent<Ball_Link_Script>().m_Ball1 = _ballHead;
        go.GetComponent<Ball_Link_Script>().m_Ball2 = _ballTie;

        _ballHead.m_Link_Next = go.GetComponent<Ball_Link_Script>();
        _ballTie.m_Link_Previous = go.GetComponent<Ball_Link_Script>();
    }


    //---------------------------------------------//
    //--------------Blocs Design-------------------//
    //---------------------------------------------//
    List<BT_TetriBlock_Item> CreateBloc_LL(int _value, bool _TenPow, Vector3 _Pos)
    {
        List<BT_TetriBlock_Item> LstTRZ = new List<BT_TetriBlock_Item>();

        List<int> Lint = new List<int>();

        for (int i = 0; i < 4; i++)
        {
            Lint.Add((Mathf.FloorToInt(_value / Mathf.Pow(10, i)) % 10));
        }

        // With _TenPow, one rod per nonzero digit uses that place's prefab, all at _Pos; e.g. 230
        // gives a 3 rod at place 10 and a 2 rod at place 100.
        if (_TenPow)
        {
            for (int i = 0; i < Lint.Count; i++)
            {
                if (Lint[i] != 0)
                {
                    LstTRZ.Add(Create_Teriblock_LLL(Lint[i], i, _Pos));
                }
            }
        }
        else
        {
            // Without _TenPow, the ones digit stays one rod and every higher digit expands into
            // plain ten-rods.
            if (Lint[0] != 0)
                LstTRZ.Add(Create_Teriblock_LLL(Lint[0], 0, _Pos));

            int yPrev = 0;
            for (int i = 1; i < Lint.Count; i++)
            {
                if (Lint[i] != 0)
                {
                    // Digit d at place i adds d times 10^(i-1) ten-rods, each 10 units above the
                    // last via yPrev; e.g. 235 gives a 5 rod, then 3 plus 20 ten-rods at y offsets
                    // 10 to 230.
                    for (int j = 0; j < Lint[i] * Mathf.Pow(10, i - 1); j++)
                    {
                        LstTRZ.Add(Create_Teriblock_LLL(10, 0, _Pos + new Vector3(0, (yPrev + 1) * 10, 0)));
                        yPrev++;
                    }
                }
            }
        }
        return LstTRZ;
    }

    List<BT_TetriBlock_Item> Create_Teriblock_SubValue_LL(int _TenPow, Vector3 _pos, List<int> _SubValue)
    {
        Vector3 pos = _pos;
        List<BT_TetriBlock_Item> Llzi = new List<BT_TetriBlock_Item>();
        BT_TetriBlock_Item lzi1 = Create_Teriblock_LLL(_SubValue[0], _TenPow, _pos);
        Llzi.Add(lzi1);
        BT_TetriBlock_Item lzi2 = null;
        for (int i = 1; i < _SubValue.Count; i++)
        {
            // Each next rod starts higher by the previous rod's m_Value and is then jointed to it,
            // so the list runs from bottom to top.
            pos.y += lzi1.m_Value;
            lzi2 = Create_Teriblock_LLL(_SubValue[i], _TenPow, pos);
            lzi2.CreateJoint(lzi1);
            lzi2.CreateSnapFX(lzi1);
            lzi1 = lzi2;
            Llzi.Add(lzi1);
        }
        return Llzi;
    }

    List<BT_TetriBlock_Item> Create_Teriblock_SubValue(int _value, int _TenPow, Vector3 _pos, List<int> _SubValue)
    {
        List<int> lint = new List<int>();
        lint.Add(_value);
        lint.AddRange(_SubValue);
        // Reversing puts the last sub value first and _value last; e.g. 7 with sub values 2 and 1
        // builds 1, 2, 7 from the bottom, leaving _value on top.
        lint.Reverse();

        return Create_Teriblock_SubValue_LL(_TenPow, _pos, lint);
    }

    public BT_TetriBlock_Item Create_Teriblock_LLL(int _value, int _TenPow, Vector3 _pos)
    {
        // _TenPow must be 0 to 3 and _value 1 to 10, or the dictionary lookup throws
        // KeyNotFoundException.
        GameObject block = m_RodPrefabs[(int)Mathf.Pow(10, _TenPow)][_value];
        // Shifts the rod down by half its length less half a unit: a length 5 rod moves by -2, and
        // a length 10 rod by -4.5.
        block = (GameObject)Object.Instantiate(block, _pos + new Vector3(0, -_value / 2f + 0.5f, 0), Quaternion.identity);

        BT_TetriBlock_Item tri = block.GetComponentInChildren<BT_TetriBlock_Item>();
        tri.m_TenPow = _TenPow;
        // Taken from the static NumConfig setting at the moment of creation.
        tri.m_AllowOnlyMove = NumConfig.m_AllowMoveOnly;

        return tri;
    }


    public IConfigurable FindOrInstantiate(IConfig _config)
    {
        // A config that is not a NumConfig becomes null here, and CreateNum reads its fields, so
        // callers must pass a NumConfig.
        NumConfig config = _config as NumConfig;
        return CreateNum(config);
    }

    public BT_Generic_Item CreateNum(NumConfig _config)
    {
        BT_Generic_Item go = null;
        List<BT_Generic_Item> lbgi = new List<BT_Generic_Item>();
        switch (_config.NumT)
        {
            case NumType.BALL:
                // Fold drives the same flag that CreateL calls _TenPow.
                AddRange(ref lbgi, CreateBall_LL(_config.Value, _config.Fold, _config.Position));
                break;
            case NumType.BLOB:
                break;
            case NumType.BLOC:
                // Blocs here are built as a jointed stack of Value and SubValue rather than by
                // digits.
                AddRange(ref lbgi, Create_Teriblock_SubValue(_config.Value, _config.TenPower, _config.Position, _config.SubValue));
                break;
        }

        // Returns the root of the first piece, unlike Create, which returns the last; the result
        // is null for BLOB.
        if (lbgi.Count > 0)
            go = lbgi[0].GetGenericRoot();

        return go;
    }
}
