/*
 * Loads and builds runner levels. LoadCSV turns a level texture into an RN_Level and passes it to
 * Load. Load sets the speed, clears the previous map, records save and analytics data, creates
 * every item under a new MAP root, builds wall and shadow meshes and a flag, then places the
 * character and the camera. GetHeight and GetFloor pass queries to the current level.
 */
#region

using System.Collections.Generic;
using UnityEngine;

#endregion

public class RunnerLevelGenerator : MonoBehaviour
{
    public List<Material> m_LMatStar = new List<Material>();
    public List<Sprite> m_LSpriteStar = new List<Sprite>();

    public RN_Level m_Current;

    // Prefabs
    public RodSprite m_PrefabRod;

    public NewPerso m_Perso;

    /// <summary>
    /// Created on first need in CreateWallDecor and reused for later levels.
    /// </summary>
    private RN_LevelDecor m_LevelDecor;
    private RN_LevelShadow m_LevelShadow;

    /// <summary>
    /// Guards StartDownloadFtpFiles so the download starts at most once.
    /// </summary>
    private bool FtpAlreadyDownload;
    /// <summary>
    /// Stays false during the first Load, so that load skips the save and analytics steps.
    /// </summary>
    private bool FirstLevelLoaded;
    /// <summary>
    /// Parent of every object a level creates. Clear destroys it and makes a new one, which removes
    /// all items in one step.
    /// </summary>
    private GameObject m_Root;

    private RN_LevelBk Bk;

    public BT_ListPuzzle.LevelPto m_CurrentPto;
    public BT_ListPuzzle.LevelStatus m_CurrentStatus;
    public Material m_MatYellowStar;
    public GameObject m_StarGUI;
    public GameObject m_CoinPrefab;
    public MenuP m_MenuP;

    public CoinManager m_CoinManager;

    public GameObject m_PictoDifficulty;

    /// <summary>
    /// Cleared by LoadCSV; while it is true, RestartIfNeeded reloads the current level.
    /// </summary>
    public bool WaitingforStart = false;

    public static RunnerLevelGenerator Instance = null;

    private void Start()
    {
        Instance = this;

        // The coin manager is built here, so it exists only after Start has run.
        m_CoinManager = new CoinManager(m_CoinPrefab, m_MenuP);
        Bk = GameMgr.m_Instance.m_LvlBk;
    }

    private void Update ()
    {
        // The difficulty level is used as an index into m_LMatStar, so the list needs one material
        // per level.
        m_PictoDifficulty.GetComponent<Renderer>().material = m_LMatStar[SelectDifficulty.m_DifficultyLevel];
    }

    public void StartDownloadFtpFiles()
    {
        // Downloads only after the FTP manager reports its local state as computed; the flag is
        // set only after a download has started, so earlier calls can retry.
        if (!FtpAlreadyDownload && GameMgr.m_Instance.m_FtpMgr.IsLocalComputed())
        {
            GameMgr.m_Instance.m_LvlBk.DownloadFtpFiles(this);
            FtpAlreadyDownload = true;
        }
    }

    public void ReLoad()
    {
        Load(m_Current);
    }

    public void RestartIfNeeded()
    {
        if(WaitingforStart)
        {
            ReLoad();
        }
    }

    public void LoadCSV(BT_ListPuzzle.LevelPto p, BT_ListPuzzle.LevelStatus PzSt)
    {
        /// <summary>
        /// Savegarde du runner en cours
        /// </summary>
        GameMgr.m_Instance.m_SlotMgr.CurrentSlot_SetLastRunnerPlayed(p.m_Filename);

        WaitingforStart = false;

        m_CurrentPto = p;
        m_CurrentStatus = PzSt;

        var path = p.m_Directory + "/" + p.m_Filename;
        var texLevel = Resources.Load<Texture2D>("Runner/CSV/" + path);

        var rld = Bk.CreateLevelFromTexture(texLevel);

        //je cherche la catégorir de puzzle de mon puzzle
        var cat = BT_ListPuzzle.Inst.GetCatIndex(p.m_Filename);
        // Decor is chosen by the puzzle's category before Load builds the map.
        ScRunner.Instance.SetDecors(cat);
        Load(rld);
    }

    private void Clear()
    {
        // Delete previously instantiated
        if (m_Root != null)
        {
            Destroy(m_Root);
        }

        // Create State
        m_Root = new GameObject("MAP");
        m_Root.transform.position = Vector3.zero;

        // Restart Perso
        m_Perso.Restart();
        // Close Anim Win
        RunnerWinAnim.Instance.Close();

        // Restart Countdown
        RN_Keyboard.m_LastClickTime = Time.time;
        TutoClicKeyboard.m_NbClic = 0;

        //stop speedze coin
        AnimNoomWin.Instance.Kill();
    }

    /// <summary>
    /// The order matters. Clear must run before items are created, because it makes the MAP root
    /// they are parented to. m_Current must be set before GetHeight and GetFloor, which read it.
    /// </summary>
    public void Load(RN_Level rld)
    {
        // Load Speed from ScPuzzleDatabase
        ScPuzzleConfig p = GameMgr.m_Instance.m_PDtMgr.GetPuzzleConfig(rld.m_TexLevel.name);
        // Setting the speed slider to the puzzle's speed times the difficulty factor changes the
        // character speed, since the slider feeds NewPerso.
        FindObjectOfType<RN_SliderSpeed>().m_Slider.value = p.m_Speed*SelectDifficulty.Getcoeff();

        SelectDifficulty.OnLaunchLevel();

        //set to mat star
        m_StarGUI.GetComponent<Renderer>().material = m_MatYellowStar;

        //reactivate perso
        if (NewPerso.Instance != null)
        {
            NewPerso.Instance.gameObject.SetActive(true);
        }

        // Clear the scene
        Clear();

        /// <summary>
        /// Sauvegarde de la catégorie du menu
        /// </summary>
        GameMgr.m_Instance.m_SlotMgr.CurrentSlot_SetRunnerMenu_CurrentCategory(
            BT_ListPuzzle.Inst.m_CurrentCategorie);

        // If it is NOT the first time we play (not in launch slotmenu)
        if (FirstLevelLoaded)
        {
            /// <summary>
            /// Analytics mgr
            /// </summary>
            GameMgr.m_Instance.m_SlotMgr.CurrentSlot_StartRunner();

            // Start Level in Analytics state
            GameMgr.m_Instance.m_AnalyticsMgr.EnterALevel("Runner", BT_ListPuzzle.GetCurrentCategorieName(),
                rld.m_TexLevel.name);

            // Store Max Money EVER for this level
            // ------------------------------------
            var idx_pto = BT_ListPuzzle.Inst.GetIndex(rld.m_TexLevel.name);
            // Together with idx_pto, this keys the money stored for this level in the save slot.
            var idx_cat = BT_ListPuzzle.Inst.m_CurrentCategorie;
            var MaxMoneyEver = GameMgr.m_Instance.m_SlotMgr.CurrentSlot_GetMaxMoneyEver();

            GameMgr.m_Instance.m_SlotMgr.CurrentSlot_SetMaxMoneyAtStartLevel("MaxMoneyAtFirstLevel_Runner",
                idx_cat, idx_pto, MaxMoneyEver);
            // ------------------------------------

            GameMgr.m_Instance.m_SlotMgr.SaveDataCurrentSlot();
        }

        // Now its not the first time we play
        FirstLevelLoaded = true;

        // Create Map
        m_Current = rld;
        // Instantiate prefab
        var fact = new FactoryPrefabGo();
        var lc = rld.m_LConf;
        // One object per item config; each is created or reused by the factory and moved under the
        // MAP root.
        for (var j = 0; j < lc.Count; j++)
        {
            // Create New
            var go = fact.FindOrInstantiate(lc[j]);

            // Set parent
            go.transform.parent = m_Root.transform;
            // Items whose names contain Bonus get the yellow star material on their stars child,
            // the same material reset on the star GUI above.
            if (go.name.Contains("Bonus"))
            {
                go.transform.FindChild("stars").GetComponent<Renderer>().material = m_MatYellowStar;
            }
        }

        // WallDecor
        CreateWallDecor(rld.m_LWallConf, rld.m_LBonusConf, rld.m_TexLevel);
        CreateAFlag(rld.m_PosFlag);
        // Add level to perso level
        m_Perso.SetLevel(rld);

        // --- Move Camera on Start ---
        // Get position of ground
        var LastHeight = Instance.GetHeight(5);
        // Column 5 is the start position: the character's smoothed height (one unit lower) and
        // floor are set from it, so the camera starts there instead of easing in from the last
        // level.
        var LastFloor = Instance.GetFloor(5);

        NewPerso.Instance.smoothedHeight = LastHeight - 1.0f;
        NewPerso.Instance.smoothedFloor = LastFloor;

        NewPerso.Instance.AutoZoom(0.0f);

        Camera.main.orthographicSize = CamFollow.Instance.ZoomState;

        CamFollow.Instance.Refresh();
    }

    /// <summary>
    /// Collects wall points for the decor mesh and light points for the shadow mesh. Each wall
    /// gives one point per unit of height, at PosY+1, PosY+2 and so on. For a wall at PosY -1 with
    /// height 3, y 0 is skipped as ground, and y 1 and y 2 are kept, with y 1 also used as a light
    /// point. Every bonus position adds a light point at z 0.
    /// </summary>
    private void CreateWallDecor(List<RN_WallConfig> _LWallConfig, List<RN_ItmConfig> _LBonusConfig,
        Texture2D _TexLevel)
    {
        // Compute nb of faces
        var TotalFaces = 0;
        for (var i = 0; i < _LWallConfig.Count; i++)
        {
            // Only an initial capacity for the two lists, built from rounded heights.
            TotalFaces += Mathf.RoundToInt(_LWallConfig[i].m_Height);
        }
        // Initialize Collections
        var lvtx = new List<Vector3>(TotalFaces);
        var l_LightVtx = new List<Vector3>(TotalFaces);

        // Get all vertices
        for (var i_conf = 0; i_conf < _LWallConfig.Count; i_conf++)
        {
            var NotIsFirst = false;
            for (var i_face = 0; i_face < _LWallConfig[i_conf].m_Height; i_face++)
            {
                var tmpVtx = new Vector3();
                // Position
                tmpVtx.x = _LWallConfig[i_conf].m_PosX;
                tmpVtx.y = _LWallConfig[i_conf].m_PosY + i_face + 1;
                tmpVtx.z = 1.0f;

                // Do not add next to ground
                if (tmpVtx.y > 0.51f)
                {
                    lvtx.Add(tmpVtx);
                    // Only the first kept point of each wall becomes a light point, so each wall
                    // casts one shadow source.
                    if (!NotIsFirst)
                        l_LightVtx.Add(tmpVtx);

                    NotIsFirst = true;
                }
            }
        }

        // Get all vertices
        for (var i = 0; i < _LBonusConfig.Count; i++)
        {
            var tmpVtx = new Vector3();

            tmpVtx.x = _LBonusConfig[i].m_PosX;
            tmpVtx.y = _LBonusConfig[i].m_PosY;

            l_LightVtx.Add(tmpVtx);
        }

        // Create Ground mesh
        if (m_LevelDecor == null)
        {
            m_LevelDecor = new RN_LevelDecor();
        }
        m_LevelDecor.CreateMesh(lvtx,
            _TexLevel);

        // Create Shadow mesh
        if (m_LevelShadow == null)
        {
            m_LevelShadow = new RN_LevelShadow();
        }
        m_LevelShadow.CreateMesh(l_LightVtx);
    }

    private void CreateAFlag(Vector2 PosFlag)
    {
        var prefabFlag = (GameObject) Resources.Load("Prefab/RN_Flag");
        var flag = Instantiate(prefabFlag) as GameObject;
        flag.transform.parent = m_Root.transform;
        var P3 = (Vector3)PosFlag;
        // z -5 puts the flag in front of the level's other objects.
        P3.z = -5;
        flag.transform.position = P3;
    }

    /// <summary>
    /// Returns 0 when no level is loaded, so calls made before the first Load still get a value.
    /// </summary>
    public int GetHeight(int j)
    {
        if (m_Current != null)
        {
            return m_Current.GetHeight(j);
        }
        else
        {
            return 0;
        }
    }

    public int GetFloor(int j)
    {
        if (m_Current != null)
        {
            return m_Current.GetFloor(j);
        }
        else
        {
            return 0;
        }
    }
}
