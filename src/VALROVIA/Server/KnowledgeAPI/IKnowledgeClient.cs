/*
 * Contract whose StoreKnowledge takes a string and returns an IEnumerator.
 */
using System.Collections;

namespace VALROVIA.Server.KnowledgeAPI
{
    public interface IKnowledgeClient
    {
        IEnumerator StoreKnowledge(string data);
    }
}
