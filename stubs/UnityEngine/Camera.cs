// Stand-in for the Unity engine: Camera, with a plain viewport mapping around its position
// (orthographic size and the screen's aspect; z kept). Nothing is rendered.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                return Engine.objects.Where(go => go.tag == "MainCamera" && go.activeInHierarchy)
                    .Select(go => go.GetComponent<Camera>()).FirstOrDefault(camera => camera != null);
            }
        }

        Vector3 ViewSize
        {
            get { return new Vector3(2f * orthographicSize * Screen.width / Screen.height, 2f * orthographicSize, 1f); }
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 offset = position - transform.position;
            return new Vector3(offset.x / ViewSize.x + 0.5f, offset.y / ViewSize.y + 0.5f, position.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector3 center = transform.position;
            return new Vector3(center.x + (position.x - 0.5f) * ViewSize.x, center.y + (position.y - 0.5f) * ViewSize.y, position.z);
        }
    }
}
