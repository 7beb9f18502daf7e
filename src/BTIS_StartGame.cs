/*
 * Records whether this is the first opening on the device and sets the parent mail: if a parent
 * account exists and no mail is stored it gets a fixed address, otherwise it is cleared. It then
 * loads ScIntroMarket.
 */
using UnityEngine;

public class BTIS_StartGame
{
	public void StartGame(bool m_FirstOpening, bool m_ParentHasAccount)
	{
		GameMgr.m_Instance.m_AppInfoMgr.m_FirstOpeningOnThisDevice 	= m_FirstOpening;
		
		if (m_ParentHasAccount)
		{
			if (GameMgr.m_Instance.m_AppInfoMgr.m_MailOfParent == string.Empty)
			{
		
				GameMgr.m_Instance.m_AppInfoMgr.m_MailOfParent 				= "parent@studio.example";

			}
		}
		else
		{
			GameMgr.m_Instance.m_AppInfoMgr.m_MailOfParent 				= string.Empty;
		}

		ScLoading.LoadLevel("ScIntroMarket");
	}
}
