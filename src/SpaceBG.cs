/*
 * Lets the player pan and zoom the space view outside edit mode. SpaceBG sizes the background to
 * the camera and routes mouse or touch input to the scroll and zoom state components it adds in
 * Start. The scroll state turns drags into a speed, which SpaceBG decays and adds to
 * SpaceManager's zoom centre each frame, giving inertia.
 */
using UnityEngine;

public class SpaceBG : MonoBehaviour
{
    public int LastNumberTouch;

    void Start()
    {
        this.gameObject.AddComponent<SpaceBG_StateScroll>();
        this.gameObject.AddComponent<SpaceBG_StateZoom>();
    }

    void Update()
    {


        if (BT_Zoom.Instance && BT_Zoom.Instance.isEditionMode)
        {
            return;
        }


        float z = Camera.main.orthographicSize * 2f;

        // Covers the view: an orthographic size of 5 gives z = 10 and a scale of 20 by 10 times
        // the aspect.
        transform.localScale = new Vector3(2f * z, Camera.main.aspect * z, 0f);



        int touch_count = Input.touchCount;

        touch_count = Input.touchCount;

        if (Input.touchCount == 0)
        {
            // With no touches, a held left mouse button counts as one touch.
            touch_count = Input.GetMouseButton(0) ? 1 : 0;
        }

        if (Input.GetAxis("Mouse ScrollWheel") != 0)
        {
            SpaceBG_StateZoom.Instance.ManualStart();
            SpaceBG_StateZoom.Instance.ManualUpdate();
        }
        else
        {
            SpaceBG_StateZoom.Instance.ManualEnd();
        }

        // When the touch count changes, the state matching the new count is ended and started
        // again, so it starts from the current pointer.
        if (touch_count != LastNumberTouch)
        {
            if (touch_count == 1)
            {
                SpaceBG_StateScroll.Instance.ManualEnd();
            }
            if (touch_count == 2)
            {
                SpaceBG_StateZoom.Instance.ManualEnd();
            }

            if (touch_count == 1)
            {
                SpaceBG_StateScroll.Instance.ManualStart();
            }
            if (touch_count == 2)
            {
                SpaceBG_StateZoom.Instance.ManualStart();
            }
        }

        if (touch_count == 1)
        {
            SpaceBG_StateScroll.Instance.ManualUpdate();
        }
        if (touch_count == 2)
        {
            SpaceBG_StateZoom.Instance.ManualUpdate();
        }

        // The speed loses 3% per frame, which halves it in about 23 frames.
        SpaceBG_StateScroll.Instance.m_Speed *= 0.97f;
        SpaceManager.Instance.m_ZoomCenter += SpaceBG_StateScroll.Instance.m_Speed;

        LastNumberTouch = touch_count;
    }
}

public class SpaceBG_StateScroll : MonoBehaviour
{
    static public SpaceBG_StateScroll Instance = null;
    public Vector3 m_TouchDown = Vector3.zero;
    public Vector3 m_PreviousDown = Vector3.zero;
    public float m_Speed = 0f;

    void Start()
    {
        Instance = this;
    }

    bool first = false;

    public void ManualStart()
    {
        m_TouchDown = Input.mousePosition;
        m_TouchDown = Camera.main.ScreenToWorldPoint(m_TouchDown);
        
        m_PreviousDown = Input.mousePosition;
        first = true;
    }

    public void ManualUpdate()
    {
        Vector3 v = Vector3.zero;


        v = Input.mousePosition;

        v = Camera.main.ScreenToWorldPoint(v);

        Vector3 dif_mouse = v - Camera.main.ScreenToWorldPoint(m_PreviousDown);

        m_PreviousDown = Input.mousePosition;


        if (first)
        {
            // On the first update, dragging down gives a positive speed, which moves the centre
            // up.
            m_Speed = -dif_mouse.y;
        }
        else
        {

            // Later updates keep a running average of six parts old speed to one part new
            // movement, so a speed of 0.7 with a drag of -0.7 stays at 0.7.
            m_Speed += m_Speed * 5f;
            m_Speed += -dif_mouse.y;
            m_Speed /= 7f;
        }

        first = false;
    }

    public void ManualEnd()
    {
    }
}
