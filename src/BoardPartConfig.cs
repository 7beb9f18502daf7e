/*
 * Plain data for one board part: its type, height, argument string and display flags. Create
 * builds it from a type name.
 */
using UnityEngine;
using System;

public class BoardPartConfig
{
    public enum BoardPartType
    {
        Empty, Cut, Bomb, Add, Sub, Goal, Key
    }

    public int height;
    public BoardPartType m_BoardPart;
    public string m_Arg = string.Empty;
    public bool m_ShowGraduation;
    public bool m_IsLocked;

    /// <summary>
    /// An empty string returns the enum's default, which for BoardPartType is Empty. Any other
    /// string is parsed ignoring case, and an unknown name throws.
    /// </summary>
    public static T ParseEnum<T>(string value)
    {
        if (value == string.Empty)
        {
            return default(T);
        }
        return (T)Enum.Parse(typeof(T), value, true);
    }
    
    public static BoardPartConfig Create(string s, int i, string s2 = "0",bool b=false)
    {
        return new BoardPartConfig() { m_BoardPart = ParseEnum<BoardPartType>( s ),height=i,m_Arg=s2,m_ShowGraduation=b };
    }
}
