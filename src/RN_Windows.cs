/*
 * Makes an object configurable by RN_WindowsConfig and defines the four window types that config
 * stores. GetConfig returns a new config with default values.
 */
#region

using UnityEngine;

#endregion

public class RN_Windows : MonoBehaviour, IConfigurable
{
    public enum WindowsType
    {
        STONE = 0,
        GLASS = 1,
        CHRYSTAL = 2,
        FIREWORK = 3
    }

    #region IConfigurable implementation

    public bool CanConfig(IConfig _conf)
    {
        return _conf is RN_WindowsConfig;
    }

    public void Configure(IConfig _config)
    {
        var windowsConfig = _config as RN_WindowsConfig;
        return;
    }

    public IConfig GetConfig()
    {
        var data = new RN_WindowsConfig();
        return data;
    }

    #endregion
}
