// Stand-in for the Unity engine API used by src: the Space enum (world or local axes). Not the engine.
namespace UnityEngine
{
    public enum Space
    {
        World = 0,
        Self = 1
    }
}
