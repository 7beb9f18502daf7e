/*
 * Text that also takes a player name from the slot manager, either the first slot's or the current
 * slot's as m_SpecialText selects, and passes it to TextMgr.Get together with Key.
 */
using UnityEngine;

public class AutoMultilingualEx : AutoMultiligual
{
    public enum SpecialText
    {
        FirstPlayer,
        CurrentPlayer
    }

    public SpecialText m_SpecialText = SpecialText.FirstPlayer;

    private string m_LastText;

    private string GetSpecialText(SpecialText ST)
    {
        switch (ST)
        {
            case SpecialText.FirstPlayer:
                    return GameMgr.m_Instance.m_SlotMgr.GetSlotPlayerName(0);
            case SpecialText.CurrentPlayer:
                    return GameMgr.m_Instance.m_SlotMgr.CurrentSlot_GetPlayerName();
        }
        return string.Empty;
    }

    public override void Start()
    {
		if (m_UseTextMgr)
		{
			m_LastText = GetSpecialText(m_SpecialText);
			SetText(TextMgr.Get(Key, m_LastText));
		}
    }

    public override void Update()
    {
		if (m_UseTextMgr)
		{
			bool _Changed = false;
			_Changed |= m_LastLanguage != PrefMgr.GetCurrentLanguage()
				|| m_LastSubLanguage != PrefMgr.GetCurrentSubLanguage();

			// The name is read again every frame, so a renamed player or a change of slot rewrites
			// the text even when the language stays the same.
			_Changed |= m_LastText != GetSpecialText(m_SpecialText);

			if (_Changed)
			{
				m_LastText = GetSpecialText(m_SpecialText);
				SetText(TextMgr.Get(Key, m_LastText));
			}
		}
    }

}
