/*
 * Lets an inspector colour with alpha above zero force the result display's colour; the default
 * transparent colour leaves the display's own colour alone.
 */
using UnityEngine;

public class PuzzlePieceColor : PuzzlePiece {
    [SerializeField]
    public Color m_Color;

    protected override void Init()
    {
        base.Init();
        if(m_Color.a > 0)
        {
            (m_ResultDisplay as ValueDisplayerColor).m_UseForcedColor = true;
            (m_ResultDisplay as ValueDisplayerColor).m_ForcedColor = m_Color;
        }
        
    }
}
