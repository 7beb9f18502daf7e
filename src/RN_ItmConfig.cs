/*
 * Shared placement settings for runner level items: an IConfig with prefab name, root object and
 * position, plus X/Y coordinates and a flag for showing a height label. Subclasses preset the
 * prefab name.
 */
#region

using UnityEngine;

#endregion

public class RN_ItmConfig : IConfig
{
    public RN_ItmConfig()
    {
    }

    public float m_PosX { get; set; }
    public float m_PosY { get; set; }
    public bool m_ShowHeight { get; set; }

    #region IConfig implementation

    public string PrefabName { get; set; }

    public string RootObject { get; set; }

    public Vector3 Position { get; set; }

    #endregion
}


public class RN_StarsConfig : RN_ItmConfig
{
    public RN_StarsConfig()
    {
        PrefabName = "RN_Bonus";
        RootObject = string.Empty;
        Position = Vector3.zero;
        m_PosX = 0;
        m_PosY = 0;
    }
}
