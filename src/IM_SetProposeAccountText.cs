/*
 * For English only, writes a fixed promotional message into m_TextPanel with the current slot's
 * player name in bold white, or the words your child when that slot is not open. Other languages
 * leave the panel untouched.
 */
using UnityEngine;

public class IM_SetProposeAccountText : MonoBehaviour
{
	#region EXPOSED_TO_EDITOR
	[SerializeField]
	private TextMesh m_TextPanel;
	#endregion

	// No MultiLanguage for this one
	void Start()
	{
		TextMgr.Language currentLanguage = PrefMgr.GetCurrentLanguage();
		if (currentLanguage == TextMgr.Language.English)
		{
			string childName = "your child";
			if (GameMgr.m_Instance.m_SlotMgr.CurrentSlot_IsOpen())
			{
				childName = GameMgr.m_Instance.m_SlotMgr.CurrentSlot_GetPlayerName();
			}

			string message = "Get access to parent guides,\n" +
							 " exciting worksheets\n" +
							 "and a fun digital storybook,\n" +
							 "so that <b><color=#" + SubTextScript.ColorToHex(Color.white) + ">{0}</color></b>\n" +
							 "can get to know\n" +
							 "the magical world of the Nooms.";
			// string.Format puts the name where {0} stands.
			string newMessage = string.Format(message, childName);
			if (m_TextPanel != null)
			{
				m_TextPanel.text = newMessage;
			}
		}
	}
}
