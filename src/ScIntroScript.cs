/*
 * Shows the last played level, kept in static fields across scene loads, and points the
 * BT_GoToTetriBlock on m_LastPlayed at its index. An empty name blanks the text instead.
 */
using UnityEngine;
public class ScIntroScript : MonoBehaviour
{
	public static string LastPlayed = "";
	public static int LastPlayedIndex = -1;
	
	public GameObject m_LastPlayed;

	void Start()
	{
		if(LastPlayed != "")
		{
			m_LastPlayed.GetComponent<TextMesh>().text = "Last Level: "+LastPlayed;
			m_LastPlayed.GetComponent<BT_GoToTetriBlock>().m_LevelId = LastPlayedIndex.ToString();
		}
		else
		{
			m_LastPlayed.GetComponent<TextMesh>().text = "";
		}
	}
	
		// Update is called once per frame
	void Update ()
	{
	
	}
}
