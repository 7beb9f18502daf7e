/*
 * Fills its localized text with the name of slot 0 in bold white rich text, and rebuilds it in
 * Update whenever the current language or sub-language differs from the last one recorded.
 */
using UnityEngine;

public class IM_CreateAccountText : AutoMultiligual
{
	#region EXPOSED_TO_EDITOR
	#endregion

	public override void Start ()
	{
		// Format Text
		if(m_UseTextMgr)
		{
			// Slot 0 is used here whichever slot is current.
			string childName = GameMgr.m_Instance.m_SlotMgr.GetSlotPlayerName (0);
			string playerName = "<b><color=#FFFFFF>" + childName + "</color></b>";
			SetText(TextMgr.Get(Key, playerName));
		}
	}

	public override void Update ()
	{
		// Test for dynamic text change
		if(m_UseTextMgr)
		{
			if( m_LastLanguage != PrefMgr.GetCurrentLanguage() ||
			    m_LastSubLanguage != PrefMgr.GetCurrentSubLanguage() )
			{
				string childName = GameMgr.m_Instance.m_SlotMgr.GetSlotPlayerName (0);
				string playerName = "<b><color=#FFFFFF>" + childName + "</color></b>";
				SetText(TextMgr.Get(Key, playerName));
			}
		}
	}
}
