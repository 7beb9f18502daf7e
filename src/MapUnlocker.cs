/*
 * Plays a short map-unlock sequence. UnloclMap instantiates the MapUnlocker prefab and sets the
 * map name before its Start runs. Start then opens the map and queues a timed series that Update
 * advances through ActionMgr. If there is no map, or no button with that name, the object destroys
 * itself instead.
 */
using UnityEngine;


public class MapUnlocker : MonoBehaviour
{

    [SerializeField]
    GameObject m_ParticlesPrefab;

    BT_MapMain m_Map;
    string m_MapToOpen;
    ActionMgr m_ActMgr = new ActionMgr();

    // Use this for initialization
    void Start () {
        m_Map = GameObject.FindObjectOfType<BT_MapMain>();
        if( m_Map == null || m_Map.GetBT(m_MapToOpen) == null)
        {
            Object.Destroy(gameObject);
            return;
        }

        m_ActMgr.Start();
        m_Map.StartMap();

        m_ActMgr.Add(ComputeAction());

    }

    private void Update()
    {
        m_ActMgr.Update();        
    }


    ActionBase ComputeAction ()
    {
        ActionSerie ActSerie = new ActionSerie();

        ActionDelegate ActParticles = new ActionDelegate();
        ActParticles.StartActionEvent += () => 
        {
            Vector3 P = m_Map.GetBT(m_MapToOpen).gameObject.transform.position + new Vector3(0, 0, -2);
            Object.Instantiate(m_ParticlesPrefab, P, Quaternion.identity);
        };

        ActionDelegate ActSound = new ActionDelegate();
        ActSound.StartActionEvent += () => 
        {
            m_Map.UnlockMap(m_MapToOpen);
            SoundMgr.PlaySoundOnCam("Sound/pouet4",1.0f, false);            
        };

        ActionDelegate ActClose = new ActionDelegate();
        ActClose.StartActionEvent += () =>
        {
            Object.Destroy(gameObject); ;
        };

        // The series takes about 4 s in total: particles at 0.5 s, unlock and sound at 2 s, and
        // self-destruction at 4 s.
        ActSerie.AddAction(new ActionWait(0.5f));
        ActSerie.AddAction(ActParticles);
        ActSerie.AddAction(new ActionWait(1.5f));
        ActSerie.AddAction(ActSound);
        ActSerie.AddAction(new ActionWait(2.0f));
        ActSerie.AddAction(ActClose);


        return ActSerie;
    }


    public static void UnloclMap ( string _name)
    {
        GameObject PrefabMapUnlocker = Resources.Load<GameObject>("Prefab/MapUnlocker");
        // Start runs later, before this object's first frame, so the assignment below is in place
        // by then.
        GameObject Go = Object.Instantiate<GameObject>(PrefabMapUnlocker);

        MapUnlocker MapUnlocker = Go.GetComponent<MapUnlocker>();
        MapUnlocker.m_MapToOpen = _name;
    }
}
