/*
 * Asks for confirmation, then on "Yes" wipes every save slot and rebuilds the profile buttons.
 */
using UnityEngine;

public class BT_DestroyAllPlayer : MonoBehaviour {
    public Form_Question     m_Question;
    public ScChooseProfil    m_ChooseProfilPannel;
	
    public void Clic() {
        m_Question.OpenQuestion("Do you want to Destroy all saves?", "Yes", "Oups,No!", GetAnswer);
    }

    public void GetAnswer(int _Which) {
        // Answer 0 is the first option, "Yes".
        if(_Which == 0) {
            GameMgr.m_Instance.m_SlotMgr.ResetAllSlot();
            m_ChooseProfilPannel.CreateButton();
        }
        Debug.Log("Answer is "+_Which);
    }
}
