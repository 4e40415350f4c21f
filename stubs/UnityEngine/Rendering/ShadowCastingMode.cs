// Stand-in for UnityEngine.Rendering.ShadowCastingMode (Unity engine, not available here).
namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On }
}
