/*
 * Page button for a horizontally scrolled menu: clicking moves the main camera to a fixed x offset
 * from where it started, optionally behind a parents' gate. All page buttons share one static
 * ActionMgr, and the button whose page is showing draws its text grey.
 */
using UnityEngine;

public class BT_GoToPage : MonoBehaviour {
    
                /// <summary>
                /// Private and not serialized, so it stays at 0.001, and any value under 0.1 makes
                /// CreateMovement snap the camera instead of animating.
                /// </summary>
                float               m_TimeLength        = 0.001f;               // Temps de deplacement de la page a une autre
    
    /// <summary>
    /// Time of the last manager update, shared so that however many buttons are in the scene, the
    /// manager ticks only once per frame.
    /// </summary>
    private static float      CurrentFrame;
    private static  ActionMgr   m_MenuPreschoolActionMgr    = new ActionMgr();      // on en a besoin que de un !
    private         Vector3     CameraStartingPos;
    public          int         m_MoveX;
    public          int         m_MoveY;

    public          bool        m_ShowParentsGate   = false;
    public          GameObject  m_ParentsCorner     = null;
    private         AgeGatePopUp m_AgeGatePopup     = null;

    void Start () {
        // Every page offset is measured from this starting camera position, so m_MoveX is an
        // absolute page position, not a step.
        CameraStartingPos = Camera.main.transform.localPosition;
        if(m_ShowParentsGate) {
            m_AgeGatePopup  = m_ParentsCorner.GetComponent<AgeGatePopUp>();
        }
    }
	
	// Update is called once per frame
	void Update () {
        // On update le Manger si on a pas déja update lors du changement de page.
        if(CurrentFrame != Time.time) {
            CurrentFrame = Time.time;
            m_MenuPreschoolActionMgr.Update();
        }
        Vector3 CamPos  = Camera.main.transform.localPosition;
        TextMesh TM     = GetComponent<TextMesh>();
        // Being within one unit of this button's target x counts as being on its page.
        if(Mathf.Abs(CamPos.x - (CameraStartingPos.x + m_MoveX)) < 1.0f)
            TM.color = new Color(0.5f, 0.5f, 0.5f);
        else
            TM.color = new Color(1.0f, 1.0f, 1.0f);
    }
    void ApplyMovement() {
        Vector3 Finalpos    = Camera.main.transform.localPosition;
        Finalpos.x          = CameraStartingPos.x + m_MoveX;
        Camera.main.transform.localPosition = Finalpos;
    }
    void CreateMovement() {
        if(m_TimeLength < 0.1f) {
            ApplyMovement();
            return;
        }
        Vector3 CamPos  = Camera.main.transform.localPosition;
        if(Mathf.Abs(CamPos.x - (CameraStartingPos.x + m_MoveX)) < 1.0f)
            return;                             // on verifie que l'on essaye pas d'acceder a la meme page. Dans quel cas on ne doit rien faire.

        // In the animated path x eases toward the page while y rises by m_MoveY and falls back
        // over two halves of the same duration, giving a hop.
        ActionInterpolate AIX           = new ActionInterpolate(InterpolateFct.Equations.CubicEaseInOut, CamPos.x, CameraStartingPos.x + m_MoveX, m_TimeLength, null);

        AIX.m_UpdateValue += () => {
            Vector3 CamPos2 = Camera.main.transform.localPosition;
            CamPos2.x = AIX.GetValue();
            Camera.main.transform.localPosition = CamPos2;
        };

        ActionInterpolate AIY1          = new ActionInterpolate(InterpolateFct.Equations.Linear, CamPos.y, CamPos.y + m_MoveY, m_TimeLength/2.0f, null);
        AIY1.m_UpdateValue += () => {
            Vector3 CamPos2 = Camera.main.transform.localPosition;
            CamPos2.y = AIY1.GetValue();
            Camera.main.transform.localPosition = CamPos2;
        };

        ActionInterpolate AIY2          = new ActionInterpolate(InterpolateFct.Equations.Linear, CamPos.y + m_MoveY, CamPos.y, m_TimeLength/2.0f, null);
        AIY2.m_UpdateValue += () => {
            Vector3 CamPos2 = Camera.main.transform.localPosition;
            CamPos2.y = AIY2.GetValue();
            Camera.main.transform.localPosition = CamPos2;
        };

        ActionSerie     AS              = new ActionSerie();
        AS.AddAction(AIY1);
        AS.AddAction(AIY2);

        m_MenuPreschoolActionMgr.Add(AIX);
        m_MenuPreschoolActionMgr.Add(AS);
    }
    // A la souris:
    void OnMouseDown() {
        // With a gate, the movement runs only as the popup's callback.
        if(m_AgeGatePopup != null) {
            m_AgeGatePopup.Open(CreateMovement, "GoToPage");
        }
        else {
            CreateMovement();
        }

    }
}
