// Stand-in for the Unity engine: objects, game objects, components and behaviours.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        // Copies the prefab (or the object holding the component) into the scene, children too.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Component part = original as Component;
            GameObject source = part != null ? part.gameObject : (GameObject)original;
            GameObject copy = source.Copy(null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            // Unity keeps no such list. Here, a copy holding an AudioSource counts as a sound
            // played, unless AudioListener.pause is set.
            if (copy.GetComponent<AudioSource>() != null && !AudioListener.pause)
                Engine.events.Add("sound " + source.name);
            return part != null ? copy.components[source.components.IndexOf(part)] : copy;
        }

        public static void Destroy(Object obj) { Destroy(obj, 0); }
        public static void Destroy(Object obj, float t) { Engine.doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
        public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal List<Component> components = new List<Component>();
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new() { T part = new T(); Attach(part); return part; }

        void Attach(Component part) { part.gameObject = this; components.Add(part); }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component part in components)
                if (part is T) return (T)part;
            return null;
        }

        public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

        public static GameObject Find(string name) { return Engine.scene.Find(g => g.name == name); }
        /// <summary>
        /// Any tag string is accepted and the first match in scene order is returned, whereas Unity
        /// throws for a tag that is not defined in its tag list.
        /// </summary>
        public static GameObject FindWithTag(string tag) { return Engine.scene.Find(g => g.tag == tag); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.scene.FindAll(g => g.tag == tag).ToArray(); }

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(parent == null ? name + "(Clone)" : name);
            copy.tag = tag;
            copy.components.Clear();
            foreach (Component part in components) copy.Attach(part.Clone());
            copy.transform = (Transform)copy.components[0];
            foreach (Transform child in transform.children) child.gameObject.Copy(copy.transform);
            copy.transform.parent = parent;
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        // As in Unity, a destroyed component can no longer be used.
        public T GetComponent<T>() where T : Component
        {
            // Unity throws MissingReferenceException in this case; this throws
            // InvalidOperationException.
            if (destroyed) throw new InvalidOperationException("The " + GetType().Name + " has been destroyed but is still being accessed.");
            return gameObject.GetComponent<T>();
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
        public GUIText guiText { get { return GetComponent<GUIText>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }

        internal virtual Component Clone() { return (Component)MemberwiseClone(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public static void print(object message) { Engine.Log(message); }

        // Runs the named coroutine of this behaviour to its first yield at once.
        public void StartCoroutine(string methodName, object value)
        {
            Engine.Routine routine = new Engine.Routine { owner = this, name = methodName };
            Engine.routines.Add(routine);
            routine.steps = (System.Collections.IEnumerator)Engine.Call(this, methodName, value);
            Engine.Advance(routine);
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Engine.Routine routine in Engine.routines)
                if (routine.owner == this && routine.name == methodName) routine.done = true;
        }

        internal override Component Clone() { MonoBehaviour copy = (MonoBehaviour)base.Clone(); copy.started = false; return copy; }
    }

    public class Transform : Component
    {
        /// <summary>
        /// A plain field: moving a parent leaves its children where they are, unlike Unity, where a
        /// child's world position follows its parent.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if ((object)parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if ((object)value != null) value.children.Add(this);
            }
        }

        public Transform GetChild(int index) { return children[index]; }
        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

        internal override Component Clone()
        {
            Transform copy = (Transform)base.Clone();
            copy.children = new List<Transform>();
            copy.parentTransform = null;
            return copy;
        }
    }
}
