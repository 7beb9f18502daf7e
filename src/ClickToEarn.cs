/*
 * Collectible that registers itself in a static list. A tap that moves less than one world unit,
 * or a call to All(), spawns the AnimPiece prefab, plays a coin sound and destroys this object.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClickToEarn : MonoBehaviour {

    public static List<ClickToEarn> m_LInstance = new List<ClickToEarn>();

	// Use this for initialization
	void Start () {

        m_LInstance.Add(this);

    }
	
    public Vector3 v;
    void OnMouseDown ()
    {
        v = Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }
    void OnMouseUp ()
    {
        Vector3 v2 = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        if (Vector3.Distance(v, v2) < 1.0f) // has not moved more than 1 meter during this touch
        {
            Action();
        }
    }

    /// <summary>
    /// Returns early for an already destroyed instance, since Unity compares destroyed objects
    /// equal to null.
    /// </summary>
    public void Action ()
    {
        // This method do the click to earn
        if (this == null)
            return;

        GameObject g = (GameObject)Resources.Load("AnimPiece");
        GameObject.Instantiate(g, this.transform.position, Quaternion.identity);
        ClickToEarn.m_LInstance.Remove(this);
        Destroy(this.gameObject);
        SoundMgr.PlaySoundOnCam("Sound/moneyDrop", 0.4f, false);
    }

    public static void All ()
    {
        // Iterates over a copy because each Action removes its instance from m_LInstance.
        ClickToEarn[] Arr = m_LInstance.ToArray();

        for (int i = 0; i < Arr.Length; i++)
            Arr[i].Action();
    }
}
