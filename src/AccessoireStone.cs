/*
 * Makes a plank-shaped stone of a set length that stays registered with the scene's StoneMgr for
 * its lifetime and snaps to free grid spots while dragged. Start registers the stone, fixes its
 * depth and builds its contact collider; OnDestroy unregisters it. The body is kinematic while
 * held and dynamic with zero velocity after release. Update makes it kinematic again once it has
 * nearly stopped over another stone. Orientation and length round-trip through the configuration
 * pair.
 */
using UnityEngine;

public class AccessoireStone : AccessoireBase
{
    /// <summary>
    /// Length in grid units. It sets the collider size and the number of snap candidates.
    /// </summary>
    public int m_StoneSize;
    public bool m_IsVertical = true;
    /// <summary>
    /// Last accepted snap position. It is returned when no candidate is free, so the stone stays
    /// where it was.
    /// </summary>
    private Vector3 m_LastPos = Vector3.zero;

    // Use this for initialization
    void Start()
    {
        StoneMgr stMgr = NumSceneDirectoryServices.m_Instance.m_StoneMgr;
        stMgr.m_LStone.Add(this);
        Vector3 pos = transform.position;

        // Every stone sits at depth 5.
        pos.z = 5;
        transform.position = pos;
        CreatePlanchette(m_IsVertical);
    }

    public void OnDestroy()
    {
        StoneMgr stMgr = NumSceneDirectoryServices.m_Instance.m_StoneMgr;
        stMgr.m_LStone.Remove(this);
    }

    protected override void Init()
    {
        base.Init();

        // Kinematic while held, so physics does not fight the drag. Release zeroes the velocity so
        // the stone falls straight.
        m_DgbItm.m_TouchDown += () =>
        {
            m_LastPos = transform.position;
            GetComponent<Rigidbody>().isKinematic = true;
        };

        m_DgbItm.m_TouchUp += () =>
        {
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            GetComponent<Rigidbody>().isKinematic = false;
            SoundMgr.PlaySoundOnCam("Sound/Blok1");
        };
    }

    void OnCollisionEnter(Collision c)
    {
        // Random.Range with ints excludes the upper bound, so rd is 1 or 2 and the clip is Blok2
        // or Blok3.
        int rd = Random.Range(1, 3);
        SoundMgr.PlaySoundOnCam("Sound/Blok" + (rd + 1));
    }

    void Update()
    {

        StoneMgr stMgr = NumSceneDirectoryServices.m_Instance.m_StoneMgr;
        if (!m_DgbItm.IsHold)
        {
            // The current state is read and then overwritten. kin ends true only when speed is
            // under 0.001 and StoneMgr reports the stone resting over another stone.
            bool kin = GetComponent<Rigidbody>().isKinematic;
            kin = false;

            if (GetComponent<Rigidbody>().velocity.magnitude < 0.001f && stMgr.IsOverStone(transform.position, m_StoneSize, m_IsVertical, this))
            {
                kin = true;
            }
            // isKinematic is written only when it changes. A release also wakes the body so
            // gravity applies at once.
            if (kin != GetComponent<Rigidbody>().isKinematic)
            {
                GetComponent<Rigidbody>().isKinematic = kin;
                if (!kin)
                {
                    GetComponent<Rigidbody>().WakeUp();
                }
            }
        }
        if (m_IsOrientable)
        {
            Update_ChangeOrientation();
        }
    }

    /// <summary>
    /// Adds a 0.4-thick box collider as the contact surface. When vertical it sits at the top end,
    /// with centre y = size/2 - 0.2 (1.3 for size 3). Otherwise the stone is rotated 90° on z, the
    /// render is mirrored on x, and the collider runs along one side. Each call adds another
    /// collider.
    /// </summary>
    public void CreatePlanchette(bool _IsVertical)
    {
        m_IsVertical = _IsVertical;
        BoxCollider colliderStone = gameObject.AddComponent<BoxCollider>();
        if (m_IsVertical)
        {

            colliderStone.center = new Vector3(0, m_StoneSize * 0.5f - 0.2f, -2.5f);
            colliderStone.size = new Vector3(1f, 0.4f, 1f);
        }
        else
        {
            transform.rotation = Quaternion.Euler(0f, 0f, 90);
            m_Renders.transform.localScale = new Vector3(-1, 1, 1);
            colliderStone.center = new Vector3(0.3f, 0, -2.5f);
            colliderStone.size = new Vector3(0.4f, m_StoneSize, 1f);
        }
        colliderStone.material = (PhysicMaterial)(Resources.Load("Numbs/MatNumbsStone"));
    }

    /// <summary>
    /// Candidate offsets in half-unit steps, alternating up and down along the plank axis, 0 first.
    /// Example: size 3 gives 5 entries: 0, +0.5, -0.5, +1, -1.
    /// </summary>
    private Vector3[] GetAllPositions(int _StoneSize, bool _IsVertical)
    {
        // Size 1 gives a single entry holding only the zero offset.
        int taille = 1 + (_StoneSize - 1) * 2;
        Vector3[] allPos = new Vector3[taille];

        allPos[0] = Vector3.zero;
        for (int i = 0; i < taille / 2; i++)
        {
            int indice = 1 + i * 2;
            allPos[indice] = new Vector3(_IsVertical ? 0 : (i + 1) * 0.5f, _IsVertical ? (i + 1) * 0.5f : 0, 0);
            allPos[indice + 1] = new Vector3(_IsVertical ? 0 : -(i + 1) * 0.5f, _IsVertical ? -(i + 1) * 0.5f : 0, 0);
        }
        return allPos;
    }

    /// <summary>
    /// Snaps the pointer to the manager's grid, then tries offsets nearest first and keeps the
    /// first one PositionIsFree accepts. If none is free, the previous accepted position is
    /// returned.
    /// </summary>
    public override Vector3 AdaptPositionToMouse(Vector3 Pos)
    {
        StoneMgr m_StoneMgr = NumSceneDirectoryServices.m_Instance.m_StoneMgr;
        Vector3 snapPosition = m_StoneMgr.SnapPos(m_StoneSize, m_IsVertical, Pos);
        Vector3[] allPositions = GetAllPositions(m_StoneSize, m_IsVertical);

        for (int i = 0; i < allPositions.Length; i++)
        {
            if (m_StoneMgr.PositionIsFree(snapPosition + allPositions[i], m_StoneSize, m_IsVertical, this))
            {
                m_LastPos = snapPosition + allPositions[i];
                return m_LastPos;
            }
        }
        return m_LastPos;
    }

    protected override bool CanConfig_LL(IConfig _conf)
    {
        return _conf is AccessoireStoneConfig;
    }

    protected override void Configure_LL(IConfig _config)
    {
        base.Configure_LL(_config);
        AccessoireStoneConfig conf = _config as AccessoireStoneConfig;
        m_IsVertical = conf.IsVertical;
        m_StoneSize = conf.StoneSize;
    }

    protected override IConfig GetConfig_LL()
    {
        AccessoireStoneConfig config = new AccessoireStoneConfig();
        IConfig parentconf = base.GetConfig_LL();
        config.Merge(parentconf);
        config.IsVertical = m_IsVertical;
        config.StoneSize = m_StoneSize;
        return config;
    }
}

public class AccessoireStoneConfig : AccessoireBaseConfig
{
    public AccessoireStoneConfig()
    {
        IsVertical = true;
        StoneSize = 0;
    }

    public bool IsVertical { get; set; }

    public int StoneSize { get; set; }
}
