/*
 * Left/right arrow for the level category carousel. It is shown and clickable only when the
 * categories can move by m_offset, and its tint follows the current category colour. On a loop it
 * nudges sideways, and a touch moves the carousel by m_offset with a click sound.
 */
using UnityEngine;

public class BT_LevelMenuArrow : Touchable {

    public BT_ParseCategories m_BTCategories = null;

    public int m_offset = 1;

    Vector3 OriScale = Vector3.zero;
    Vector3 OriPos = Vector3.zero;
    float StartTime = -1;
    float m_Duration = 0.7f;
    private Color m_CurrentColor = Color.white;
    void Start()
    {
        OriScale = transform.localScale;
        OriPos = transform.localPosition;

        // Start captures the authored position and scale before the first animation, because the
        // bob offsets from OriPos.
        Launch();
    }

    public override void ManualUpdate()
    {
        base.ManualUpdate();

        bool can = m_BTCategories.CanMove(m_offset);
        GetComponent<Collider>().enabled = can;
        GetComponent<Renderer>().enabled = can;

        Color current = m_BTCategories.GetCurrentColor();
        if (current != m_CurrentColor)
        {
            // The tint is half the category colour at full alpha. Example: (1, 0.6, 0.2, 1) gives
            // (0.5, 0.3, 0.1, 1).
            m_CurrentColor = current * 0.5f;
            m_CurrentColor.a = 1.0f;
            GetComponent<Renderer>().material.SetColor("_TintColor", m_CurrentColor); 
        }
        UpdateAnim();
    }

    public void Launch()
    {
        StartTime = Time.time;
    }
    void UpdateAnim()
    {
        // -1 means no animation has been launched yet.
        if (StartTime != -1)
        {
            float Position = (Time.time - StartTime) / m_Duration;
            // Position counts cycles of 0.7 s. The first two cycles bob: the eased value rises
            // through the first half and is mirrored through the second. From 2 to 5 cycles (1.4 s
            // to 3.5 s) the arrow rests at OriPos.x, and after 3.5 s the loop restarts.
            if (Position <= 2)
            {
                Position = Position % 1;
                float pos = InterpolateFct.QuadEaseInOut(Position, 0, 1, 1);
                if (Position >= 0.5f)
                    pos = 1 - pos;
                Vector3 newpos = transform.localPosition;
                // The sideways offset points in m_offset's direction and scales with it; each 0.3
                // of offset is multiplied by pos.
                newpos.x = OriPos.x + ((float) m_offset * 0.3f * pos );
                transform.localPosition = newpos; 
            }
            if (Position > 5)
            {
                Launch();
            }
        }
    }
    public override void OnTouchDown()
    {
        m_BTCategories.Move(m_offset);
        SoundMgr.PlaySoundOnCam("Sound/MENU_Button", 0.4f );
    }
}
