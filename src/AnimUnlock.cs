/*
 * Flies an unlock icon from its spawn point to the "BT_Progression" object over two seconds while
 * shrinking it. It then opens the progression panel and destroys itself. On Start it puts the last
 * texture in BT_Inventory_Item.LTexture on the child "Cube" and adds that texture's name to the
 * static m_LToShow.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimUnlock : MonoBehaviour
{
    Transform t;
    static public List<string> m_LToShow = new List<string>();

    void Start()
    {
        if (BT_Inventory_Item.LTexture.Count >= 1)
        {
            Transform TemmpTr = transform.FindChild("Cube");
            TemmpTr.GetComponent<Renderer>().material = new Material(Shader.Find("Particles/Alpha Blended"));
            TemmpTr.GetComponent<Renderer>().material.mainTexture = BT_Inventory_Item.LTexture[BT_Inventory_Item.LTexture.Count - 1];
            TemmpTr.localScale = BT_Inventory_Item.GetScale(TemmpTr.GetComponent<Renderer>().material.mainTexture);
            m_LToShow.Add(TemmpTr.GetComponent<Renderer>().material.mainTexture.name);
        }
        t = GameObject.Find("BT_Progression").transform;
        m_StartTime = Time.time;
        m_StartPos = transform.position;
    }




    private float m_StartTime = -1;
    private Vector3 m_StartPos = Vector3.zero;
    void Update()
    {
        // lD runs from 0 to 1 over 2 s. At 1 s it is 0.5, so the icon is halfway along and at half
        // scale.
        float lD = Time.time - m_StartTime;
        lD /= 2;
        transform.position = Vector3.Lerp(m_StartPos, t.position, lD);
        Transform TemmpTr = transform.FindChild("Cube");

        if (TemmpTr.GetComponent<Renderer>().material.mainTexture != null)
        {
            TemmpTr.localScale = BT_Inventory_Item.GetScale(TemmpTr.GetComponent<Renderer>().material.mainTexture) * (1 - lD);
        }
        // The panel opens once lD reaches 1, which is after 2 s.
        if (lD >= 1)
        {
            End();
        }
    }

    void End()
    {
        BT_Progression.Instance.Open();
        GameObject.Destroy(gameObject);
    }
}
