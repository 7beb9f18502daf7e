/*
 * Makes a language button. It colors itself blue-grey when its language and sub-language match the
 * saved preference, and red otherwise. A click saves its choice and recolors every sibling button.
 */
using UnityEngine;

public class BT_ChooseLanguage : MonoBehaviour
{

	public TextMgr.Language		m_Language;
	public TextMgr.SubLanguage	m_SubLanguage;

	void SetColor()
	{
		TextMesh tm = GetComponent<TextMesh>();
		if (PrefMgr.GetCurrentLanguage() == m_Language && PrefMgr.GetCurrentSubLanguage() == m_SubLanguage)
		{
			tm.color = new Color(0.6f, 0.6f, 0.8f);
		}
		else
		{
			tm.color = new Color(0.8f, 0.3f, 0.4f);
		}
	}

	void Start ()
	{
		SetColor();
	}

	void OnMouseDown()
	{
		PrefMgr.SetCurrentLanguage(m_Language, m_SubLanguage);

		Transform parent = transform.parent;
		int count = parent.childCount;
		// Each child of the parent is expected to carry BT_ChooseLanguage, because the component
		// is used without a null check.
		for (int i = 0; i < count; i++)
		{
			GameObject go = parent.GetChild(i).gameObject;
			BT_ChooseLanguage Button = go.GetComponent<BT_ChooseLanguage>();
			Button.SetColor();
		}
	}
}
