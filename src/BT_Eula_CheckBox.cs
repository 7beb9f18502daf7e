/*
 * Toggle checkbox whose m_State mirrors the check mark's visibility. The callback fires at Start
 * so listeners see the initial state, and again after every click.
 */
using UnityEngine;
using UnityEngine.Events; 
public class BT_Eula_CheckBox : MonoBehaviour {

    public GameObject m_CheckedPicture = null;
    public bool m_State = false;

	public UnityEvent callback;

    void Start()
    {
        if(callback != null){
		    callback.Invoke();
        }
    }

    void OnMouseDown()
    {
        SoundMgr.PlaySoundOnCam("Sound/INTRO_Clic", 1, false);
        // Reads activeInHierarchy, so a check mark hidden by an inactive parent is treated as
        // unchecked and gets turned on.
        var go = m_CheckedPicture.activeInHierarchy;
        m_CheckedPicture.SetActive(!go);
        m_State = !go;
	    if(callback != null){
		    callback.Invoke();
        }

    }
}
