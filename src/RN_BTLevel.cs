/*
 * On touch-down, closes the selector, fetches the level named m_Namee, copies BT_ListPuzzle's Pto
 * and status for that level's texture name into the generator, then loads the level and restarts
 * the character.
 */
using UnityEngine;

public class RN_BTLevel : Touchable
{
    [SerializeField]
    TextMesh m_Text;

    public string m_Namee;
    public RunnerLevelGenerator m_LvlGen;
    public NewPerso m_Perso;
    public RN_LevelSelector m_Selector;

    public override void OnTouchDown()
    {
        base.OnTouchDown();

        m_Selector.Open(false);

        RN_Level l = GameMgr.m_Instance.m_LvlBk.GetLevel(m_Namee);

        m_LvlGen.m_CurrentPto = BT_ListPuzzle.Inst.GetPto(l.m_TexLevel.name);
        m_LvlGen.m_CurrentStatus = BT_ListPuzzle.Inst.GetStatus(l.m_TexLevel.name);
        m_LvlGen.Load(l);
        m_Perso.Restart();
    }

    public void SetName(string _name)
    {
        m_Text.text = _name;
    }
}
