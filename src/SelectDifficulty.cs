/*
 * Keeps the runner difficulty in static fields shared by all selector buttons. A click or the
 * tirette opening marks one level as chosen and saves it to the current slot. Closing the tirette
 * reloads the level only if that choice differs from the last launched level.
 */
using UnityEngine;

public class SelectDifficulty : MonoBehaviour {
	
	public static int m_DifficultyLevel = 1;
	public static int m_DifficultyLastLaunch = 1;
	
	public int m_Difficulty;
	
	public static void OnLaunchLevel()
	{
		m_DifficultyLastLaunch = m_DifficultyLevel;
	}
	
	public static void OnTiretteClose()
	{
		if( m_DifficultyLevel != m_DifficultyLastLaunch )
		{
			OnLaunchLevel();
			RunnerLevelGenerator.Instance.ReLoad();
		}
	}
	
	public static void OnTiretteOpen()
	{
		DisableAll();
		SelectOne( m_DifficultyLevel, "OnTiretteOpen" );
	}
	
	public static void InitDifficulty()
	{
		m_DifficultyLevel = GameMgr.m_Instance.m_SlotMgr.CurrentSlot_Runner_CurrentDifficulty();
	}
	
	public static void DisableAll()
	{
		GameObject ButtonSelectDifficulty = GameObject.Find ("Difficulty_Selecter");
		SpriteRenderer[] lSR = ButtonSelectDifficulty.GetComponentsInChildren<SpriteRenderer>();
		foreach( SpriteRenderer Sr in lSR )
		{
			Sr.GetComponent<Renderer>().enabled = false;
		}
	}
	
	public static void SelectOne( int i, string methode )
	{
		GameObject ButtonSelectDifficulty = GameObject.Find ("Difficulty_Selecter");

		// Levels are zero-based but the children are numbered from one, so level 0 lights the
		// child Niv1.
		ButtonSelectDifficulty.transform.FindChild("Niv" + (i+1) ).GetComponent<SpriteRenderer>().GetComponent<Renderer>().enabled = true;
		m_DifficultyLevel = i;
		
		// The tirette is raised for any caller other than OnTiretteOpen, and only outside the win
		// sequence.
		if( methode != "OnTiretteOpen" && RunnerWinAnim.Instance.isPlaying == false )
			BT_Tirette.Instance.SetState( BT_Tirette.State.Up );
		
		GameMgr.m_Instance.m_SlotMgr.CurrentSlot_SetRunner_CurrentDifficulty( i );
		
		// Charge dans la bonne catégorie de personnage
		BT_ListPuzzle.Inst.RefreshCurrentCat();
	}
	
	/// <summary>
	/// Maps levels 0 to 3 to 0.4, 0.5, 1 and 1.5; any other level gives 0.
	/// </summary>
	public static float Getcoeff() 
	{
		if( m_DifficultyLevel == 0 )
			return .4f;
		
		if( m_DifficultyLevel == 1 )
			return .5f;
		
		if( m_DifficultyLevel == 2 )
			return 1f;
		
		if( m_DifficultyLevel == 3 )
			return 1.5f;
			
		return 0;
	}
	
	void OnMouseDown()
	{
		DisableAll();
		SelectOne( m_Difficulty, "OnMouseDown" );
	}
}
