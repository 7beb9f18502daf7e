// Stand-in for the Unity engine API used by src: Camera. Not the engine: it renders nothing, but
// converts exactly between screen, viewport and world points, orthographic and perspective. The
// camera sits at its transform's position and looks along its local +z (scale is not used).
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic { get; set; }

        public float orthographicSize { get; set; } = 5f;

        public float fieldOfView { get; set; } = 60f;

        public float nearClipPlane { get; set; } = 0.3f;

        public float farClipPlane { get; set; } = 1000f;

        public int cullingMask { get; set; } = -1;

        // Normalized viewport rectangle on the screen (or the target texture).
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        public RenderTexture targetTexture { get; set; }

        // The first enabled camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (Camera c in Object.Live<Camera>())
                {
                    if (c == null || !c.enabled) continue;
                    GameObject go = c.gameObject;
                    if (go.activeInHierarchy && go.CompareTag("MainCamera")) return c;
                }
                return null;
            }
        }

        public Rect pixelRect
        {
            get
            {
                float w, h;
                if (targetTexture != null) { w = targetTexture.width; h = targetTexture.height; }
                else { w = Screen.width; h = Screen.height; }
                Rect r = rect;
                return new Rect(r.x * w, r.y * h, r.width * w, r.height * h);
            }
        }

        public float aspect
        {
            get
            {
                Rect p = pixelRect;
                return p.height > 0f ? p.width / p.height : 1f;
            }
        }

        // Inert: nothing is drawn.
        public void Render()
        {
        }

        // ---- Conversions ----

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            Rect p = pixelRect;
            return new Vector3((position.x - p.x) / p.width, (position.y - p.y) / p.height, position.z);
        }

        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            Rect p = pixelRect;
            return new Vector3(p.x + position.x * p.width, p.y + position.y * p.height, position.z);
        }

        // z of the viewport point is the distance in front of the camera.
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            return ToWorld(ViewportToLocal(position));
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = ToLocal(position);
            float halfW, halfH;
            HalfSizeAt(local.z, out halfW, out halfH);
            return new Vector3(local.x / halfW * 0.5f + 0.5f, local.y / halfH * 0.5f + 0.5f, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(ScreenToViewportPoint(position));
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return ViewportToScreenPoint(WorldToViewportPoint(position));
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return ViewportPointToRay(ScreenToViewportPoint(position));
        }

        // From the near plane: along the view axis when orthographic, away from the eye when not.
        public Ray ViewportPointToRay(Vector3 position)
        {
            Vector3 v = new Vector3(position.x, position.y, nearClipPlane);
            Vector3 origin = ToWorld(ViewportToLocal(v));
            Vector3 direction = orthographic ? transform.rotation * new Vector3(0f, 0f, 1f)
                                             : origin - transform.position;
            return new Ray(origin, direction.normalized);
        }

        // Half the width and height of the view at a distance in front of the camera.
        void HalfSizeAt(float distance, out float halfW, out float halfH)
        {
            if (orthographic) halfH = orthographicSize;
            else halfH = distance * (float)Math.Tan(fieldOfView * 0.5 * Math.PI / 180.0);
            halfW = halfH * aspect;
        }

        Vector3 ViewportToLocal(Vector3 v)
        {
            float halfW, halfH;
            HalfSizeAt(v.z, out halfW, out halfH);
            return new Vector3((v.x * 2f - 1f) * halfW, (v.y * 2f - 1f) * halfH, v.z);
        }

        Vector3 ToWorld(Vector3 local)
        {
            Transform t = transform;
            return t.position + t.rotation * local;
        }

        Vector3 ToLocal(Vector3 world)
        {
            Transform t = transform;
            Quaternion r = t.rotation;
            Vector3 d = world - t.position;
            return new Vector3(Physics.Dot(d, r * new Vector3(1f, 0f, 0f)),
                               Physics.Dot(d, r * new Vector3(0f, 1f, 0f)),
                               Physics.Dot(d, r * new Vector3(0f, 0f, 1f)));
        }
    }
}
