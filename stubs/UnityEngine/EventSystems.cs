// Stand-in for the Unity engine API used by src: the event-system handler interfaces. Not the engine.
// There is no event system here; a host or test calls the handlers itself.
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
    }

    public interface IEventSystemHandler
    {
    }

    public interface ISelectHandler : IEventSystemHandler
    {
        void OnSelect(BaseEventData eventData);
    }
}
