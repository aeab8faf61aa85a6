// Stand-in for the Unity engine (UnityEngine): the built-in components, the attributes and the UI text
// that the scripts use. They hold their values; nothing is drawn, played or simulated.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
        public bool convex;
    }

    // Given by the host with a collision message
    public class Collision
    {
        public Vector3 relativeVelocity;
        public GameObject gameObject;
    }

    public enum ForceMode
    {
        Impulse
    }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public float drag;
        public bool isKinematic;
        public Vector3 velocity;

        public void AddForce(Vector3 force, ForceMode mode)
        {
            // Unlike Unity, where forces do not move a kinematic body, this stub changes velocity
            // even when isKinematic is set.
            velocity = velocity + force / mass;
        }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;

        public Mesh mesh
        {
            // Unlike Unity, where reading mesh gives the filter its own copy of the shared mesh,
            // this stub returns the shared mesh itself.
            get { return sharedMesh; }
            set { sharedMesh = value; }
        }
    }

    public class MeshRenderer : Component
    {
    }

    public class LineRenderer : Component
    {
        Vector3[] positions = new Vector3[0];

        public void SetPositions(Vector3[] positions)
        {
            this.positions = (Vector3[])positions.Clone();
        }

        public Vector3 GetPosition(int index)
        {
            return positions[index];
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying stays true here once set, as nothing plays; in Unity it turns false when
            // the clip ends.
            isPlaying = true;
        }
    }

    public class Camera : Behaviour
    {
        // The active camera tagged "MainCamera"
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.objects)
                {
                    Camera camera = go.GetComponent<Camera>();
                    if (camera != null && camera.enabled && go.activeInHierarchy && go.tag == "MainCamera")
                    {
                        return camera;
                    }
                }
                return null;
            }
        }
    }

    public static class LayerMask
    {
        static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "Destroyer" };

        public static int NameToLayer(string layerName)
        {
            return Array.IndexOf(layers, layerName);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class PropertyAttribute : Attribute
    {
    }

    public class HeaderAttribute : PropertyAttribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class RangeAttribute : PropertyAttribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class HideInInspectorAttribute : Attribute
    {
    }

    public class SerializeFieldAttribute : Attribute
    {
    }

    public class SelectionBaseAttribute : Attribute
    {
    }

    public class ContextMenuAttribute : Attribute
    {
        public ContextMenuAttribute(string itemName)
        {
        }
    }

    public class RequireComponentAttribute : Attribute
    {
        public RequireComponentAttribute(Type requiredComponent)
        {
        }
    }
}

namespace UnityEngine.Serialization
{
    public class FormerlySerializedAsAttribute : System.Attribute
    {
        public FormerlySerializedAsAttribute(string oldName)
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }
}
