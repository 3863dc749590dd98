// Stand-in for the Unity engine: camera, sprites, textures, GUI textures and the animator. Nothing is drawn;
// the host reads what each object shows.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Orthographic: the screen centre is the camera position, orthographicSize half the visible height.</summary>
    public sealed class Camera : Component
    {
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                foreach (GameObject o in EngineHost.objects)
                    if (o.tag == "MainCamera" && o.activeInHierarchy && o.GetComponent<Camera>() != null) return o.GetComponent<Camera>();
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float height = 2 * orthographicSize, width = height * Screen.width / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (position.x - 0.5f) * width, c.y + (position.y - 0.5f) * height, c.z + position.z);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public sealed class Sprite : Object { }

    public class Texture : Object { }

    public sealed class Texture2D : Texture { }

    /// <summary>Its position is in viewport fractions of the screen.</summary>
    public sealed class GUITexture : Component
    {
        public Texture texture;
    }

    public sealed class Animator : Component
    {
        readonly Dictionary<string, bool> flags = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) { flags[name] = value; }
        public bool GetBool(string name) { bool value; return flags.TryGetValue(name, out value) && value; }
    }
}
