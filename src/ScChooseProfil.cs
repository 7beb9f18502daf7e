/*
 * Profile selection screen with three modes: play, choose a profile to edit, and edit it. SetState
 * swaps the visible panels and, for editing, fills the name field and toggles from the current
 * slot, which BT_ChoosePlayer selects before switching. One button per save slot is built from the
 * first button, and the edit handlers write the name and flags straight into the current slot and
 * relabel ButtonPlayerSelected.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScChooseProfil : MonoBehaviour {
    public Button       m_Button1;
    public GameObject   m_PanelChooseEdit;
    public GameObject   m_PanelModePlay;
    public GameObject   m_PanelEditPlayer;
    public GameObject   m_PanelAllBUtton;       // Pour que les panels en bas soit non cheable quand le menu edit est present

    /// <summary>
    /// Slot chosen for editing, set by BT_ChoosePlayer together with the slot manager's current
    /// slot; ResetCurrentPlayer resets this one.
    /// </summary>
    public int          m_SelectedSlot          = 0;
    public InputField   m_InputField;
    public Toggle       m_IsTutoDone;
    public Toggle       m_Has1000Coins;
    public Toggle       m_GooseAllOpen;
    public GameObject   ButtonPlayerSelected    = null;



    /// <summary>
    /// Declaration order matters: SetState(int) casts 0, 1 and 2 to these values.
    /// </summary>
    public enum State { GoToPlay, ChooseEdit, EditPlayer };
    public State m_State = State.GoToPlay;
    
	// Use this for initialization
	void Start () {
        SetState(State.GoToPlay);
        CreateButton();
	}
	
    public void CreateButton() {
        int NbSlot          = GameMgr.m_Instance.m_SlotMgr.GetNbSlot();                 // On reccupere le nombre de slot dans le slot mgr.
        SetButtonName(m_Button1.gameObject, GameMgr.m_Instance.m_SlotMgr.GetSlotPlayerName(0));     // on met a jour le premier bouton.
        // Slot 0 reuses m_Button1, so clones start at index 1.
        for(int i = 1; i < NbSlot; i++) {
            // Buttons are looked up by the name PlayerN, with N one more than the slot, and a slot
            // whose button is found is left untouched, label included.
            GameObject BT_Exist = GameObject.Find("Player" + (i + 1).ToString());       // On check si le bouton existe.
            if(BT_Exist == null) {
                GameObject    ButtonToInstantiate         = Instantiate(m_Button1.gameObject) as GameObject;  // on prepare l'instance du button a instancier.
                ButtonToInstantiate.transform.SetParent(m_Button1.transform.parent);                            // On met la bonne parents pour l'instance.
                SetButtonName(ButtonToInstantiate, GameMgr.m_Instance.m_SlotMgr.GetSlotPlayerName(i));         // On change le nom du button.
                ButtonToInstantiate.GetComponent<BT_ChoosePlayer>().m_Player  = i;                              // On met le bon id dans le slot.

                RectTransform RT_BounOrigin = m_Button1.GetComponent<RectTransform>();                          // On recupere la position du premier button (pour calquer les autres sur le premier).
                RectTransform RT_ButtonInstan = ButtonToInstantiate.GetComponent<RectTransform>();              // On recupere notre bouton instancier.
                // Reparenting keeps the world transform by default, so the local scale is reset to
                // 1 here.
                RT_ButtonInstan.localScale  = new Vector3(1, 1, 1);
                Vector3 Position               = RT_BounOrigin.position;                                        // On place les boutons sur une grille de 3 en x
                // Grid of three columns: slot i goes to column i % 3 and row i / 3, so slot 4 sits
                // a quarter of the screen width right of and a tenth of the screen height below
                // the first button.
                Position.x                     += (i % 3)*Screen.width/4;
                Position.y                     -= (i / 3)*Screen.height/10;
                RT_ButtonInstan.position       = Position;
            }
        }
        
    }
    void SetButtonName(GameObject ButtonToSet, string _Name) {
        if(ButtonToSet != null) {
            // Expects the label Text on the button's first child; a null button is skipped.
            Transform   BtChild = ButtonToSet.transform.GetChild(0);
            Text        BtTxt   = BtChild.GetComponent<Text>();
            BtTxt.text = _Name;
        }
    }

    public void ResetCurrentPlayer() {
        // The fields are then read back through CurrentSlot, which matches m_SelectedSlot only
        // when both were set together, as BT_ChoosePlayer does.
        GameMgr.m_Instance.m_SlotMgr.ResetSlot(m_SelectedSlot);
        m_IsTutoDone.isOn       = GameMgr.m_Instance.m_SlotMgr.CurrentSlot_IsTutoDone();
        m_Has1000Coins.isOn     = GameMgr.m_Instance.m_SlotMgr.CurrentSlot_Has1000Coins();
        m_GooseAllOpen.isOn     = GameMgr.m_Instance.m_SlotMgr.CurrentSlot_IsGooseAllOpen();
        SetButtonName(ButtonPlayerSelected, GameMgr.m_Instance.m_SlotMgr.CurrentSlot_GetPlayerName());
        m_InputField.text       = GameMgr.m_Instance.m_SlotMgr.CurrentSlot_GetPlayerName();
    }
    public void ToggleTutoDoneCurrentPlayer() {
        GameMgr.m_Instance.m_SlotMgr.CurrentSlot_SetTutoDone(m_IsTutoDone.isOn);
        // Marking the tutorial done also sets the bigger-zone flag to the same value.
        GameMgr.m_Instance.m_SlotMgr.CurrentSlot_SetHasPlayBiggerZone(m_IsTutoDone.isOn);       // Comportement attendu.
    }
    public void ToggleHas1000CoinsCurrentPlayer() {
        GameMgr.m_Instance.m_SlotMgr.CurrentSlot_SetHas1000Coins(m_Has1000Coins.isOn);
    }
    public void ToggleGooseAllOpen() {
        GameMgr.m_Instance.m_SlotMgr.CurrentSlot_SetGooseAllOpen(m_GooseAllOpen.isOn);
    }

    public void NewPlayerName() {
        // An empty name is ignored, and any rename also marks the slot as open.
        if(m_InputField.text.Length == 0)
            return;
        GameMgr.m_Instance.m_SlotMgr.CurrentSlot_SetPlayerName(m_InputField.text);
        GameMgr.m_Instance.m_SlotMgr.CurrentSlot_SetOpen(true);
        SetButtonName(ButtonPlayerSelected, m_InputField.text);
    }
    /// <summary>
    /// Integer overload so a UI event can pass the state as its enum index.
    /// </summary>
    public void SetState(int _StateNum) {
        SetState((ScChooseProfil.State)_StateNum);
    }
    public void SetState(ScChooseProfil.State _St) {
        // All three panels are hidden first, so exactly one is visible after a known state; an
        // out-of-range value matches no case, leaves all three hidden and is still stored in
        // m_State.
        m_PanelChooseEdit.SetActive(false);
        m_PanelModePlay.SetActive(false);
        m_PanelEditPlayer.SetActive(false);

        switch(_St) {
            case State.GoToPlay: {
                    m_PanelAllBUtton.SetActive(true);
                    m_PanelModePlay.SetActive(true);
            }
            break;
            case State.ChooseEdit: {
                    m_PanelAllBUtton.SetActive(true);
                    m_PanelChooseEdit.SetActive(true);
            }
            break;
            case State.EditPlayer: {
                    m_PanelAllBUtton.SetActive(false);
                    // Entering edit mode reloads every field, so values typed earlier for another
                    // slot are discarded.
                    m_InputField.text = GameMgr.m_Instance.m_SlotMgr.CurrentSlot_GetPlayerName();
                    m_IsTutoDone.isOn   = GameMgr.m_Instance.m_SlotMgr.CurrentSlot_IsTutoDone();
                    m_Has1000Coins.isOn = GameMgr.m_Instance.m_SlotMgr.CurrentSlot_Has1000Coins();
                    m_GooseAllOpen.isOn = GameMgr.m_Instance.m_SlotMgr.CurrentSlot_IsGooseAllOpen();
                    m_PanelEditPlayer.SetActive(true);

            }
            break;
        }
        m_State = _St;
    }

}
