/*
 * Swallows held tetris blocks that are dragged onto this object. Each physics step scans
 * MultiTouchMgr2's touchables that are held or just released. For each one carrying a
 * BT_TetriBlock_Item whose touch point lies inside this collider, StartFx plays a looping swallow
 * sound and shows the suction particles; otherwise EndFx hides them. StartFx destroys the item
 * once it is released and more than 2 s have passed since the parent warp's LastClickTime. Before
 * that, if a GooseBoard exists, it subtracts the item's full value from the parent total. The Tch
 * field carries the current touchable from FixedUpdate into StartFx.
 */
using UnityEngine;
using System.Linq;

public class BT_ToolBox_Destructor : MonoBehaviour
{
    public static BT_ToolBox_Destructor Instance = null;

    AudioSource m_SwallowSnd;
    GameObject m_ParticleAspirationStrong;

    void EndFx()
    {
        m_ParticleAspirationStrong.GetComponent<ParticleSystem>().GetComponent<Renderer>().enabled = false;
        if (m_SwallowSnd != null)
        {
            // Destroying the sound object lets StartFx's null check create a fresh looping sound
            // on the next swallow.
            Destroy(m_SwallowSnd.gameObject);
        }

    }
    public void RemoveValue(int i)
    {
        if ( GooseBoard.Instance)
        {
            BT_Toolbox_Warp wrp = transform.parent.GetComponent<BT_Toolbox_Warp>();
            wrp.TotalValue -= i;
        }
        
    }
    void StartFx()
    {   
        if ( m_SwallowSnd == null)
        {
            m_SwallowSnd = SoundMgr.PlaySoundOnCam("Sound/swallow", 0.6f, true);
        }
        
        m_ParticleAspirationStrong.GetComponent<ParticleSystem>().GetComponent<Renderer>().enabled = true;

        if (!m_ParticleAspirationStrong.GetComponent<ParticleSystem>().GetComponent<Renderer>().enabled)
            m_ParticleAspirationStrong.GetComponent<ParticleSystem>().GetComponent<Renderer>().enabled = true;

        if (Time.time > GetComponentInParent<BT_Toolbox_Warp> ().LastClickTime + 2 && Tch != null && Tch.IsTouchedUp)
        {
            RemoveValue (((BT_Generic_Item)Tch).GetFullValue ());
            if (Tch is BT_Generic_Item)
            {
                ((BT_Generic_Item)Tch).DestroyAllChain(); 
            }
            
            Destroy(Tch.gameObject);
            EndFx();
           
          
         
        }
    }


    /// <summary>
    /// Holds the last touchable examined by FixedUpdate; StartFx acts on it.
    /// </summary>
    Touchable Tch;

	// Use this for initialization
	void Start ()
    {
        Instance = this;
        GameObject prefabPart = (GameObject)Resources.Load("Prefab/TuyauV2/AspirationFxGros");
        // The particles sit 1.7 units below this object, rotated 90 degrees about x, and are
        // parented so they follow it.
        m_ParticleAspirationStrong = (GameObject)Instantiate (prefabPart, transform.position + new Vector3(0, -1.7f, 0), Quaternion.Euler(90, 0, 0));
       m_ParticleAspirationStrong.GetComponent<ParticleSystem>().GetComponent<Renderer>().enabled = false;

         m_ParticleAspirationStrong.transform.parent = transform;

    }
	
	// Update is called once per frame
	void FixedUpdate ()
    {
        var List = MultiTouchMgr2.Instance.m_LTouchable;
     

        var Lx = List.Where(x => (x.IsHold || x.IsTouchedUp == true)).ToList();

        for (int j = 0; j < Lx.Count; j++)
        {
            if (Lx[j] == null)
                continue;

            Tch = Lx[j];
           

            Bounds b = GetComponent<Collider>().bounds;
            if (Tch.GetComponent<BT_TetriBlock_Item>())
            {
               

                Vector3 PWorld = Tch.GetMyTouchPosition();
                // Uses depth 1 for the screen-to-world conversion, then the bounds' own z, so the
                // Contains test depends only on x and y.
                PWorld.z = 1;
                PWorld = Camera.main.ScreenToWorldPoint(PWorld);
                PWorld.z = b.center.z;

                if (!b.Contains(PWorld))
                {

                    EndFx();
                }
                else
                {
                    StartFx();
                }
            }
        }
        if (Lx.Count == 0)
        {
            EndFx();
        }
    }
}
