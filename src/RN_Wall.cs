/*
 * Builds a vertical wall from an RN_WallConfig: Configure stores the height, moves the object to
 * the config's X/Y and then resizes the child wall.
 */
#region

using UnityEngine;

#endregion

public class RN_Wall : MonoBehaviour, IConfigurable
{
    [SerializeField] private GameObject m_Wall;
    private float m_Height;

    private void ComputeWall()
    {
        var NbrFile = 8;
        var StepY = 1.0f/NbrFile;
        var offY = transform.position.y;

        // Negative Y scale flips the child vertically. With height 4 its centre is at local y 2.5,
        // so it spans 0.5 to 4.5.
        m_Wall.transform.localScale = new Vector3(1, -m_Height, 1.0f);
        m_Wall.transform.localPosition = new Vector3(0, m_Height/2.0f + 0.5f, 0);
    }

    #region IConfigurable implementation

    public bool CanConfig(IConfig _conf)
    {
        return _conf is RN_WallConfig;
    }

    public void Configure(IConfig _config)
    {
        var wallConfig = _config as RN_WallConfig;
        // Must be set before ComputeWall, which reads it.
        m_Height = wallConfig.m_Height;
        transform.position = new Vector3(wallConfig.m_PosX, wallConfig.m_PosY, 0);
        ComputeWall();
    }

    public IConfig GetConfig()
    {
        var data = new RN_WallConfig();
        return data;
    }

    #endregion
}
