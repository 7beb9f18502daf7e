/*
 * Default settings for a window item: position and height at 0, type STONE, prefab name RN_Windows
 * and an empty root object.
 */
#region

using UnityEngine;

#endregion

public class RN_WindowsConfig : IConfig
{
    public RN_WindowsConfig()
    {
        PrefabName = "RN_Windows";
        RootObject = string.Empty;
        Position = Vector3.zero;

        m_PosX = 0;
        m_PosY = 0;
        m_Height = 0;
        m_Type = RN_Windows.WindowsType.STONE;
    }

    public float m_PosX { get; set; }
    public float m_PosY { get; set; }
    public float m_Height { get; set; }
    public RN_Windows.WindowsType m_Type { get; set; }

    #region IConfig implementation

    public string PrefabName { get; set; }

    public string RootObject { get; set; }

    public Vector3 Position { get; set; }

    #endregion
}
