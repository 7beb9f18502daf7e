/*
 * Button that opens a purchase dialog for one configured app. It hides its parent when that app
 * cannot be bought. It ignores touches that turn into drags, so scrolling over the button does not
 * start a purchase.
 */
using UnityEngine;

public class BT_BuyApp : Touchable {

    public VALROVIA.Store.AppConfig m_AppConf = null;

    public AgeGatePopUp m_AgaGate = null;

    private bool m_HasBeenDraged = false;

    private Vector3 m_StartPos = Vector3.zero;
    private Vector3 m_CurrenPos = Vector3.zero;

	void Start () 
    {
	  // Checked once at Start; the button stays hidden for the rest of the scene's life.
	  if (GameMgr.m_Instance.m_RateApp.CanBuyApp(m_AppConf) == false)
      {
          transform.parent.gameObject.SetActive(false);
      }	
	}

    void Buy()
    {
        GameMgr.m_Instance.m_RateApp.OpenBuyAppDialog(m_AppConf);
    }

    Vector3 GetPos()
    {
        return Camera.main.ScreenToViewportPoint(Input.mousePosition);
    }

    public override void OnDrag()
    {
        base.OnDrag();
        m_CurrenPos = GetPos();
        // A move of more than 0.005 viewport units since touch-down marks the touch as a drag, and
        // it stays marked until the next touch-down.
        if (Vector3.Distance( m_StartPos , m_CurrenPos) > 0.005f)
        {
            m_HasBeenDraged = true;
        }
    }

    public override void OnTouchDown()
    {
        base.OnTouchDown();
        m_HasBeenDraged = false;
        m_StartPos = GetPos();
    }

    public override void OnTouchUp()
    {
        base.OnTouchUp();

        // The else belongs to the inner if. A dragged touch does nothing. An untouched-by-drag
        // release goes through the age gate, keyed "BuyApp" plus the app name, when a gate is
        // assigned, and buys directly otherwise.
        if (m_HasBeenDraged == false)
        if (m_AgaGate != null)
        {
            m_AgaGate.Open(()=>{
                Buy();  
            }, "BuyApp" + m_AppConf.GetAppName());
        }
        else
        {
            Buy();
        }
    }
}
