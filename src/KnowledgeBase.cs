/*
 * Base of every knowledge entry; KnowledgeMap finds entries by this name.
 */
using UnityEngine;

public class KnowledgeBase
{
    public string m_Name = string.Empty;
}
