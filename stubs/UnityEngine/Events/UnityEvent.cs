// Stand-in for UnityEngine.Events.UnityEvent (Unity engine, not available here): the game adds no listener in code
// and scenes are not written, so an event holds none.
namespace UnityEngine.Events
{
    public class UnityEvent
    {
        public void Invoke() { }
    }

    public class UnityEvent<T0>
    {
    }
}
