// Stand-in for the Unity engine (UnityEngine): the objects, components and values that the
// customization scripts, the example and the tests use. Written from those callers; no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>Nothing to free: the stand-in holds no engine memory.</summary>
        public static void Destroy(Object obj)
        {
        }
    }

    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();
        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            PlayerLoop.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal IEnumerable<Component> Components => components;

        public void SetActive(bool value)
        {
            active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine)
        {
            PlayerLoop.StartCoroutine(routine);
        }
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localScale = Vector3.one;
    }

    public class RectTransform : Transform
    {
    }

    public class Camera : Behaviour
    {
    }

    public enum AnimatorUpdateMode
    {
        Normal,
        UnscaledTime
    }

    public class Animator : Behaviour
    {
        public AnimatorUpdateMode updateMode;
    }

    public class Texture : Object
    {
    }

    public class Material : Object
    {
        private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            textures = new Dictionary<string, Texture>(source.textures);
        }

        public void SetTexture(string propertyName, Texture texture)
        {
            textures[propertyName] = texture;
        }

        public Texture GetTexture(string propertyName)
        {
            return textures.TryGetValue(propertyName, out var texture) ? texture : null;
        }
    }

    public class SkinnedMeshRenderer : Component
    {
        private readonly Dictionary<int, float> blendShapeWeights = new Dictionary<int, float>();

        public Material[] materials = new Material[1];

        public Material material
        {
            // Returns the shared first entry of materials, whereas Unity's Renderer.material gives
            // the renderer its own copy of the material on first access.
            get { return materials[0]; }
            set { materials[0] = value; }
        }

        public void SetBlendShapeWeight(int index, float value)
        {
            blendShapeWeights[index] = value;
        }

        public float GetBlendShapeWeight(int index)
        {
            return blendShapeWeights.TryGetValue(index, out var value) ? value : 0f;
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0f, 0f, 0f);

        public static Vector3 one => new Vector3(1f, 1f, 1f);

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
    }

    public struct Quaternion
    {
        public static Quaternion Euler(float x, float y, float z)
        {
            // Gives the default quaternion for any angles, unlike Unity, which builds the
            // rotation.
            return new Quaternion();
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime;
        public static float unscaledDeltaTime;
    }

    /// <summary>
    /// Unlike Unity, where persistentDataPath is a fixed folder per application on each platform,
    /// it follows the current directory here.
    /// </summary>
    public static class Application
    {
        /// <summary>The working directory.</summary>
        public static string persistentDataPath => Directory.GetCurrentDirectory();
    }
}
