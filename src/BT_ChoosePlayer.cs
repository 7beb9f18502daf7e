/*
 * Profile-slot button: in play mode it makes its slot current and loads the intro scene, and in
 * edit-choice mode it opens that slot in the edit panel.
 */
using UnityEngine;

public class BT_ChoosePlayer : MonoBehaviour {
    public ScChooseProfil   m_ScChooseProfil;
    public int              m_Player;
	
    public void Clic() {
        if(m_ScChooseProfil.m_State == ScChooseProfil.State.GoToPlay) {
            GameMgr.m_Instance.m_SlotMgr.SetCurrentSlot(m_Player);
            UnityEngine.Application.LoadLevel("ScIntro");
        }
        if(m_ScChooseProfil.m_State == ScChooseProfil.State.ChooseEdit) {
            GameMgr.m_Instance.m_SlotMgr.SetCurrentSlot(m_Player);
            m_ScChooseProfil.m_SelectedSlot = m_Player;
            // Kept so the edit panel can relabel exactly this button after a rename or a reset.
            m_ScChooseProfil.ButtonPlayerSelected = gameObject;
            m_ScChooseProfil.SetState(ScChooseProfil.State.EditPlayer);
        }
	}
}
