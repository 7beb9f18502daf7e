/*
 * Test screen for the number voice player. It starts French with the Belgian variant, forwards
 * every frame to NbrSoundMgr.Update, and plays numbers or arithmetic sentences typed into input
 * fields. Language toggles store the choice and restart the player with no sub-language.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class ScNbrSound : MonoBehaviour 
{
    private enum Operation
	{
		PLUS,
		MINUS,
		MULTIPLIED,
		DIVIDED,
	}
	
	Operation m_Operation ;
	NbrSoundMgr.Option m_Option = NbrSoundMgr.Option.WIN;
	int	m_Number1 = 123;
	int	m_Number2 = 123;
	void Start () 
	{
		NbrSoundMgr.StartLanguage(TextMgr.Language.French, TextMgr.SubLanguage.Belgium);
	}
	
	void Update () 
	{
		NbrSoundMgr.Update();
	}
	
	public void OnSetNumber(InputField strField)
	{
		// int.Parse throws on empty or non-numeric text, so nothing plays then.
		m_Number1 = int.Parse(strField.text);
		NbrSoundMgr.PlayNumber(m_Number1, m_Option);
	}
	
	public void OnSetNumber2(InputField strField)
	{
		m_Number2 = int.Parse(strField.text);
		OnButtonAgain();
	}
	
	/// <summary>
	/// Plays "n1 OPERATION n2 result", e.g. 7 DIVIDED 2 gives 3 by integer division, then moves to
	/// the next operation in the order PLUS, MINUS, MULTIPLIED, DIVIDED.
	/// </summary>
	public void OnButtonAgain()
	{
		List<string> LString = new List<string>();
		
		// Division by zero has no result, so that press moves on to the next operation.
		if(m_Operation == Operation.DIVIDED && m_Number2 == 0)
			m_Operation = Operation.PLUS;
		
		Debug.Log("Num1= " + m_Number1 + "   Num2= " + m_Number2);
		LString.Add(m_Number1.ToString());
		// The enum name is spoken as a word, so a clip with that exact name must exist in a
		// listing.
		LString.Add(m_Operation.ToString());
		LString.Add(m_Number2.ToString());
		
		int result = m_Number1 + m_Number2;
		if(m_Operation == Operation.MINUS)
			result = m_Number1 - m_Number2;
		if(m_Operation == Operation.MULTIPLIED)
			result = m_Number1 * m_Number2;
		if(m_Operation == Operation.DIVIDED)
			result = m_Number1 / m_Number2;
		
		LString.Add(result.ToString());
		
		NbrSoundMgr.PlayNumberSentence(LString, m_Option);
		
		// Wraps from DIVIDED back to PLUS.
		m_Operation = (Operation)(((int)m_Operation + 1) % 4);
		
	}
	
	public void OnToggle(string _languageName)
	{
		if(_languageName == "Fr")
			PrefMgr.SetCurrentLanguage(TextMgr.Language.French, TextMgr.SubLanguage.None);
		if(_languageName == "Uk")
			PrefMgr.SetCurrentLanguage(TextMgr.Language.English, TextMgr.SubLanguage.None);
		if(_languageName == "Es")
			PrefMgr.SetCurrentLanguage(TextMgr.Language.Spanish, TextMgr.SubLanguage.None);
		if(_languageName == "ZhCn")
			PrefMgr.SetCurrentLanguage(TextMgr.Language.ChineseSimplified, TextMgr.SubLanguage.None);
		if(_languageName == "No")
			PrefMgr.SetCurrentLanguage(TextMgr.Language.Norwegian, TextMgr.SubLanguage.None);
		if(_languageName == "Dk")
			PrefMgr.SetCurrentLanguage(TextMgr.Language.Danish, TextMgr.SubLanguage.None);
		if(_languageName == "Se")
			PrefMgr.SetCurrentLanguage(TextMgr.Language.Swedish, TextMgr.SubLanguage.None);
		if(_languageName == "Fi")
			PrefMgr.SetCurrentLanguage(TextMgr.Language.Finnish, TextMgr.SubLanguage.None);
		
		// Restarts with the language just stored.
		NbrSoundMgr.StartLanguage(PrefMgr.GetCurrentLanguage(), TextMgr.SubLanguage.None);
		OnSetTex();
	}
	
	/// <summary>
	/// WIN and BASE alternate; the choice sets the ending style of later plays.
	/// </summary>
	public void OnToggleOption()
	{
		if(m_Option == NbrSoundMgr.Option.WIN)
			m_Option = NbrSoundMgr.Option.BASE;
		else
			m_Option = NbrSoundMgr.Option.WIN;
	}
	
	public void OnSetTex()
	{
		GameObject sprites = GameObject.Find("Sprites");
		SpriteRenderer[] renderers = sprites.transform.GetComponentsInChildren<SpriteRenderer>();
	}
	
	
}
