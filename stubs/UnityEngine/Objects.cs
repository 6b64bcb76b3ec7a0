// Stand-in for the Unity engine: objects, components, the transform hierarchy and the plain
// assets and components that src/ calls.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();
        static bool Alive(Object o) => o is not null && !o.destroyed;

        /// <summary>
        /// Here destruction happens during the call, marking the object, its components and its
        /// children destroyed at once; Unity delays it until the end of the current frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                Engine.objects.Remove(gameObject);
                gameObject.GetComponents<MonoBehaviour>().Where(b => b.awoken && !b.destroyed).ToList().ForEach(b => Engine.Send(b, "OnDestroy"));
                gameObject.destroyed = true;
                gameObject.components.ForEach(c => c.destroyed = true);
                gameObject.transform.children.ToList().ForEach(child => Destroy(child.gameObject));
                gameObject.transform.parent = null;
            }
            else if (obj is Component component)
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            (target as GameObject ?? ((Component)target).gameObject).keep = true;
        }

        /// <summary>
        /// Copies a GameObject with its tag and its components' field values, places it under the
        /// parent and sends the copy's Awake at once.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            // Unity clones the whole hierarchy and points references among the copied components
            // at the copies. This stub copies only the object's own components, shallowly, leaves
            // out children and ignores rotation.
            var source = original as GameObject;
            var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
            copy.transform.parent = parent;
            copy.transform.position = position;
            copy.transform.localScale = source.transform.localScale;
            foreach (var component in source.components.Skip(1))
            {
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour)
                {
                    behaviour.awoken = behaviour.started = false;
                }
                copy.components.Add(clone);
            }
            Engine.Awake(copy);
            return copy as T;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, keep;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }
        public Transform transform { get; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>An object that becomes active in the hierarchy gets its first Awake now.</summary>
        public void SetActive(bool value)
        {
            active = value;
            Engine.Awake(this);
        }
        public bool CompareTag(string tag) => this.tag == tag;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            Engine.Awake(this);
            return component;
        }
        /// <summary>Finds an active object by name.</summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public bool CompareTag(string tag) => gameObject.tag == tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    /// <summary>
    /// A child's world position is its parent's position plus its local position scaled by the
    /// parent's scale; setting the parent keeps the local position.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get => parentTransform;
            // Unity's parent setter keeps the world position; this stub keeps localPosition
            // instead.
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Vector3 position
        {
            get
            {
                if (parentTransform == null) return localPosition;
                Vector3 p = parentTransform.position, s = parentTransform.localScale;
                return new Vector3(p.x + localPosition.x * s.x, p.y + localPosition.y * s.y, p.z + localPosition.z * s.z);
            }
            set
            {
                if (parentTransform == null) { localPosition = value; return; }
                Vector3 d = value - parentTransform.position, s = parentTransform.localScale;
                localPosition = new Vector3(Unscale(d.x, s.x), Unscale(d.y, s.y), Unscale(d.z, s.z));
            }
        }
        static float Unscale(float d, float s) => s == 0 ? 0 : d / s;
        public void Translate(Vector3 translation) => position = position + translation;
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        /// <summary>Runs the routine to its first yield now, then a step each frame after Update.</summary>
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    public class ScriptableObject : Object { }
    public class Font : Object { }
    public class Texture2D : Object
    {
        /// <summary>
        /// The size is dropped here, whereas a Unity texture keeps its width and height.
        /// </summary>
        public Texture2D(int width, int height) { }
    }
    public class TextMesh : Component
    {
        public string text = "";
    }

    /// <summary>Keeps the parameters it is given; nothing is animated.</summary>
    public class Animator : Behaviour
    {
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetTrigger(string name) => parameters[name] = true;
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object => Engine.prefabs.TryGetValue(path, out var found) ? found as T : null;
    }
}
