/*
 * Holds a fixed set of requested configs, each flagged as filled or open, and fills them from
 * offered configs through an IMatcherConfig. Add marks the first open request that matches.
 * ConfigMatch only tests for such a request. RequestComplete reports whether every flag is set.
 */
using System.Linq;
using System.Collections.Generic;

public class ConfigRequester : IConfigRequester
{
    /// <summary>
    /// Maps each requested config to true once it has been filled. Dictionary.Add throws if the
    /// constructor receives the same key twice.
    /// </summary>
    private Dictionary<IConfig, bool> m_DRequest = new Dictionary<IConfig, bool>();
    private IMatcherConfig m_ConfigMatcher;

    public ConfigRequester(IMatcherConfig _Matcher, List<IConfig> _request)
    {
        m_ConfigMatcher = _Matcher;

        for (int i = 0; i < _request.Count; i++)
        {
            m_DRequest.Add(_request[i], false);
        }
    }

    public ConfigRequester(IMatcherConfig _Matcher, params IConfig[] _request)
    {
        m_ConfigMatcher = _Matcher;

        for (int i = 0; i < _request.Length; i++)
        {
            m_DRequest.Add(_request[i], false);
        }
    }

    public bool ConfigMatch(IConfig _conf)
    {
        foreach(IConfig conf in m_DRequest.Keys)
        {
            // Filled requests are skipped, so an offer can only match a request that is still
            // open.
            if( !m_DRequest[conf] && m_ConfigMatcher.Match(_conf, conf))
                return true;
        }
        return false;
    }

    public bool ConfigMatch(List<IConfig> _lConf)
    {
        foreach(IConfig conf in _lConf)
        {
            if (!ConfigMatch(conf))
                return false;
        }

        return true;
    }

    public bool Add(IConfig _conf)
    {
        foreach (IConfig conf in m_DRequest.Keys)
        {
            if (!m_DRequest[conf] && m_ConfigMatcher.Match(_conf, conf))
            {
                // Returning straight after the change ends the key enumeration, so it never
                // advances over the modified dictionary.
                m_DRequest[conf] = true;
                return true;
            }
                
        }
        return false;
    }

    public bool Add(List<IConfig> _lConf)
    {
        // Every offered config must find an open match before any of them is marked. They are then
        // added one by one, in list order.
        if (ConfigMatch(_lConf))
        {
            foreach (IConfig conf in _lConf)
                Add(conf);

            return true;
        }

        return false;
    }

    public bool RequestComplete()
    {
        // With no requests the loop never runs, and the request counts as complete.
        foreach (IConfig conf in m_DRequest.Keys)
        {
            if (!m_DRequest[conf])
            {
                return false;
            }
        }

        return true;
    }

    public List<IConfig> GetRequest()
    {
        return m_DRequest.Keys.ToList();
    }
    /// <summary>
    /// Dictionary Keys and Values enumerate in matching order, so index i here is the flag for
    /// GetRequest()[i].
    /// </summary>
    public List<bool> GetResult()
    {
        return m_DRequest.Values.ToList();
    }
 }
