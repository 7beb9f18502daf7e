/*
 * Scrolls m_Menu at m_ScrollSpeed while the mouse is pressed and held over this button, keeping it
 * between its starting position and a limit set by the item count.
 */
using UnityEngine;

public class BT_Scroll : MonoBehaviour
{
    public GameObject m_Menu;
    public Vector3 m_ScrollSpeed;

    private Vector3 initpos = Vector3.zero;

    private bool isHold = false;

    void Start()
    {
        initpos = m_Menu.transform.position;
    }

    void Update()
    {

    }

    void OnMouseDown()
    {
        isHold = true;
    }

    void OnMouseUp()
    {
        isHold = false;
    }

    void OnMouseOver()
    {
        if (!isHold)
            return;

        bool hold = false;

        int nbitems = LevelGenerator.Instance.GetNbItems();
        Vector3 ComputedPos1 = m_Menu.transform.position + m_ScrollSpeed * Time.deltaTime;
        
        if (m_ScrollSpeed.y > 0)
        {
           // Upward scrolling stops nbitems - 6 units above the start. For example, 10 items allow
           // 4 units; 6 items or fewer allow no upward movement.
           if(ComputedPos1.y <= initpos.y + (nbitems - 6) )
           {
               hold = true;
           }
        }
        else
        {
            // Downward scrolling stops at the starting y.
            if(ComputedPos1.y >= initpos.y)
            {
                hold = true;
            }
        }



        // The step is checked against the position it would reach, so it is applied only when it
        // stays inside the limit.
        if (hold)
            m_Menu.transform.position = m_Menu.transform.position + m_ScrollSpeed * Time.deltaTime;
    }
}
