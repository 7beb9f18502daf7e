/*
 * Shows the list entry at currentindex in a child TextMesh named Value, refreshed every frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class TweakableValue : MonoBehaviour {


	public List<float> m_ValueList = new List<float>();
	public int currentindex = 0;
	TextMesh tm;

	public int getIndexOfValue(float v)
	{
		
		for(int i = 0;i < m_ValueList.Count;i++)
		{
			if(m_ValueList[i] == v)
				return i;		
		}
		
		return -1;
	}

	public void SetValue(float v)
	{
		// A value not in the list gives -1, which GetValue wraps to the last entry.
		currentindex = getIndexOfValue(v);
	}

	void Start()
	{
		tm = transform.FindChild("Value").GetComponent<TextMesh>();
	}
	void Update()
	{
		// Throws on an empty list. GetValue wraps a negative index into range.
		tm.text = GetValue().ToString();
	}

	public float GetValue()
	{
		// Adding Count before the modulo wraps indices down to -Count; with 3 entries, -1 becomes
		// 2 and 4 becomes 1.
		currentindex += m_ValueList.Count;
		currentindex %= m_ValueList.Count;
		return m_ValueList[currentindex];
	}

}
