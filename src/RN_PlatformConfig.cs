/*
 * Default settings for one platform: X/Y at 0, length 2, prefab name RN_Platform, empty root
 * object and zero position.
 */
#region

using UnityEngine;

#endregion

public class RN_PlatformConfig : IConfig
{
    public RN_PlatformConfig()
    {
        PrefabName = "RN_Platform";
        RootObject = string.Empty;
        Position = Vector3.zero;

        m_PosX = 0;
        m_PosY = 0;
        m_Lenght = 2;
    }

    public float m_PosX { get; set; }
    public float m_PosY { get; set; }
    public float m_Lenght { get; set; }

    #region IConfig implementation

    public string PrefabName { get; set; }

    public string RootObject { get; set; }

    public Vector3 Position { get; set; }

    #endregion
}
