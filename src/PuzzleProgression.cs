/*
 * Level states are stored per chapter and then per level name; Unlock marks a level Done in the
 * selected chapter.
 */
using System.Collections.Generic;

public class PuzzleProgressionLevel
{
    public Dictionary<string, LevelState> m_LLevelState = new Dictionary<string, LevelState>();
}

public class PuzzleProgression
{
    public Dictionary<string,PuzzleProgressionLevel> m_Level= new Dictionary<string, PuzzleProgressionLevel>();

    public void Unlock(string s)
    {
        string ChapName = BT_ShowLevel.SelectedCategory;
        GridDisplayer.JustUnlock = s;
        UnityEngine.Debug.Log("Unlock : " + s);
        // Throws if the chapter has no entry; the level's state is added or overwritten.
        this.m_Level[ChapName].m_LLevelState[s]=LevelState.Done;
    }
}
