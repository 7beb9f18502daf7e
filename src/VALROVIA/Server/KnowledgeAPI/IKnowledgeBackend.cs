/*
 * Contract that takes a JSON string and returns a Promise of StorageStatus.
 */
using uPromise;

namespace VALROVIA.Server.KnowledgeAPI
{
    public interface IKnowledgeBackend
    {
        Promise<StorageStatus> StoreKnowledge(string json);
    }
}
