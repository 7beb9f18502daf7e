/*
 * Holds either a callback or a pair of config lists: the request a reward answers and the configs
 * it grants.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Reward
{
    public System.Action m_Event;
    List<IConfig> m_LRequest = new List<IConfig>();
    List<IConfig> m_LRewards = new List<IConfig>();

    public Reward(System.Action _event)
    {
        m_Event = _event;
    }

    public Reward(List<IConfig> _Rewards)
    {
        // Stores the caller's list itself, so later changes to it show through LRewards.
        m_LRewards = _Rewards;
    }

    public Reward(List<IConfig> _Request, List<IConfig> _Rewards)
    {
        // Copies the elements, so the caller's lists can change afterwards without changing this
        // reward.
        m_LRequest.AddRange(_Request);
        m_LRewards.AddRange(_Rewards);
    }

    
    public List<IConfig> LRequest
    {
        get { return m_LRequest; }
    }

    public List<IConfig> LRewards
    {
        get { return m_LRewards; }
    }

}
