/*
 * Labels a set of buttons for picking a year: the ten years before the current one, newest first,
 * then two localized text entries.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class AgeFiller : MonoBehaviour {


	public List<Button> m_LBT = new List<Button>();
	// Use this for initialization
	void Start () {
		List<string> m_Text = new List<string>();
		
		int t = DateTime.Now.Year;
		
		
		for (int i = 1 ; i < 11; i++) {
			m_Text.Add((t-i).ToString());
		}
		
		m_Text.Add(TextMgr.Get("Age.Before"));
		m_Text.Add(TextMgr.Get("Market.Account.Skip"));
		
		// m_LBT needs at least twelve buttons, one per label, or indexing throws.
		for (int i = 0 ; i < m_Text.Count; i++) {
			m_LBT[i].GetComponentInChildren<Text>().text = m_Text[i];
		}
	}
}
