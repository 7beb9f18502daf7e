/*
 * Pressing this object spends one m_SpendKey item from the Inventory to spawn a held copy of its
 * Accessoires prefab at the pointer. On any mouse release the copy is let go. An Accessoire
 * currently inside this trigger is then returned to the Inventory under its name without "(Clone)"
 * and destroyed, if that name equals m_DropIntoCondition or the condition is empty.
 */
using UnityEngine;

public class DragToSpend : MonoBehaviour {

    public string m_DropIntoCondition = "Star";
    public string m_SpendKey = "Star";

    public Vector3 v;
    GameObject g;
    public bool m_AllowDropOut = true;
    Touchable _dropInto;
void OnMouseDown ()
{
        if (!m_AllowDropOut)
            return;
        if (Inventory.Instance.GetQuantity (m_SpendKey) <= 0)
        return;
    
    // The added 10 places the world point 10 units from the camera.
    v = Camera.main.ScreenToWorldPoint(Input.mousePosition + new Vector3(0, 0, 10));
    
    GameObject prefab = (GameObject)Resources.Load("Accessoires/"+m_SpendKey);
     g = (GameObject)Instantiate(prefab,v, Quaternion.identity);
    if (g.GetComponent<Accessoire>())
    {
        g.GetComponent<Accessoire>()._holdOffset = new Vector3(0, -1, 0);
        g.GetComponent<Accessoire>()._isHold = true;
    }
    Inventory.Instance.Remove(m_SpendKey, 1);
}

    void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            if (g)
            {
                g.GetComponent<Touchable>().OnTouchUp();
                g = null;
            }
            if (_dropInto)
            {

                string s = _dropInto.name;
                s = s.Replace("(Clone)", string.Empty);

                bool AddMe = false;

                if ( m_DropIntoCondition == string.Empty)
                {
                    AddMe = true;
                }
                else
                if (s == m_DropIntoCondition)
                {
                    AddMe = true;
                }

                if (AddMe)
                {
                    Inventory.Instance.Add(s, 1);
                    Destroy(_dropInto.gameObject);
                }
 
            }
        }
    }

    void OnTriggerEnter ( Collider c)
    {
        if (c.GetComponent<Accessoire>())
        {
            _dropInto = c.GetComponent<Touchable>();
        }
    }
    void OnTriggerExit (Collider c)
    {
        // Any collider leaving clears the target, not only the recorded one.
        _dropInto = null;
    }
}
