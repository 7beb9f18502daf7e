/*
 * Default settings for one wall: prefab RN_Wall, empty root object, position and height at 0.
 */
#region

using UnityEngine;

#endregion

public class RN_WallConfig : IConfig
{
    public RN_WallConfig()
    {
        PrefabName = "RN_Wall";
        RootObject = string.Empty;
        Position = Vector3.zero;

        m_PosX = 0;
        m_PosY = 0;
        m_Height = 0;
    }

    public float m_PosX { get; set; }
    public float m_PosY { get; set; }
    public float m_Height { get; set; }

    #region IConfig implementation

    public string PrefabName { get; set; }

    public string RootObject { get; set; }

    public Vector3 Position { get; set; }

    #endregion
}
