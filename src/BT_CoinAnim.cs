/*
 * Flying-coin animation back into the purse, reached by other scripts through Inst. An amount is
 * split into decimal digits, and each digit spawns that many copies of the matching denomination
 * prefab near the start point. Each copy runs an ActionSerie of an optional random wait and an
 * eased move to its purse position, then adds its own value to the purse and destroys itself.
 */
using UnityEngine;
using System;

public class BT_CoinAnim : MonoBehaviour {
    // -----------------------------------------------------------------------
    ActionMgr       m_ActionMgr     = new ActionMgr();
    public static BT_CoinAnim Inst;


    public BT_Purse m_Purse;
    public GameObject m_Dir;
    /// <summary>
    /// Indexed by power of ten: entry i is the prefab for a coin worth 10^i, and the length also
    /// caps how many digits CreateAnimCoins handles.
    /// </summary>
    public SpriteRenderer[] Coins = new SpriteRenderer[6];

    // -----------------------------------------------------------------------
    class ActionMoveCoin : ActionBase {
        ActionInterpolateVec    m_ActMove;
        public GameObject       m_Coin;
        float                   m_Z;
        public int              m_Value;
        public BT_Purse         m_Purse;
        
        public ActionMoveCoin(InterpolateFct.Equations _fct, Vector3 _startV, Vector3 _endV, float _duration) {
            m_ActMove = new ActionInterpolateVec(_fct, _startV, _endV, _duration, null);
            // Coins travel one unit closer in z than the start point, and this depth is held fixed
            // for the whole move.
            m_Z         = _startV.z - 1;
        }

        public override void StartAction() {
            m_ActMove.StartAction();
        }
        public override bool Update_LL() {
            bool    res = m_ActMove.Update();
            Vector3 pp  = m_ActMove.GetValue();
            pp.z        = m_Z;
            m_Coin.transform.position = pp;
            // Once the interpolation reports it is finished, the coin credits its value and is
            // destroyed, so the purse total changes only on arrival.
            if(res == false) {
                m_Purse.AddCoin(m_Value, true);
                GameObject.Destroy(m_Coin);
            }
            return res;
        }
    }
    // -----------------------------------------------------------------------
	void Start () {
        // Other scripts can use this component through Inst only after Start has run.
        Inst = this;
    }
	
	void Update () {
        m_ActionMgr.Update();
	}

    public void CreateAnimCoins(int value, Vector3 _StartPos, bool _Instantly) {
        int         Multiple    = 1;
        for(int i=0; i<Coins.Length; i++) {
            // Example: 1203 gives 3 ones, 0 tens, 2 hundreds and 1 thousand, since each pass
            // isolates one digit with the modulo and the division.
            int     NbCxCoin    = (value % (10 * Multiple)) / Multiple;
            for(int j=0; j<NbCxCoin; j++) {
                Vector3     VShift  = new Vector3(UnityEngine.Random.Range(-0.1f, 0.1f), UnityEngine.Random.Range(-0.1f, 0.1f), 0);
                CreateAnimCoin_LL(i, _StartPos+VShift, m_Purse.GetPursePosition(i), _Instantly);
            }
            Multiple *= 10;
        }
    }

    void CreateAnimCoin_LL(int PowerOfTen, Vector3 _StartPos, Vector3 _EndPos, bool _Instantly) {
        GameObject  NewCoin         = (GameObject)Instantiate(Coins[PowerOfTen].gameObject, _StartPos, Quaternion.identity);
        NewCoin.transform.parent    = m_Dir.transform;
        ActionSerie     ActSerie    = new ActionSerie();
        ActionMoveCoin  ActMove     = new ActionMoveCoin(InterpolateFct.Equations.QuadEaseInOut, _StartPos, _EndPos, UnityEngine.Random.Range(0.3f, 0.7f));
        ActMove.m_Coin              = NewCoin;
        // Pow returns a float, so it is rounded to get an exact 1, 10, 100 and so on.
        ActMove.m_Value             = Mathf.RoundToInt(Mathf.Pow(10, PowerOfTen));
        ActMove.m_Purse             = m_Purse;

        // Instant animations skip the 0 to 0.5 s stagger but still keep the random 0.3 to 0.7 s
        // travel time.
        if(_Instantly == false)
            ActSerie.AddAction(new ActionWait(UnityEngine.Random.Range(0.0f, 0.5f)));

        ActSerie.AddAction(ActMove);

        m_ActionMgr.Add(ActSerie);
    }
}
