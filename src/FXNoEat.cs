/*
 * Short-lived flash effect. Init picks a material from the item's value, sizes the effect, parents
 * it to the item and stamps the start time. Update destroys the object once TimeDuration seconds
 * have passed.
 */
using System.Xml.Serialization;
using UnityEngine;

public class FXNoEat : MonoBehaviour
{
    public float TimeStart = 0;
    public float TimeDuration = 0.33f;
    // Use this for initialization
    void Start()
    {

    }
    public void Init(BT_Generic_Item itm)
    {
        // Items that are not tetri blocks use "01". A tetri value of 7 becomes "07", which loads
        // NoEat/Materials/07flash and gives a y scale of 9.
        string v = "01";
        if (itm is BT_TetriBlock_Item)
            v = itm.m_Value.ToString("00");
        Material m = Resources.Load<Material>("NoEat/Materials/"+v+"flash");
        
        gameObject.GetComponent<Renderer>().material = m;
      
        int sz2 = int.Parse(v)+2;
        transform.localScale = new Vector3(3, sz2, 3);
        transform.parent = itm.transform;
        TimeStart = Time.time;
    }
    // Update is called once per frame
    void Update()
    {
        if (Time.time > TimeStart + TimeDuration)
        {
            DestroyImmediate(this.gameObject);
        }
    }

}
