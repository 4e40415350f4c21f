// Stand-in for UnityEngine.Camera (Unity engine, not available here): holds its settings and projects
// with Unity's conventions; nothing is rendered.
using System.Linq;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public float depth;
        public int cullingMask = -1;
        public bool allowHDR;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public RenderingPath renderingPath = RenderingPath.UsePlayerSettings;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);

        public static Camera main
        {
            get
            {
                return EngineHost.SceneObjects().Where(go => go.CompareTag("MainCamera") && go.activeInHierarchy)
                    .Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
            }
        }

        public float aspect { get { return pixelWidth / (float)pixelHeight; } }
        public int pixelWidth { get { return Mathf.Max(1, Mathf.RoundToInt(Screen.width * rect.width)); } }
        public int pixelHeight { get { return Mathf.Max(1, Mathf.RoundToInt(Screen.height * rect.height)); } }

        // Set by the game, it stays in force instead of the one made from fieldOfView and aspect.
        Matrix4x4? m_Projection;
        public Matrix4x4 projectionMatrix
        {
            get { return m_Projection ?? Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane); }
            set { m_Projection = value; }
        }

        // The camera looks along +Z in Unity; view space looks along -Z, so Z is flipped.
        public Matrix4x4 worldToCameraMatrix
        {
            get { return Matrix4x4.Scale(new Vector3(1f, 1f, -1f)) * transform.worldToLocalMatrix; }
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var view = worldToCameraMatrix.MultiplyPoint(position);
            var clip = projectionMatrix * new Vector4(view.x, view.y, view.z, 1f);
            float w = clip.w == 0f ? 1e-6f : clip.w;
            return new Vector3((clip.x / w + 1f) * 0.5f, (clip.y / w + 1f) * 0.5f, -view.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var v = WorldToViewportPoint(position);
            return new Vector3(v.x * pixelWidth + rect.x * Screen.width, v.y * pixelHeight + rect.y * Screen.height, v.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            var p = projectionMatrix;
            // Only m00 and m11 are read, so a centered perspective projection is assumed. Unity
            // inverts the whole matrix, so an off-center or orthographic projectionMatrix set by
            // the game maps to other points there.
            var local = new Vector3((position.x * 2f - 1f) * position.z / p.m00, (position.y * 2f - 1f) * position.z / p.m11, position.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(new Vector3((position.x - rect.x * Screen.width) / pixelWidth, (position.y - rect.y * Screen.height) / pixelHeight, position.z));
        }

        public Ray ViewportPointToRay(Vector3 position)
        {
            var far = ViewportToWorldPoint(new Vector3(position.x, position.y, 1f));
            // This ray, and the one from ScreenPointToRay, starts at the camera position here;
            // Unity's starts on the near clip plane.
            return new Ray(transform.position, far - transform.position);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            var far = ScreenToWorldPoint(new Vector3(position.x, position.y, 1f));
            return new Ray(transform.position, far - transform.position);
        }
    }

    public enum CameraClearFlags { Skybox = 1, Depth = 3, Nothing = 4 }
    public enum RenderingPath { UsePlayerSettings = -1, Forward = 1, DeferredShading = 3 }
}
