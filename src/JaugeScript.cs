/*
 * Displays m_Percent as one of 20 gauge sprites, chosen each frame by scaling the percentage to an
 * index.
 */
using UnityEngine;
using System.Collections.Generic;

public class JaugeScript : MonoBehaviour {

    static public JaugeScript Instance = null;

	public SpriteRenderer m_SpriteR;
    public float m_Percent;

    public List<Sprite> m_LSprite = new List<Sprite>();

    // Use this for initialization
    void Start ()
    {
        Instance = null;
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Twenty steps of five percent: 37 gives 7.4, truncated to 7; 100 gives 20, clamped to 19;
        // negatives clamp to 0. The list needs at least 20 entries.
        int idSpr = (int)(((float)m_Percent / 100.0f) * 20);
        idSpr = Mathf.Clamp(idSpr, 0, 19);
        m_SpriteR.sprite = m_LSprite[idSpr];
	}
}
