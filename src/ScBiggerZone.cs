/*
 * Runs the bigger-zone camera. Each frame, unless a block is held, Work reads the largest block
 * value, records it in a short height history and picks a target camera position and orthographic
 * size from the Down, Up or Manual state and the zoom state. Update then eases the main camera
 * toward those targets for one second after each growth or zoom click. Static helpers find the
 * biggest and highest blocks among the touchables and publish the highest top for the graduations.
 */
using UnityEngine;
using System.Linq;

public class ScBiggerZone : MonoBehaviour
{
    static public ScBiggerZone Instance = null;
    /// <summary>
    /// Every block helper reads the touchable BT_TetriBlock_Item list through
    /// Global_LTetriBlock_Item.
    /// </summary>
    static private PerFrameFuncCache<BT_TetriBlock_Item[]> m_CachedListOfTetriBlocks = new PerFrameFuncCache<BT_TetriBlock_Item[]>(()=>MultiTouchMgr2.Instance.m_LTouchable.OfType<BT_TetriBlock_Item>().ToArray());
    static private PerFrameFuncCache<BT_TetriBlock_Item> m_CachedBiggestNoom = new PerFrameFuncCache<BT_TetriBlock_Item>(()=>FindBiggestNoom());

    public enum CamState
    {
        Down,
        Up,
        Manual
    }
    public enum CamZoomState
    {
        ZoomIn,
        ZoomOut
    }

    /// <summary>
    /// Orthographic size used whenever the camera is not zoomed out.
    /// </summary>
    public const float m_DefaultCamSize = 8.0f;

    public CamState m_State = CamState.Down;
    public CamZoomState m_ZoomState = CamZoomState.ZoomIn;

    /// <summary>
    /// Captured from the main camera in Start and used as the resting camera position.
    /// </summary>
    public Vector3 m_PosCamFloor = Vector3.zero;
    public float lastMaxSize = 1f;

    public bool CanUp = false;
    public float lastMaxPos = 0f;
    public Vector3 m_TargetCamPos = new Vector3(0f,  8f, -10f);
    public float m_TargetCamSize = 8;
    public GameObject m_ToolBox;
    /// <summary>
    /// Camera easing runs only within one second of this time; -1 means it never runs.
    /// </summary>
    public float LastEatTime = -1;

    private GoalBiggerZone m_GBZ;
    private HeightMgr m_HeightMgr = new HeightMgr();

    #region height mgt 

    public class HeightData
    {
        public float m_Height;
        public float m_Time;
    }


    /// <summary>
    /// Ring buffer of the last 200 height samples with their times.
    /// </summary>
    public class HeightMgr
    {
        private int count = 0;
        private HeightData[] m_H = new HeightData[200];

        public HeightMgr()
        {
            // Init
            for (int i = 0; i < m_H.Length; i++)
            {
                m_H[i] = new HeightData();
            }
        }

        public void AddValue(float fv)
        {
            // The index advances before writing, so the first sample goes to slot 1, and the
            // oldest sample is overwritten once 200 are stored.
            count = (count + 1) % m_H.Length;

            m_H[count].m_Height = fv;
            m_H[count].m_Time = Time.time;
        }
        
        public float GetMaxValue(float delay)
        {
            float fMax = 0f;
            float currentTime = Time.time - delay;

            for (int i = 0; i < m_H.Length; i++)
            {
                // Only samples newer than delay seconds count, and the result is never below 0, so
                // an empty window gives 0.
                if (m_H[i].m_Height > fMax && m_H[i].m_Time > currentTime)
                {
                    fMax = m_H[i].m_Height;
                }
            }

            return fMax;
        }
    }
    #endregion

    // Use this for initialization
    void Start()
    {
        m_SceneMax = GameObject.Find("SceneMax").transform;
        m_PosCamFloor = Camera.main.transform.position;

		// Analytics
		Instance = this;
		if(GooseBoard.Instance)
			GameMgr.m_Instance.m_AnalyticsMgr.EnterALevel("SandBox",GetCurrentChapter(),"Goto10");
    }
	public string GetCurrentChapter()
	{
		if(m_GBZ == null)m_GBZ = GetComponent<GoalBiggerZone>();
		// Step 0 gives "FirstTen", and step n gives "Hundred" followed by n-1; for example, step 3
		// gives "Hundred2".
		if (m_GBZ.m_CurrentStep == 0)
			return "FirstTen";
		else
			return "Hundred" + (m_GBZ.m_CurrentStep - 1);

	}
    public Transform m_SceneMax;
    float fv = 0f;
    float fvs = 0f;
    void Work()
    {
        // Gestion de la cam pour avant

        fvs = GetBiggestFullValue();

        // No block has any value, so the camera state, zoom and growth records are all reset to
        // the floor view.
        if (fvs == 0f)
        {
            m_ZoomState = ScBiggerZone.CamZoomState.ZoomIn;
            m_State = ScBiggerZone.CamState.Down;
            CanUp = false;
            lastMaxSize = 1f;
            lastMaxPos = 0;
            m_TargetCamSize = 8;
            m_TargetCamPos = m_PosCamFloor;
        }
        else
        {
            fv = GetBiggestFullValue();
            // Adding height
            m_HeightMgr.AddValue(fv);

            // Retrive the max val one more little current time - 1.5. Because, sometime, the player can drag up slowly and the camera will fail.
            fv = m_HeightMgr.GetMaxValue(1.5f);

            // Vérification que le block vient de grandir, s'il avait grandi avant et qu'il a juste redescend, on raffraichi pas
            if (fvs > lastMaxSize &&
                fvs > 14f &&
                fv > lastMaxPos)
            {
                // A new growth must exceed 14 and beat both the last recorded size and position.
                // From 100 the camera switches to a manual zoom out; below that it goes Up, but
                // only when zoomed in.
                if (fvs >= 100f)
                {
                    m_State = ScBiggerZone.CamState.Manual;
                    m_ZoomState = ScBiggerZone.CamZoomState.ZoomOut;
                }
                else
                {
                    {
                        if (m_ZoomState == CamZoomState.ZoomIn)
                            m_State = ScBiggerZone.CamState.Up;
                    }
                }
                LastEatTime = Time.time;

                lastMaxPos = fv;
                lastMaxSize = fvs;
            }
          
            if (m_State == CamState.Up)
            {
                float l_pWantedHeight = fv + 2.6f;
                // This value becomes the camera's y. With floor y 8 and fv 20, it is 22.6-8=14.6,
                // which is above 8, so the camera follows; with fv 12 it is 6.6, so the camera
                // stays on the floor.
                float l_pCamSize = l_pWantedHeight - m_PosCamFloor.y;

                if (l_pCamSize > m_PosCamFloor.y)
                {
                    CanUp = true;
                    m_TargetCamPos.y = l_pCamSize;
                }
                else
                {
                    CanUp = false;
                    m_TargetCamPos = m_PosCamFloor;
                }


                m_TargetCamSize = m_DefaultCamSize;
            }
            else
            {
                m_TargetCamPos = m_PosCamFloor;
                m_TargetCamSize = m_DefaultCamSize;
            }
        }

        if (m_State == CamState.Manual)
        {
            // Si on se retire a la main
            if (m_ZoomState == CamZoomState.ZoomOut)
            {
                const float l_pHFace = 0.6f;
                const float l_pHTop = 2.6f;

                // Orthographic size is half the view height, so a size of fv/2+1.6 with the camera
                // at y equal to that size frames heights 0 to fv+3.2. For example, fv 100 gives a
                // size and height of 51.6, and the size never goes below 8.
                m_TargetCamSize = fv / 2f;

                m_TargetCamSize += (l_pHFace + l_pHTop) / 2f;

                if (m_TargetCamSize < m_DefaultCamSize)
                    m_TargetCamSize = m_DefaultCamSize;

                m_TargetCamPos = new Vector3(0, m_TargetCamSize, m_PosCamFloor.z);

                if (m_TargetCamPos.y < m_PosCamFloor.y)
                {
                    m_TargetCamPos = m_PosCamFloor;
                    CanUp = false;
                }
            }

            if (m_ZoomState == CamZoomState.ZoomIn)
            {
                m_TargetCamSize = m_DefaultCamSize;
                // Zooming back in restores the state saved by the zoom button.
                m_State = BT_ZoomBiggerZone.m_LastState;
                m_TargetCamPos = m_PosCamFloor;
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        // If a block is held, nothing moves
        if (OneIsHold()) return;

        // Published each frame for BiggerGraduationScript; like the camera move, it is skipped
        // while a block is held.
        BiggerGraduationScript.HighestHead = GetHighestHead();

        fv = 0f;

        const float prefix = 10f;
        float __DampingFactor = prefix;

        // Work runs before the easing, so the camera chases this frame's targets.
        Work();

        if (LastEatTime != -1f)
        {
            // Cam follow for a short time
            if (LastEatTime + 1f > Time.time)
            {
                __DampingFactor = prefix;
                Vector3 _t = Camera.main.transform.position;
                // Moves one tenth of the way to the targets each frame, and only during the second
                // after the last growth or zoom click.
                _t *= __DampingFactor - 1;
                _t += m_TargetCamPos;
                _t /= __DampingFactor;

                if (_t != Camera.main.transform.position)
                    Camera.main.transform.position = _t;
                // The same tenth-step easing applies to size; for example, a size of 8 heading
                // toward 51.6 becomes 12.36.
                Camera.main.orthographicSize = (Camera.main.orthographicSize * (__DampingFactor - 1) + m_TargetCamSize) / __DampingFactor;
            }
        }
    }

    bool OneIsHold()
    {
        for (int i = 0; i < Global_LTetriBlock_Item.Length; i++)
        {
            if (Global_LTetriBlock_Item[i].isHold)
                return true;
        }
        return false;
    }

    #region Helpers

    private static BT_TetriBlock_Item[] Global_LTetriBlock_Item
    {get {
        return m_CachedListOfTetriBlocks.Value;
    }}
    
    /// <summary>
    /// Needs a value strictly above 0 and keeps the first of any equal values, so it returns null
    /// when no block has a positive value.
    /// </summary>
    public static BT_TetriBlock_Item FindBiggestNoom()
    {
        float l_fS = 0;
        BT_TetriBlock_Item l_pRet = null;

        for (int i = 0; i < Global_LTetriBlock_Item.Length; i++)
        {
            if (Global_LTetriBlock_Item[i].GetFullValue() > l_fS)
            {
                l_fS = Global_LTetriBlock_Item[i].GetFullValue();
                l_pRet = Global_LTetriBlock_Item[i];

            }
        }

        return l_pRet;
    }

    public static BT_TetriBlock_Item getBiggerNoom()
    {
        return m_CachedBiggestNoom.Value;
    }
    public static float GetHighestHead()
    {
        BT_TetriBlock_Item l_pItem = getHigherBloc(true);
        if (l_pItem == null) return 0f;

        // Returns the centre y of the chosen free root plus half its value; the predicted growth
        // counts only when getHigherBloc picks the block.
        return l_pItem.transform.position.y + l_pItem.m_Value / 2f;
    }

    static private float GetBiggestFullValue()
    {
        float maxValue = 0f;
        for (int i = 0; i < Global_LTetriBlock_Item.Length; i++)
        {
            int value = Global_LTetriBlock_Item[i].GetFullValue();
            if (value > maxValue) maxValue = value;
        }

        // Returns 0 when there are no blocks.
        return maxValue;
    }

    static private BT_TetriBlock_Item getHigherBloc(bool EndCondition = false)
    {
        float fyObec = 0f;
        BT_TetriBlock_Item l_pBlock = null;


        for (int i = 0; i < Global_LTetriBlock_Item.Length; i++)
        {
            // The end-condition pass skips held blocks and measures their roots, while the other
            // pass measures every block. In both passes the height includes the predicted value
            // minus the current one, and a block must reach above 0 to be picked.
            if (EndCondition)
            {
                if (!Global_LTetriBlock_Item[i].isHold)
                {
                    BT_TetriBlock_Item l_pTYest = Global_LTetriBlock_Item[i].GetRoot();
                    float l_pHightTItemt = l_pTYest.transform.position.y + l_pTYest.m_Value / 2f + (l_pTYest.GetPredictedValue() - l_pTYest.m_Value);
                    if (fyObec < l_pHightTItemt)
                    {
                        fyObec = l_pHightTItemt;
                        l_pBlock = l_pTYest;
                    }
                }
            }
            else
            {
                float l_pHightTItemt = Global_LTetriBlock_Item[i].transform.position.y + Global_LTetriBlock_Item[i].m_Value / 2f + (Global_LTetriBlock_Item[i].GetPredictedValue() - Global_LTetriBlock_Item[i].m_Value);
                if (fyObec < l_pHightTItemt)
                {
                    fyObec = l_pHightTItemt;
                    l_pBlock = Global_LTetriBlock_Item[i];
                }
            }
        }

        return l_pBlock;
    }

    void OnDestroy()
    {
        // Marks the bigger zone as played only when no GooseBoard exists.
        if (GooseBoard.Instance == null)
        {
            GameMgr.m_Instance.m_SlotMgr.CurrentSlot_SetHasPlayBiggerZone(true);
        }
    }
    #endregion
}
