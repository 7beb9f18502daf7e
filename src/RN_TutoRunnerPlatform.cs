/*
 * Second tutorial hint, accepted only for RN_Tuto2Config. Each frame its listed renderers and
 * sprite renderers are shown only when the input style is multi-touch. Configure places it one
 * unit above the configured point.
 */
#region

using System.Collections.Generic;
using UnityEngine;

#endregion

public class RN_TutoRunnerPlatform : MonoBehaviour, IConfigurable
{
    public List<Renderer> m_LRenderer = new List<Renderer>();
    public List<SpriteRenderer> m_LSpriteRenderer = new List<SpriteRenderer>();

    // Update is called once per frame
    private void Update()
    {
        // Read on every frame, so a change in input style is picked up right away.
        bool IsMulti = NewPerso.Instance.m_InputStyle == NewPerso.InputStyle.MultiTouch;
        foreach (Renderer R in m_LRenderer)
        {
            R.enabled = IsMulti;
        }
        foreach (SpriteRenderer SR in m_LSpriteRenderer)
        {
            SR.enabled = IsMulti;
        }

    }

    #region IConfigurable implementation

    public bool CanConfig(IConfig _conf)
    {
        return _conf is RN_Tuto2Config;
    }

    public void Configure(IConfig _config)
    {
        var TutoConfig = _config as RN_Tuto2Config;
        // y is raised one unit and z is 0.1, as for the other hint and the stars.
        transform.position = new Vector3(TutoConfig.m_PosX, TutoConfig.m_PosY + 1.0f, 0.1f);
    }

    public IConfig GetConfig()
    {
        var data = new RN_Tuto2Config();
        return data;
    }

    #endregion
}


/// <summary>
/// Default config for this hint: prefab RN_TutoRunnerPlatform, position at 0.
/// </summary>
public class RN_Tuto2Config : RN_ItmConfig
{
    public RN_Tuto2Config()
    {
        PrefabName = "RN_TutoRunnerPlatform";
        RootObject = string.Empty;
        Position = Vector3.zero;
        m_PosX = 0;
        m_PosY = 0;
    }
}
