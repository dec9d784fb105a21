// Stand-in for UnityEngine's Camera and Screen (engine not available here).
using System;

namespace UnityEngine
{
    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1280 by 720 here, where Unity reports the size of the current
        /// window or display.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        public static int sleepTimeout { get; set; }
    }

    // A plain projection onto the 1280x720 screen; draws nothing.
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public bool orthographic;
        public float orthographicSize = 5;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000;
        public float depth;
        public int cullingMask = -1;

        // The first enabled camera tagged "MainCamera", else any enabled camera.
        public static Camera main
        {
            get
            {
                Camera any = null;
                foreach (Camera c in Object.FindObjectsOfType<Camera>())
                {
                    if (c.CompareTag("MainCamera"))
                    {
                        return c;
                    }
                    if (any == null)
                    {
                        any = c;
                    }
                }
                // This stub returns the first camera found when none is tagged MainCamera, where
                // Unity returns null.
                return any;
            }
        }

        // Half height of the view at depth z.
        private float HalfHeight(float z)
        {
            return orthographic ? orthographicSize : z * (float)Math.Tan(fieldOfView * 0.5 * Math.PI / 180);
        }

        private static float Aspect { get { return (float)Screen.width / Screen.height; } }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float hh = HalfHeight(v.z), hw = hh * Aspect;
            return new Vector3((v.x / hw + 1) * 0.5f * Screen.width, (v.y / hh + 1) * 0.5f * Screen.height, v.z);
        }

        // position.z is the distance in front of the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float hh = HalfHeight(position.z), hw = hh * Aspect;
            Vector3 v = new Vector3((position.x / Screen.width * 2 - 1) * hw, (position.y / Screen.height * 2 - 1) * hh, position.z);
            return transform.position + transform.rotation * v;
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            Vector3 dir = orthographic ? transform.rotation * new Vector3(0, 0, 1) : (near - transform.position).normalized;
            return new Ray(near, dir);
        }
    }
}
