// Stand-in for the Unity engine API used by src: the UnityEngine.Assertions namespace, which src
// only imports (no member of it is called). Not the engine.
namespace UnityEngine.Assertions
{
    public static class Assert
    {
    }
}
