/*
 * Speaks a number item's value once the item has stayed in this trigger for 0.2 seconds. Entry
 * records the item and time, and exit cancels the item if it is the pending one. FixedUpdate plays
 * the name clip when the delay has passed. Values of 10 and above are logged but not spoken.
 */
using UnityEngine;

public class Megaphone : Touchable
{
    float lastEntry;
    BT_Generic_Item lastItem;
    float timeBeforeSound = 0.2f;

    // Use this for initialization
    void Start()
    {

    }

    void FixedUpdate()
    {
        if (lastItem != null && Time.time - lastEntry > timeBeforeSound)
        {
            Debug.Log("dire " + lastItem.m_Value);
            if (lastItem.m_Value < 10)
            {
                this.PlaySound("Sound/Names/EN/" + lastItem.m_Value);
            }
            // Clearing the item means each entry is announced once.
            lastItem = null;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        BT_Generic_Item itm = other.GetComponent<BT_Generic_Item>();
        if (itm != null)
        {
            lastEntry = Time.fixedTime;
            lastItem = itm;
        }
    }

    void OnTriggerExit(Collider other)
    {
        BT_Generic_Item itm = other.GetComponent<BT_Generic_Item>();
        if (lastItem == itm)
        {
            lastEntry = -1;
            lastItem = null;
        }
    }
}
