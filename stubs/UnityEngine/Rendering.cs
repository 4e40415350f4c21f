// Stand-in for Unity's renderers, light and particles (Unity engine, not available here): no renderer
// exists here, so they hold state.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        public Material[] sharedMaterials = new Material[0];
        public Material material { get { return sharedMaterial ?? (sharedMaterial = new Material()); } set { sharedMaterial = value; } }
        public Rendering.ShadowCastingMode shadowCastingMode = Rendering.ShadowCastingMode.On;
        public bool receiveShadows = true;
    }

    public sealed class MeshRenderer : Renderer { }

    public sealed class MeshFilter : Component
    {
        public Mesh sharedMesh;
        public Mesh mesh { get { return sharedMesh ?? (sharedMesh = new Mesh()); } set { sharedMesh = value; } }
    }

    public sealed class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;
        public Transform[] bones = new Transform[0];
        public SkinQuality quality;
    }

    public enum SkinQuality { }

    public sealed class Light : Behaviour
    {
        public LightType type = LightType.Point;
        public LightShadows shadows;
    }

    public enum LightShadows { None, Hard, Soft }

    public enum LightType { Directional = 1, Point = 2 }

    public sealed class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        // The particles fly along the emitter's forward: the first collider in their way gets
        // OnParticleCollision with the emitter's GameObject, as with collision messages on.
        public void Play()
        {
            isPlaying = true;
            if (Physics.Raycast(transform.position, transform.forward, out var hit))
                hit.collider.gameObject.SendMessage("OnParticleCollision", gameObject, SendMessageOptions.DontRequireReceiver);
        }
        public void Stop() { isPlaying = false; }
    }
}
