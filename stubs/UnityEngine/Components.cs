// Stand-in for the Unity engine: the camera, GUI elements, renderers, sound and physics parts.
namespace UnityEngine
{
    // A top-down orthographic camera: screen up is world +z, screen right is world +x.
    public class Camera : Behaviour
    {
        public float orthographicSize = 18;

        public static Camera main
        {
            get
            {
                GameObject found = Engine.scene.Find(g => g.tag == "MainCamera" && g.GetComponent<Camera>() != null);
                return found == null ? null : found.GetComponent<Camera>();
            }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float height = orthographicSize, width = height * Screen.width / Screen.height;
            Vector3 at = transform.position;
            return new Ray(new Vector3(at.x + (position.x / Screen.width * 2 - 1) * width, at.y, at.z + (position.y / Screen.height * 2 - 1) * height), new Vector3(0, -1, 0));
        }
    }

    public class GUILayer : Behaviour
    {
        // The enabled GUITexture with the highest z whose screen rect holds the point.
        public GUIElement HitTest(Vector3 screenPosition)
        {
            GUITexture best = null;
            foreach (GameObject g in Engine.scene)
            {
                GUITexture element = g.GetComponent<GUITexture>();
                if (element != null && element.enabled && element.GetScreenRect().Contains(screenPosition) && (best == null || g.transform.position.z >= best.transform.position.z))
                    best = element;
            }
            return best;
        }
    }

    public class GUIElement : Behaviour
    {
    }

    // Placed as in Unity: position in screen fractions, pixelInset in pixels from there.
    public class GUITexture : GUIElement
    {
        public Rect pixelInset;
        public Texture texture;

        public Rect GetScreenRect()
        {
            Vector3 at = transform.position;
            return new Rect(at.x * Screen.width + pixelInset.x, at.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
        }
    }

    public class GUIText : GUIElement
    {
        public string text;
        public Vector2 pixelOffset;
        public Material material = new Material();
        public int fontSize;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class Material : Object
    {
        public Texture mainTexture;
        public Color color;
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class AudioSource : Behaviour
    {
        public bool loop;
    }

    public class AudioListener : Behaviour
    {
        public static bool pause;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    // Every collider is a sphere of this radius around its object.
    public class Collider : Component
    {
        public float radius = 0.5f;
    }

    public class SphereCollider : Collider
    {
    }

    public static class Physics
    {
        // The only thing to hit is the ground plane y = 0.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit();
            if (ray.direction.y == 0) return false;
            float along = -ray.origin.y / ray.direction.y;
            hitInfo.point = ray.origin + ray.direction * along;
            return along >= 0 && along <= distance;
        }
    }
}
