/*
 * Carries items on a camera-attached basket platform across scene loads, using static state.
 * LeaveScene takes every number item and accessory under World that sits above the platform and
 * records its offset. It detaches each one, keeps it alive with DontDestroyOnLoad and hides it,
 * and destroys all the others. StartScene reparents the stored objects under World, shows them at
 * their saved offsets and closes the basket if it is open. Toggle shifts the platform and its
 * content by a fixed height and flips m_IsOpen.
 */
using UnityEngine;
using System.Collections.Generic;

public class Basket
{
    /// <summary>
    /// Platform found by the last StartScene that had stored content.
    /// </summary>
    static public GameObject Inst;

    /// <summary>
    /// Parallel lists: m_LContentPos[i] is the offset of m_LContent[i] from the platform, taken at
    /// LeaveScene.
    /// </summary>
    static public List<GameObject> m_LContent;
    static public List<Vector3> m_LContentPos;

    static public bool m_IsOpen = true;
    /// <summary>
    /// Height step between the open and closed platform positions. Closing raises the platform by
    /// this amount and opening lowers it.
    /// </summary>
    static private float m_DecalY = 6;

	static public void StartScene ()
    {
        GameObject PlateForme = GameObject.Find("Main Camera/Basket/Platform");
        // Does nothing before the first LeaveScene, because both lists are null until then.
        if (PlateForme != null && m_LContent != null)
        {
            Inst = PlateForme;
            // A fresh platform starts at the open height. It is raised here when the basket was
            // left closed, before content is placed on it.
            if (!m_IsOpen)
            {
                Vector3 pos = PlateForme.transform.position;
                pos.y += m_DecalY;
                PlateForme.transform.position = pos;
            }
            
            GameObject World = GameObject.Find("World");
            for (int i = 0; i < m_LContent.Count; i++)
            {
                //Dans le cas d'un accessoir
                if (m_LContent[i].GetComponent<Accessoire>())
                {
                    m_LContent[i].transform.parent = World.transform;
                }
                else
                {
                    m_LContent[i].transform.parent.parent = World.transform;
                }
                m_LContent[i].gameObject.SetActive(true);
                m_LContent[i].GetComponentInChildren<Touchable>().Started = false;

                m_LContent[i].transform.position = PlateForme.transform.position + m_LContentPos[i];
                
            }

            // Closing after restoring also raises the content just placed on the platform.
            if (m_IsOpen)
            {
                Toggle();
            }
        }
	}

    static public void LeaveScene()
    {
        GameObject PlateForme = GameObject.Find("Main Camera/Basket/Platform");
        GameObject World = GameObject.Find("World");
        if (PlateForme == null || World == null)
        {
            return;
        }
        List<MonoBehaviour> tmpLContent = new List<MonoBehaviour>();
        tmpLContent.AddRange(World.GetComponentsInChildren<BT_Generic_Item>());
        tmpLContent.AddRange(World.GetComponentsInChildren<Accessoire>());

        m_LContent = new List<GameObject>();
        m_LContentPos = new List<Vector3>();
        for (int i = 0; i < tmpLContent.Count; i++)
        {
            Vector3 pos = tmpLContent[i].transform.position;
            // Items above the platform are kept. Everything else is destroyed along with its root.
            if (IsInBasket(PlateForme, pos))
            {
                Vector3 tmpPos = tmpLContent[i].transform.position;
                m_LContentPos.Add(tmpPos - PlateForme.transform.position);

                //Dans le cas d'un accessoir
                if (tmpLContent[i] is Accessoire)
                {
                    // DontDestroyOnLoad only applies to root objects, so the object is detached
                    // first.
                    tmpLContent[i].transform.parent = null;
                    MonoBehaviour.DontDestroyOnLoad(tmpLContent[i].gameObject);
                }
                else
                {
                    tmpLContent[i].transform.parent.parent = null;
                    MonoBehaviour.DontDestroyOnLoad(tmpLContent[i].transform.parent.gameObject);
                }

                tmpLContent[i].gameObject.SetActive(false);
                m_LContent.Add(tmpLContent[i].gameObject);

            }
            else
            {
                //Dans le cas d'un accessoir
                if (tmpLContent[i] is Accessoire)
                {
                    MonoBehaviour.Destroy(tmpLContent[i].gameObject);
                }
                else
                {
                    MonoBehaviour.Destroy(tmpLContent[i].transform.parent.gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Inside means within half the platform's x scale of its centre and strictly above it, with no
    /// upper or depth limit. Example: a platform at x = 0 with scale 4 accepts x from -2 to 2.
    /// </summary>
    static public bool IsInBasket(GameObject GOBasket, Vector3 P2)
    {
        Vector3 pos = GOBasket.transform.position;
        float size = GOBasket.transform.localScale.x;

        return (P2.x >= pos.x - size / 2 &&
                P2.x <= pos.x + size / 2 &&
                P2.y > pos.y);
    }

    /// <summary>
    /// Same selection as LeaveScene but with no side effects. Returns an empty list when the
    /// platform or World is missing.
    /// </summary>
    static private List<GameObject> FindBasketContent()
    {
        GameObject PlateForme = GameObject.Find("Main Camera/Basket/Platform");
        GameObject World = GameObject.Find("World");
        List<GameObject> LContent = new List<GameObject>();
        if(PlateForme == null || World == null)
        {
            return LContent;
        }
        List<MonoBehaviour> tmpLContent = new List<MonoBehaviour>();
        tmpLContent.AddRange(World.GetComponentsInChildren<BT_Generic_Item>());
        tmpLContent.AddRange(World.GetComponentsInChildren<Accessoire>());

        for (int i = 0; i < tmpLContent.Count; i++)
        {
            Vector3 pos = tmpLContent[i].transform.position;
            if (IsInBasket(PlateForme, pos))
            {

                LContent.Add(tmpLContent[i].gameObject);
            }
        }
        return LContent;
    }

    public static void MoveBasket(Vector3 _delta)
    {

        // A zero delta skips the scene search.
        if (_delta == Vector3.zero)
        {
            return;
        }

        List<GameObject> items = FindBasketContent();

        for (int i = 0; i < items.Count; i++)
        {
            Vector3 pos = items[i].transform.position;
            pos += _delta;
            items[i].transform.position = pos;
        }
    }

    /// <summary>
    /// Content is moved before the platform because the in-basket test compares against the
    /// platform's current height. Moving the platform first would lose the items.
    /// </summary>
    public static void Toggle()
    {

        float delta = m_DecalY;

        if (!m_IsOpen)
            delta = -m_DecalY;

        MoveBasket(new Vector3(0, delta, 0));

        GameObject PlateForme = GameObject.Find("Main Camera/Basket/Platform");

        if (PlateForme != null)
        {
            Vector3 pos = PlateForme.transform.position;
            pos.y += delta;
            PlateForme.transform.position = pos;
        }

        m_IsOpen = !m_IsOpen;
    }
}
