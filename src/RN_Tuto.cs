/*
 * Tutorial hint shown only for multi-touch input. Each frame it enables or disables all listed
 * renderers and sprite renderers to match the player's input style. Configure places the hint one
 * unit above the configured point.
 */
#region

using System.Collections.Generic;
using UnityEngine;

#endregion

public class RN_Tuto : MonoBehaviour, IConfigurable
{
    public List<Renderer> m_LRenderer = new List<Renderer>();
    public List<SpriteRenderer> m_LSpriteRenderer = new List<SpriteRenderer>();

    // Update is called once per frame
    private void Update()
    {
        // Checked every frame, so switching input style during play shows or hides the hint right
        // away.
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
        return _conf is RN_TutoConfig;
    }

    public void Configure(IConfig _config)
    {
        var TutoConfig = _config as RN_TutoConfig;
        // The +1 on y and z 0.1 match how stars are placed.
        transform.position = new Vector3(TutoConfig.m_PosX, TutoConfig.m_PosY + 1.0f, 0.1f);
    }

    public IConfig GetConfig()
    {
        var data = new RN_TutoConfig();
        return data;
    }

    #endregion
}


/// <summary>
/// Default config for the multi-touch hint, with prefab name RN_Tuto and position at 0.
/// </summary>
public class RN_TutoConfig : RN_ItmConfig
{
    public RN_TutoConfig()
    {
        PrefabName = "RN_Tuto";
        RootObject = string.Empty;
        Position = Vector3.zero;
        m_PosX = 0;
        m_PosY = 0;
    }
}
