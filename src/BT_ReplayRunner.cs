/*
 * Restart button for the runner level: clicking reloads the current level through
 * RunnerLevelGenerator. It can pulse its scale, and unless MenuWinButton is set it stays hidden
 * while the win animation plays or while the pull element is not Up.
 */
using UnityEngine;

public class BT_ReplayRunner : MonoBehaviour
{
    public bool m_isBlinking = false;
    float m_initLScaleX;
    float m_initLScaleY;

    public bool MenuWinButton = false;

    public void Start()
    {
        m_initLScaleX = transform.localScale.x;
        m_initLScaleY = transform.localScale.y;
    }

    void OnMouseDown()
    {
        RunnerLevelGenerator.Instance.ReLoad();
    }

    public void Update()
    {
        if (m_isBlinking)
        {
            // PingPong runs 0 to 0.5 and back each second; halving it adds 0 to 0.25, so a base
            // scale of 1 swings between 1 and 1.25.
            float pong = Mathf.PingPong(Time.time, 0.5f);
            transform.localScale = new Vector3(m_initLScaleX + pong / 2.0f, m_initLScaleY + pong / 2.0f, transform.localScale.z);
        }

        if (!MenuWinButton)
        {
            GetComponent<Renderer>().enabled = !RunnerWinAnim.Instance.isPlaying;

            // Applied after the win-animation check, so either condition alone hides the renderer.
            if (BT_Tirette.Instance.m_State != BT_Tirette.State.Up)
                GetComponent<Renderer>().enabled = false;
        }
    }
}
