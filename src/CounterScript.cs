/*
 * Every frame shows the Inventory count for m_Key in the TextMesh, or 0 if the key has never been
 * added.
 */
using UnityEngine;

public class CounterScript : MonoBehaviour
{
    public TextMesh m_TextMesh;
    public string m_Key = "Star";
	
	// Update is called once per frame
	void Update ()
    {
        int Value = 0;
        if (Inventory.Instance.m_Stock.ContainsKey (m_Key))
        {
            Value = Inventory.Instance.m_Stock[m_Key];
        }
        m_TextMesh.text = Value.ToString ();
	}
}
