// Stand-in for Unity's engine (UnityEngine): objects, components and the frame loop, with only the
// members that the scripts in src/ call and the least that the host's part needs to run them.
// There is no physics engine, renderer or audio: the host sends physics messages itself.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public string name;

        public static void Destroy(Object obj)
        {
            if (obj == null)
                return;
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                Engine.objects.Remove(go);
                go.components.ForEach(c => c.destroyed = true);
                foreach (GameObject child in Engine.objects.Where(o => ReferenceEquals(o.transform.parent, go.transform)).ToList())
                    Destroy(child);
            }
            else if (obj is Component component)
                component.gameObject.components.Remove(component);
        }

        // Copies the object with its components (their fields as they are) into the scene.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            foreach (Component c in original.components.Where(c => !(c is Transform)))
                copy.components.Add(c.CopyFor(copy));
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        // As in Unity, a destroyed object compares equal to null.
        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;
        public bool CompareTag(string tag) => this.tag == tag;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (component is TextMesh)
                AddComponent<MeshRenderer>(); // Unity's TextMesh requires a MeshRenderer
            return component;
        }

        // Calls the method of that name, private ones too, on every script of this object.
        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToList())
                c.Call(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component CopyFor(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            if (copy is MonoBehaviour script)
                script.started = false;
            return copy;
        }

        internal void Call(string methodName, params object[] args)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null && !destroyed)
                method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 eulerAngles;
        public Transform parent;

        public Quaternion rotation
        {
            get => new Quaternion { eulerAngles = eulerAngles };
            set => eulerAngles = value.eulerAngles;
        }

        // Moves in local space: the translation turns with the object.
        public void Translate(Vector3 translation) => position = position + rotation * translation;

        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            eulerAngles = new Vector3(-MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)), MathF.Atan2(d.x, d.z), 0) * (180 / MathF.PI);
        }
    }

    // The host's part: the scene's objects, the frame loop, the input axes and prefabs.
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly RenderTexture screen = new RenderTexture();

        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        // A prefab is an asset: it lives outside the scene and only Instantiate brings it in.
        public static GameObject Prefab(GameObject go)
        {
            objects.Remove(go);
            return go;
        }

        // Runs frames as the engine does: Start once before a script's first Update, then FixedUpdate,
        // Update and OnRenderImage, for the enabled scripts of active objects.
        public static void Run(int frames = 1, float deltaTime = 0.02f)
        {
            Time.deltaTime = Time.smoothDeltaTime = deltaTime;
            for (int i = 0; i < frames; i++)
            {
                List<MonoBehaviour> scripts = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
                bool Live(MonoBehaviour s) => !s.destroyed && s.enabled && s.gameObject.activeSelf;
                foreach (MonoBehaviour s in scripts.Where(Live).Where(s => !s.started))
                {
                    s.started = true;
                    s.Call("Start");
                }
                foreach (string message in new[] { "FixedUpdate", "Update", "OnRenderImage" })
                    foreach (MonoBehaviour s in scripts.Where(s => Live(s) && s.started))
                        s.Call(message, new RenderTexture(), screen);
            }
        }
    }
}
