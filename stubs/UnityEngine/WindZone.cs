// Stand-in for UnityEngine.WindZone (Unity engine, not available here): holds its strength.
namespace UnityEngine
{
    public sealed class WindZone : Component
    {
        public float windMain = 1f;
    }
}
