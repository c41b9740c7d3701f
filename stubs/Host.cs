// Stand-in for the Unity engine's player loop: the host-only calls (run a frame, press a key, make a
// placeholder prefab, report contacts, build a scene) and the message plumbing behind them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>
        /// Builds the named scene's objects, as Unity's scene file would.
        /// </summary>
        public static Action<string> SceneBuilder;

        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static bool loading;
        internal static int frames;
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        public static GameObject[] Objects()
        {
            return scene.ToArray();
        }

        public static void Press(KeyCode key)
        {
            keys.Add(key);
        }

        /// <summary>
        /// An asset: outside the scene, so it is not found, Awaked, updated or unloaded.
        /// </summary>
        public static GameObject Prefab(string name)
        {
            GameObject prefab = new GameObject(name);
            scene.Remove(prefab);
            return prefab;
        }

        public static void Collide(GameObject body, GameObject other)
        {
            body.Send("OnCollisionEnter", new object[] { new Collision { gameObject = other } }, false);
        }

        public static void Touch(GameObject a, GameObject b)
        {
            a.Send("OnTriggerEnter", new object[] { new Collider { gameObject = b } }, false);
            b.Send("OnTriggerEnter", new object[] { new Collider { gameObject = a } }, false);
        }

        public static void Frame()
        {
            frames++;
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>())
            {
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>())
            {
                Call(behaviour, "Update");
            }
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>())
            {
                behaviour.Tick();
            }
            foreach (Rigidbody body in Live<Rigidbody>())
            {
                body.Step();
            }
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>())
            {
                Call(behaviour, "OnGUI");
            }
            keys.Clear();
        }

        internal static IEnumerable<T> Live<T>() where T : Component
        {
            foreach (GameObject gameObject in scene.ToArray())
            {
                foreach (Component component in gameObject.components.ToArray())
                {
                    if (component is T live && !component.destroyed)
                    {
                        yield return live;
                    }
                }
            }
        }

        internal static void AwakeAll()
        {
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>())
            {
                if (!behaviour.awoken)
                {
                    behaviour.awoken = true;
                    Call(behaviour, "Awake");
                }
            }
        }

        public static int FramesIn(float seconds)
        {
            return (int)Math.Round(seconds / Time.deltaTime);
        }

        /// <summary>
        /// Finds a method of any access, on the type or a base type, by name and parameter count.
        /// </summary>
        internal static MethodInfo Find(Type type, string name, int count)
        {
            string key = type.FullName + "." + name + "/" + count;
            if (!methods.TryGetValue(key, out MethodInfo found))
            {
                for (Type owner = type; owner != null && found == null; owner = owner.BaseType)
                {
                    found = owner.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(method => method.Name == name && method.GetParameters().Length == count);
                }
                methods[key] = found;
            }
            return found;
        }

        /// <summary>
        /// Calls the named method if the target has it, converting numbers to the parameter's type.
        /// An exception is logged and play goes on, as in Unity.
        /// </summary>
        internal static bool Call(Component target, string name, params object[] args)
        {
            MethodInfo method = target.destroyed ? null : Find(target.GetType(), name, args.Length);
            if (method == null)
            {
                return false;
            }
            ParameterInfo[] parameters = method.GetParameters();
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] is IConvertible && parameters[i].ParameterType.IsPrimitive)
                {
                    args[i] = Convert.ChangeType(args[i], parameters[i].ParameterType);
                }
            }
            try
            {
                method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
            return true;
        }

        internal static bool Step(IEnumerator routine)
        {
            try
            {
                return routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                return false;
            }
        }
    }
}
