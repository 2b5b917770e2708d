// Stand-in for Unity's Camera (a pinhole camera from its transform, field of view and Screen size) and Screen.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        [SerializeField] float m_FieldOfView = 60, m_OrthographicSize = 5;
        [SerializeField] bool m_Orthographic;
        [SerializeField] Rect m_Rect = new Rect(0, 0, 1, 1);

        public float fieldOfView { get => m_FieldOfView; set => m_FieldOfView = value; }
        public bool orthographic { get => m_Orthographic; set => m_Orthographic = value; }
        public float orthographicSize { get => m_OrthographicSize; set => m_OrthographicSize = value; }
        public Rect rect { get => m_Rect; set => m_Rect = value; }
        public Rect pixelRect => new Rect(m_Rect.x * Screen.width, m_Rect.y * Screen.height, m_Rect.width * Screen.width, m_Rect.height * Screen.height);
        public float aspect => pixelRect.height > 0 ? pixelRect.width / pixelRect.height : 1;

        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (Component c in EngineHost.comps)
                    if (c is Camera cam && cam.enabled && !cam.destroyed && cam.gameObject.activeInHierarchy)
                    {
                        // This falls back to the first active camera when none is tagged
                        // MainCamera, whereas Unity returns null then.
                        if (cam.CompareTag("MainCamera")) return cam;
                        first ??= cam;
                    }
                return first;
            }
        }

        // Half extents of the view at distance 1 (perspective) or in world units (orthographic).
        Vector2 Half => m_Orthographic ? new Vector2(m_OrthographicSize * aspect, m_OrthographicSize)
            : new Vector2(Mathf.Tan(m_FieldOfView * Mathf.Deg2Rad / 2) * aspect, Mathf.Tan(m_FieldOfView * Mathf.Deg2Rad / 2));

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float s = m_Orthographic || l.z == 0 ? 1 : l.z;
            Vector2 h = Half;
            return new Vector3((l.x / s / h.x + 1) / 2, (l.y / s / h.y + 1) / 2, l.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector2 h = Half;
            float s = m_Orthographic ? 1 : v.z;
            var l = new Vector3((v.x * 2 - 1) * h.x * s, (v.y * 2 - 1) * h.y * s, v.z);
            return transform.position + transform.rotation * l;
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = WorldToViewportPoint(p);
            Rect r = pixelRect;
            return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 p) => ViewportToWorldPoint(ScreenToViewportPoint(p));
        Vector3 ScreenToViewportPoint(Vector3 p)
        {
            Rect r = pixelRect;
            return new Vector3((p.x - r.x) / r.width, (p.y - r.y) / r.height, p.z);
        }
        public Ray ScreenPointToRay(Vector3 p)
        {
            Vector3 v = ScreenToViewportPoint(p);
            if (m_Orthographic) return new Ray(ViewportToWorldPoint(new Vector3(v.x, v.y, 0)), transform.forward);
            return new Ray(transform.position, ViewportToWorldPoint(new Vector3(v.x, v.y, 1)) - transform.position);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// This is settable here but read-only in Unity.
        /// </summary>
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        /// <summary>
        /// The change applies at once and fullscreen is ignored, whereas Unity applies a resolution
        /// change when the current frame ends.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1, SystemSetting = -2;
    }
}
