/*
 * Labels the first twelve buttons in m_LBT, in order, with the texts TextMgr returns for the keys
 * "Month.January" to "Month.December", so the list needs at least twelve buttons.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class MonthFiller : MonoBehaviour {
    public List<Button> m_LBT = new List<Button>();
    private string[] m_AMonth = { "January", "February", "March", "April", "May", "June", "July", "August", "September", "October", "November", "December" };

	// Use this for initialization
	void Start () {
        for (int ki = 0; ki < m_AMonth.Length; ki++)
        {
            m_LBT[ki].GetComponentInChildren<Text>().text = TextMgr.Get("Month." + m_AMonth[ki]);
        }
	}
}
