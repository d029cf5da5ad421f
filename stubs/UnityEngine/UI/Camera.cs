// Stand-in for the engine's Camera (not the real engine): an orthographic 2D camera that maps screen pixels to world rays.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public Color backgroundColor = new Color(0.192f, 0.302f, 0.475f, 0f);
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }

        // The first enabled camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (Camera c in EngineHost.AllComponents<Camera>())
                    if (c.enabled && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        // Half the screen height spans orthographicSize world units; the ray starts in the camera's plane.
        public Ray ScreenPointToRay(Vector3 position)
        {
            float k = orthographicSize / (pixelHeight / 2f);
            Transform t = transform;
            Vector3 o = t.position + t.right * ((position.x - pixelWidth / 2f) * k) + t.up * ((position.y - pixelHeight / 2f) * k);
            return new Ray(o, t.forward);
        }
    }
}
