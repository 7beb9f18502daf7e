/*
 * Switches between two modes. In edit mode the slice manager and both toolboxes are active and the
 * space view eases back to a fixed zoom. In the other mode this object's renderer shows instead.
 * Clicking toggles the mode, and RocketScript also sets it during a flight.
 */
using UnityEngine;

public class BT_Zoom : MonoBehaviour
{

    public SliceManager m_SliceM;
    public GameObject m_ToolBox1;
    public GameObject m_ToolBox2;

    static public BT_Zoom Instance = null;
    void Start()
    {
        Instance = this;
    }

    public bool isEditionMode = true;
    float m_TargetZoom = 6f;
    float m_TargetScroll = 6f;

    void Update()
    {

        m_SliceM.enabled = isEditionMode;

        Vector3 ps = m_SliceM.transform.localPosition;
        if (isEditionMode)
        {
            // Edit mode pushes the slice manager to z 110; the other mode pulls it to 90.
            ps.z = 100 + 10f;
        }
        else
        {
            ps.z = 100 - 10f;
        }

        m_SliceM.transform.localPosition = ps;


        m_ToolBox1.SetActive(isEditionMode);
        m_ToolBox2.SetActive(isEditionMode);


        GetComponent<Renderer>().enabled = !isEditionMode;
        if (!isEditionMode)
        {

            return;
        }
        // Each edit frame halves the distance to the targets, so a zoom of 25 becomes 15.5, then
        // 10.75, and converges on 6; the scroll speed is zeroed so no drift remains.
        SpaceManager.Instance.m_ZoomCenter += m_TargetScroll;
        SpaceManager.Instance.m_ZoomCenter /= 2f;

        SpaceManager.Instance.m_ZoomCoeff += m_TargetZoom;
        SpaceManager.Instance.m_ZoomCoeff /= 2f;
        SpaceManager.Instance.m_AskedZoomCoeff = 0f;

        SpaceBG_StateScroll.Instance.m_Speed = 0;
    }



    public void OnMouseDown()
    {
        isEditionMode = !isEditionMode;

        if (!isEditionMode)
        {
            SpaceManager.Instance.m_ZoomCoeff = 25f;
        }

    }
}
