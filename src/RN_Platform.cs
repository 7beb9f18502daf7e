/*
 * Builds a horizontal platform from an RN_PlatformConfig: Configure moves the object to the
 * config's X/Y, stores the length and then resizes the child platform to it.
 */
#region

using UnityEngine;

#endregion

public class RN_Platform : MonoBehaviour, IConfigurable
{
    [SerializeField] private GameObject m_Platform;
    private float m_Length;

    /// <summary>
    /// Grows rightward from the object's origin: length 2 gives X scale 2 at local x 1, spanning 0
    /// to 2, and the texture tiles twice instead of stretching.
    /// </summary>
    private void ComputePlatform()
    {
        m_Platform.transform.localScale = new Vector3(m_Length, 1.0f, 1.0f);
        m_Platform.transform.localPosition = new Vector3(m_Length/2.0f, 0, 0);
        m_Platform.GetComponent<Renderer>().material.mainTextureScale = new Vector2(m_Length, 1.0f);
    }

    #region IConfigurable implementation

    public bool CanConfig(IConfig _conf)
    {
        return _conf is RN_PlatformConfig;
    }

    public void Configure(IConfig _config)
    {
        // The as cast gives null for other config types, so callers check CanConfig first.
        var platformConf = _config as RN_PlatformConfig;
        transform.position = new Vector3(platformConf.m_PosX, platformConf.m_PosY, 0);
        m_Length = platformConf.m_Lenght;
        ComputePlatform();
    }

    public IConfig GetConfig()
    {
        var data = new RN_PlatformConfig();
        return data;
    }

    #endregion
}
