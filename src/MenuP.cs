/*
 * Coordinates coin pickup with BT_Tirette. AddCoin moves the panel to Coin unless it is already
 * Coin, GoingDown or Down, then queues the coin's flight into the purse. It also queues a spoken
 * amount when CoinManager reports exactly one coin at call time. Each coin step refreshes
 * m_TimeStamp, and Update sends the panel Up once m_Timer (2 s) passes in Coin without a refresh.
 * The object disables itself in puzzle editor mode.
 */
using UnityEngine;

public class MenuP : MonoBehaviour
{
    [SerializeField] private Camera m_MainCam;
    [SerializeField] private Camera m_MenuCam;
    [SerializeField] private GameObject m_MenuPuzzle;


    public BT_Tirette m_Tirette;
    public BT_Purse m_Purse;


    private float m_TimeStamp = 0;
    private float m_Timer = 2.0f;

    public ActionMgr m_ActMgr = new ActionMgr();


    private void Start()
    {
        m_ActMgr.Start();

        if (ScPuzzle.m_EditorMode)
            gameObject.SetActive(false);
    }

    private void Update()
    {
        m_ActMgr.Update();
        if (m_Tirette.m_State == BT_Tirette.State.Coin)
        {
            // A burst of coins keeps pushing m_TimeStamp forward, so the panel stays in Coin until
            // 2 s after the last one; SetState then moves m_State to GoingUp, so this fires once.
            if (Time.time - m_TimeStamp > m_Timer)
            {
                m_Tirette.SetState(BT_Tirette.State.Up);

                ScPuzzle wScPzl = FindObjectOfType<ScPuzzle>();
                if (wScPzl)
                    wScPzl.canShowLevelListAt = Time.time + 0.5f;
            }
        }
    }

    public void AddCoin(Coin _coin)
    {
        bool SayPurseValue = false;
        if (CoinManager.Instance.GetNbCoin() == 1)
            SayPurseValue = true;


        m_TimeStamp = Time.time;

        ActionSerie ActMain = new ActionSerie();

        // Since the enum has no other states, these checks request Coin only from Up or GoingUp.
        if (m_Tirette.m_State != BT_Tirette.State.Coin)
            if (m_Tirette.m_State != BT_Tirette.State.GoingDown)
                if (m_Tirette.m_State != BT_Tirette.State.Down)
                    m_Tirette.SetState(BT_Tirette.State.Coin);

        ActionDelegate WaitTiretaUp = new ActionDelegate();
        // Returning false ends this action after its first step, which refreshes the timestamp;
        // the coin step after it then starts.
        WaitTiretaUp.DoActionEvent += () =>
        {
            m_TimeStamp = Time.time;
            bool Res = false;
            return Res;
        };

        ActionDelegate ActCoin = new ActionDelegate();
        ActCoin.StartActionEvent += () =>
        {
            m_TimeStamp = Time.time;
            ActionSerie SerAdd = new ActionSerie();
            // ComputeAddCoin runs when ActCoin starts, so the flight begins from the coin's
            // position at that moment rather than when AddCoin was called.
            SerAdd.AddAction(ComputeAddCoin(_coin));

            SerAdd.AddAction(new ActionWait(1.0f));

            ActionDelegate SayAmount = new ActionDelegate();
            SayAmount.StartActionEvent += () =>
            {
                NbrSoundMgr.PlayNumber(m_Purse.m_NumberCoin, NbrSoundMgr.Option.WIN);
            };
            if (SayPurseValue)
                SerAdd.AddAction(SayAmount);


            m_ActMgr.Add(SerAdd);
        };


        ActMain.AddAction(WaitTiretaUp);
        ActMain.AddAction(ActCoin);
        m_ActMgr.Add(ActMain);
    }

    private ActionBase ComputeAddCoin(Coin _coin)
    {
        ActionSerie ActSer = new ActionSerie();

        Vector3 mStartPos = _coin.gameObject.transform.position;
        // The purse slot index is the coin value's digit count minus one: a value of 5 uses 0, 20
        // uses 1 and 100 uses 2.
        Vector3 EndPos = m_Purse.GetPursePosition(_coin.Value.ToString().Length - 1);

        ActionInterpolateVec ActInt = new ActionInterpolateVec(InterpolateFct.Equations.QuadEaseOut, mStartPos, EndPos, 0.25f);
        ActInt.m_UpdateValue += () =>
        {
            Vector3 mV3 = ActInt.GetValue();
            // Pins z to the purse's z for the whole flight, so only x and y follow the
            // interpolated path.
            mV3.z = EndPos.z;
            _coin.gameObject.transform.position = mV3;
        };

        ActionDelegate DestCoin = new ActionDelegate();
        // After the 0.25 s flight the value is credited and the coin's GameObject is destroyed.
        DestCoin.StartActionEvent += () =>
        {
            m_Purse.AddCoin(_coin.Value);
            Destroy(_coin.gameObject);
        };

        ActSer.AddAction(ActInt);
        ActSer.AddAction(DestCoin);

        return ActSer;
    }
}
