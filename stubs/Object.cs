// Stand-in for the Unity engine's objects and components: plain objects, no rendering, no editor.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>
        /// As in Unity, a destroyed object compares equal to null.
        /// </summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aGone = a is null || a.destroyed;
            bool bGone = b is null || b.destroyed;
            return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // The original is cast to GameObject, so a component given here throws an
            // InvalidCastException in this stub. Unity accepts a component and returns a copy of
            // it.
            GameObject clone = ((GameObject)original).Clone(null);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            Host.AwakeAll();
            return clone;
        }

        /// <summary>
        /// Destruction happens at once in this stub, so the object compares equal to null right
        /// after the call. Unity delays it to the end of the current frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                foreach (Transform child in gameObject.transform.children.ToArray())
                {
                    Destroy(child.gameObject);
                }
                gameObject.transform.parent = null;
                Host.scene.Remove(gameObject);
                foreach (Component component in gameObject.components)
                {
                    component.destroyed = true;
                }
            }
            else if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
            }
            if (!(obj is null))
            {
                obj.destroyed = true;
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject gameObject = target as GameObject ?? ((Component)target).gameObject;
            gameObject.kept = true;
        }

        public static Object FindObjectOfType(System.Type type)
        {
            return Host.Live<Component>().FirstOrDefault(type.IsInstanceOfType);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool kept;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            Host.scene.Add(this);
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (!Host.loading && Host.scene.Contains(this))
            {
                Host.AwakeAll();
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponents<T>().Concat(transform.children.SelectMany(child => child.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        public void SendMessage(string methodName)
        {
            Send(methodName, new object[0], true);
        }

        public void SendMessage(string methodName, object value)
        {
            Send(methodName, new[] { value }, true);
        }

        internal void Send(string methodName, object[] args, bool requireReceiver)
        {
            bool received = false;
            foreach (Component component in components.ToArray())
            {
                received |= Host.Call(component, methodName, args);
            }
            if (!received && requireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public static GameObject Find(string name)
        {
            // Matches the whole name only in this stub; Unity also accepts a path through parents,
            // such as "Parent/Child".
            return Host.scene.FirstOrDefault(gameObject => gameObject.name == name);
        }

        public static GameObject FindWithTag(string tag)
        {
            return Host.scene.FirstOrDefault(gameObject => gameObject.tag == tag);
        }

        internal bool Kept()
        {
            return kept || (!(transform.parent is null) && transform.parent.gameObject.Kept());
        }

        internal GameObject Clone(Transform parent)
        {
            GameObject copy = new GameObject(parent is null ? name + "(Clone)" : name);
            copy.tag = tag;
            copy.transform.position = transform.position;
            copy.transform.rotation = transform.rotation;
            copy.transform.parent = parent;
            foreach (Component component in components.Skip(1))
            {
                copy.components.Add(component.CloneTo(copy));
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Clone(copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return gameObject.GetComponents<T>();
        }

        internal virtual Component CloneTo(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        List<Pending> pending = new List<Pending>();

        /// <summary>
        /// A due Invoke (Routine null) or a running coroutine, which steps once a frame.
        /// </summary>
        class Pending
        {
            public string Method;
            public IEnumerator Routine;
            public int Due;
            public int Every;
        }

        public void StartCoroutine(string methodName)
        {
            StartCoroutine((IEnumerator)Host.Find(GetType(), methodName, 0).Invoke(this, null));
        }

        public void StartCoroutine(IEnumerator routine)
        {
            if (Host.Step(routine))
            {
                pending.Add(new Pending { Routine = routine, Due = Host.frames + 1, Every = 1 });
            }
        }

        public void Invoke(string methodName, float time)
        {
            InvokeRepeating(methodName, time, 0f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            pending.Add(new Pending { Method = methodName, Due = Host.frames + Host.FramesIn(time), Every = Host.FramesIn(repeatRate) });
        }

        internal void Tick()
        {
            foreach (Pending due in pending.ToArray())
            {
                if (destroyed || due.Due > Host.frames)
                {
                    continue;
                }
                bool again = due.Routine == null ? Host.Call(this, due.Method) && due.Every > 0 : Host.Step(due.Routine);
                if (again)
                {
                    due.Due += due.Every;
                }
                else
                {
                    pending.Remove(due);
                }
            }
        }

        internal override Component CloneTo(GameObject owner)
        {
            MonoBehaviour copy = (MonoBehaviour)base.CloneTo(owner);
            copy.awoken = false;
            copy.started = false;
            copy.pending = new List<Pending>();
            return copy;
        }
    }

    public class Transform : Component
    {
        Vector3 local;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            // Only the parent's position is added in this stub. Unity also applies the parent's
            // rotation and scale to the local position.
            get { return parentTransform is null ? local : parentTransform.position + local; }
            set { local = parentTransform is null ? value : value - parentTransform.position; }
        }

        /// <summary>
        /// Keeps the world position, as Unity does; a child then moves with its parent.
        /// </summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                if (!(parentTransform is null))
                {
                    parentTransform.children.Remove(this);
                }
                parentTransform = value;
                if (!(value is null))
                {
                    value.children.Add(this);
                }
                position = world;
            }
        }
    }
}
