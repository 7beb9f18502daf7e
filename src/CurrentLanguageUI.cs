/*
 * Shows the current language name in a TextMesh, refreshed on each change; OnDestroy unsubscribes
 * the handler.
 */
using UnityEngine;

public class CurrentLanguageUI : MonoBehaviour
{
	[SerializeField]
	private TextMesh m_Text;

	// Use this for initialization
	void Start ()
	{
	    m_Text.text = TextMgr.Get( "LanguageName" );

		PrefMgr.m_OnLanguageChange += Refresh;
	}

	private void Refresh()
	{
		m_Text.text = TextMgr.Get( "LanguageName" );
	}

	void OnDestroy()
	{
		PrefMgr.m_OnLanguageChange -= Refresh;
	}
}
