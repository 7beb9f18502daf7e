/*
 * Fills its localized text with the app config's standard product full name and rebuilds it when
 * the language or sub-language changes, reading the config again on each rebuild.
 */
using UnityEngine;
using VALROVIA.Store;

public class IM_SetStandardProductFullName : AutoMultiligual
{
	#region EXPOSED_TO_EDITOR
	#endregion

	public override void Start()
	{
		if (m_UseTextMgr)
		{
			UpdateText();
		}
	}
	
	public override void Update ()
	{
		// Test for dynamic text change
		if (m_UseTextMgr)
		{
			if (m_LastLanguage != PrefMgr.GetCurrentLanguage() ||
				m_LastSubLanguage != PrefMgr.GetCurrentSubLanguage())
			{
				UpdateText();
			}
		}
	}

	private void UpdateText()
	{
		AppConfig appConfig = GameMgr.m_Instance.m_AppConfService.GetAppConfig();
		SetText(TextMgr.Get(Key, appConfig.GetStandardProductFullName()));
	}
}
