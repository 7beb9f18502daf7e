/*
 * Item picker: Awake instantiates every AccessoireBase prefab under Resources/Prefab/Item as an
 * inactive copy parented to m_ItemRender. IncrmentIndex wraps the selection through that list and
 * shows the selected item's front material on m_ItemRender, or m_EmptyMat when the list is empty.
 * Clicking spawns an active copy of the selected item at m_SpawnPos.
 */
using UnityEngine;
using System.Collections.Generic;

public class BT_ToolBox_ItemWarp : MonoBehaviour
{
    List<AccessoireBase> m_LItem;

    public GameObject m_ItemRender;
    AccessoireBase m_CurrentItem;

    public GameObject m_SpawnPos;

    int m_CurrentIndex;

    public Material m_EmptyMat;



    // Use this for initialization
    void Awake()
    {
        AccessoireBase[] Arr = Resources.LoadAll<AccessoireBase>("Prefab/Item");
        m_LItem = new List<AccessoireBase>(Arr.Length);
        if (Arr.Length > 0)
        {
            for (int i = 0; i < Arr.Length; i++)
            {

                m_LItem.Add((AccessoireBase)GameObject.Instantiate(Arr[i]));
                m_LItem[m_LItem.Count - 1].gameObject.SetActive(false);
                m_LItem[m_LItem.Count - 1].gameObject.transform.parent = m_ItemRender.transform;
                if (m_LItem[m_LItem.Count - 1] == null)
                {
                    m_LItem.RemoveAt(m_LItem.Count - 1);
                }
            }
        }

        // Selects index 0, or the empty material when nothing loaded.
        IncrmentIndex(0);
    }

    void SetCurrentItem ( AccessoireBase _item)
    {
        m_CurrentItem = _item;
        if (m_CurrentItem != null)
        {
            // Requires the item to have a Renders/Front child with a Renderer.
            m_ItemRender.GetComponent<Renderer>().material = m_CurrentItem.transform.FindChild("Renders").FindChild("Front").GetComponent<Renderer>().material;
        }
        else
        {
            m_ItemRender.GetComponent<Renderer>().material = m_EmptyMat;
        }        
    }

    public void IncrmentIndex (int _value)
    {
        if (m_LItem.Count == 0)
        {
            SetCurrentItem(null);
            return;
        }
        m_CurrentIndex += _value;
        if (m_CurrentIndex < 0 )
        {
            // Example with 3 items: index 0 plus -1 gives -1, which maps to 3 - 1 = 2. Index 0
            // plus -3 gives 3, which the modulo below turns into 0.
            m_CurrentIndex = m_LItem.Count - (Mathf.Abs(m_CurrentIndex) % m_LItem.Count);
        }
        m_CurrentIndex  %= m_LItem.Count;
        SetCurrentItem(m_LItem[m_CurrentIndex]);
    }

    void CreateItem ()
    {
        if ( m_CurrentItem != null)
        {
            AccessoireBase Acc = (AccessoireBase)GameObject.Instantiate (m_CurrentItem, m_SpawnPos.transform.position, Quaternion.identity);

            
            // The template copies are inactive, so the clone is activated here.
            Acc.gameObject.SetActive(true);
        }
    }

    void OnMouseDown ()
    {
        CreateItem();
    }
}
