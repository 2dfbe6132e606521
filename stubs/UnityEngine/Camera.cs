// Stand-in for the Unity engine: Camera, with its settings and the screen/world conversions
// (plain perspective or orthographic projection onto the fixed Screen; nothing is drawn).
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public int cullingMask = -1;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);
        public float depth;
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public bool orthographic;
        public float orthographicSize = 5f;
        public CameraClearFlags clearFlags;

        /// <summary>The first enabled camera tagged MainCamera, else the first enabled camera.</summary>
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (Object o in FindObjectsOfType(typeof(Camera)))
                {
                    Camera c = (Camera)o;
                    if (!c.enabled)
                    {
                        continue;
                    }
                    if (c.tag == "MainCamera")
                    {
                        return c;
                    }
                    if (first == null)
                    {
                        first = c;
                    }
                }
                // With no enabled camera tagged MainCamera this gives the first enabled camera,
                // where Unity's Camera.main gives null.
                return first;
            }
        }

        public int pixelWidth
        {
            get { return Mathf.RoundToInt(rect.width * Screen.width); }
        }

        public int pixelHeight
        {
            get { return Mathf.RoundToInt(rect.height * Screen.height); }
        }

        private float aspect
        {
            get { return pixelHeight == 0 ? 1f : (float)pixelWidth / pixelHeight; }
        }

        /// <summary>Half the view's height at the given distance in front of the camera.</summary>
        private float HalfHeight(float distance)
        {
            return orthographic ? orthographicSize : distance * Mathf.Sin(fieldOfView * 0.5f * Mathf.Deg2Rad) / Mathf.Cos(fieldOfView * 0.5f * Mathf.Deg2Rad);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float half = HalfHeight(local.z);
            float vx = half == 0f ? 0.5f : local.x / (half * aspect) * 0.5f + 0.5f;
            float vy = half == 0f ? 0.5f : local.y / half * 0.5f + 0.5f;
            return new Vector3(rect.x * Screen.width + vx * pixelWidth, rect.y * Screen.height + vy * pixelHeight, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float vx = pixelWidth == 0 ? 0f : (position.x - rect.x * Screen.width) / pixelWidth;
            float vy = pixelHeight == 0 ? 0f : (position.y - rect.y * Screen.height) / pixelHeight;
            float half = HalfHeight(position.z);
            Vector3 local = new Vector3((vx - 0.5f) * 2f * half * aspect, (vy - 0.5f) * 2f * half, position.z);
            return transform.position + transform.rotation * local;
        }

        public void CopyFrom(Camera other)
        {
            cullingMask = other.cullingMask;
            rect = other.rect;
            depth = other.depth;
            fieldOfView = other.fieldOfView;
            nearClipPlane = other.nearClipPlane;
            farClipPlane = other.farClipPlane;
            orthographic = other.orthographic;
            orthographicSize = other.orthographicSize;
            clearFlags = other.clearFlags;
            transform.position = other.transform.position;
            transform.rotation = other.transform.rotation;
        }
    }
}
