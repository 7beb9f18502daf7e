/*
 * Toggles the main camera between two orthographic sizes, easing toward the target each frame and
 * shifting the camera vertically by the size difference when switching.
 */
using UnityEngine;

public class SceneZoom : MonoBehaviour {

 public   bool m_askSwitch;

    public static SceneZoom Instance = null;

    public float m_TargetSize = 7;
    public float MinSize = 7;
    public float MaxSize = 14;

    // Use this for initialization
    void Start ()
    {
        Instance = this;
	}
	
	// Update is called once per frame
	void Update ()
    {
        Camera.main.orthographicSize += m_TargetSize;
        // Averaging with the target halves the gap each frame; for example, 7 easing toward 14
        // gives 10.5, then 12.25.
        Camera.main.orthographicSize /= 2;
           
        if (m_askSwitch)
        {
            Action();
            m_askSwitch = false;
        }
	
    }

    public void Action ()
    {
        // Any target other than exactly MinSize switches back to MinSize.
        if (m_TargetSize == MinSize)
        {
            m_TargetSize = MaxSize;
        }
        else
        {
            m_TargetSize = MinSize;
          
        }
        float zoomDif = MaxSize - MinSize;

        if (m_TargetSize == MinSize)
        {
            Camera.main.transform.position += new Vector3(0, -zoomDif, 0);
        }

        if (m_TargetSize == MaxSize)
        {
            Camera.main.transform.position += new Vector3(0, zoomDif, 0);
        }
   
    }
}
