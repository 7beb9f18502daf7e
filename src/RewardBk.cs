/*
 * Keeps rewards keyed by their request lists and finds one by running each stored request through
 * a ConfigRequester built with the shared matcher.
 */
using System.Collections.Generic;

public class RewardBk
{
    IMatcherConfig m_ConfigMatcher;

    /// <summary>
    /// Keys are compared by list reference, so lookups go through GetReward's scan and not through
    /// the dictionary's own key lookup.
    /// </summary>
    Dictionary<List<IConfig>, Reward> m_DRewards = new Dictionary<List<IConfig>, Reward>();

    
    public RewardBk(IMatcherConfig _Matcher)
    {
        m_ConfigMatcher = _Matcher;
    }


    /// <summary>
    /// Returns the first stored reward whose request matches _LRequest in enumeration order, or
    /// null if none does; each check builds a new ConfigRequester.
    /// </summary>
    public Reward GetReward(List<IConfig> _LRequest)
    {
        Reward _Match = null;
        ConfigRequester _Requester = null;
        
        foreach (List<IConfig> _LCfg in m_DRewards.Keys)
        {
            _Requester = new ConfigRequester(m_ConfigMatcher, _LCfg);
            if (_Requester.ConfigMatch(_LRequest))
            {
                _Match = m_DRewards[_LCfg];
                break;
            }
        }

        return _Match;
    }

    public void RegisterReward(Reward _Reward)
    {
        // A reward whose request already matches a stored one is ignored, so the first registered
        // reward wins.
        if (GetReward(_Reward.LRequest) == null)
            m_DRewards.Add(_Reward.LRequest, _Reward);
    }

    public void RegisterReward(List<IConfig> _request, List<IConfig> _reward)
    {
        Reward _rd = new Reward(_request, _reward);
        RegisterReward(_rd);
    }

    public void AddRewards(List<Reward> _lRwd)
    {
        for (int i = 0; i < _lRwd.Count; ++i)
        {
            RegisterReward(_lRwd[i]);
        }
    }
}
