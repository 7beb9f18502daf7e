/*
 * ReportOnce logs an exception through Debug.LogException once per ID. FailIf and FailIfNull throw
 * InvalidOperationException when their check holds.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class BugFix
{
    static List<string> m_ReportedIDs = new List<string>();
    public static void ReportOnce(string _ReportedID, string _message )
    {
        // IDs stay in a static list, so a repeated ID stays silent for as long as that list lives,
        // whatever its message.
        if (m_ReportedIDs.Contains(_ReportedID))
        {
            return;
        }

        Debug.LogException(new System.InvalidOperationException(_ReportedID + " : " + _message));
        m_ReportedIDs.Add(_ReportedID);
    }

    public static void FailIf(bool _condition, string _message)
    {
        if (_condition)
        {
            throw new System.InvalidOperationException(_message);
        }
    }

    public static void FailIfNull(System.Object _obj, string _message)
    {
        FailIf(_obj == null, _message);
    }
}
