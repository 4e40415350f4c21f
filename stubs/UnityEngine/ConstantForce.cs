// Stand-in for UnityEngine.ConstantForce (Unity engine, not available here): holds its state.
namespace UnityEngine
{
    public sealed class ConstantForce : Behaviour { }
}
