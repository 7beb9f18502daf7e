/*
 * Decides whether two configs match by comparing chosen property values, using rules stored per
 * pair of config types. AddMatchingRule records which property names to compare for a type pair.
 * Match finds that rule through GetRule, in either order of the two types, reads those properties
 * from both configs and compares them one by one with Equals. Two configs whose types have no rule
 * never match.
 */
using System;
using System.Linq;
using System.Collections.Generic;


public class ConfigMatcher:IMatcherConfig
{
    /// <summary>
    /// Each key is an ordered pair of types, but GetRule also tries the pair reversed, so (A, B)
    /// and (B, A) behave as one rule.
    /// </summary>
    Dictionary<KeyValuePair<Type, Type>, List<string>> m_MathRules = new Dictionary<KeyValuePair<Type, Type>, List<string>>();
    public bool Match( IConfig _conf1, IConfig _conf2)
    {
        if (_conf1 == null || _conf2 == null)
            return false;

        List<string> lMatchingProp = GetRule(_conf1.GetType(), _conf2.GetType());

        if (lMatchingProp != null)
        {
            string[] arrayProp = lMatchingProp.ToArray();
            List<object> vals1 = _conf1.GetAttributes(arrayProp);
            List<object> vals2 = _conf2.GetAttributes(arrayProp);

            // Both lists have one entry per rule name, so their counts are equal. An empty rule
            // skips the loop and matches. A property missing on both sides reads as null, and
            // Equals(null, null) counts as equal.
            for (int i = 0; i < vals1.Count; i++)
            {
                if (!Equals(vals1[i], vals2[i]))
                    return false;
            }

            return true;
        }

        return false;

    }

    public void AddMatchingRule(Type _t1, Type _t2, params string[] _attributes)
    {
        List<string> Conf = GetRule(_t1, _t2);
        // A rule for this pair in either order is kept as it is, and later calls for the same pair
        // are ignored.
        if (Conf == null)
        {
            m_MathRules.Add(new KeyValuePair<Type, Type > (_t1, _t2), _attributes.ToList());
        }

    }

    private List<string> GetRule(Type _t1, Type _t2)
    {
        var RuleForward = new KeyValuePair<Type, Type>(_t1, _t2);
        var RuleReverse = new KeyValuePair<Type, Type>(_t2, _t1);
        
        if (m_MathRules.ContainsKey(RuleForward))
        {
            return m_MathRules[RuleForward];
        }
        else if (m_MathRules.ContainsKey(RuleReverse))
        {
            return m_MathRules[RuleReverse];
        }

        return null;
    }

}
