/*
 * Shows the name of the next free save slot each frame. On touch it creates that slot, opens the
 * save, and hides the button.
 */
using UnityEngine;

public class BT_NewGame : Touchable
{
    [SerializeField]
    private ScMenuSave m_MenuSave;

    [SerializeField]
    private TextMesh m_Txt;

    void Update()
    {
        // For example, slot 3 shows as "Save03".
        m_Txt.text = "Save" + m_MenuSave.GetNextSmallestSlot().ToString("00");
    }

    public override void OnTouchDown()
    {
        m_MenuSave.CreateNewSlot();
        m_MenuSave.OpenSave();

        gameObject.SetActive(false);
    }


}
