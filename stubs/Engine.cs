// Stand-in for the rest of the Unity engine that the game calls: scene loading, time, input, log,
// math types, and parts that hold their state but draw, sound and simulate nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public static class Application
    {
        public static string dataPath { get; set; }
        public static string loadedLevelName { get; private set; }

        // Scenes are numbered in the order they first load, standing in for the build settings.
        static readonly List<string> levels = new List<string>();

        /// <summary>
        /// Unloads all but DontDestroyOnLoad objects, builds the scene, Awakes it whole,
        /// then sends OnLevelWasLoaded.
        /// </summary>
        public static void LoadLevel(string name)
        {
            foreach (GameObject gameObject in Host.Objects())
            {
                if (!gameObject.Kept())
                {
                    Object.Destroy(gameObject);
                }
            }
            loadedLevelName = name;
            Host.loading = true;
            Host.SceneBuilder(name);
            Host.loading = false;
            Host.AwakeAll();
            if (!levels.Contains(name))
            {
                levels.Add(name);
            }
            foreach (MonoBehaviour behaviour in Host.Live<MonoBehaviour>())
            {
                Host.Call(behaviour, "OnLevelWasLoaded", levels.IndexOf(name));
            }
        }
    }

    public static class Time
    {
        public static float deltaTime
        {
            // Fixed at 0.02 s in this stub; in Unity it is the real time of the last frame.
            get { return 0.02f; }
        }
    }

    public enum KeyCode
    {
        UpArrow,
        DownArrow,
        RightArrow
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return Host.keys.Contains(key);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + message);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Math.Clamp(t, 0f, 1f);
        }
    }

    public static class Resources
    {
        /// <summary>
        /// Does nothing in this stub; Unity's frees unreferenced assets and returns an
        /// AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets()
        {
        }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1280 by 720 in this stub, whereas Unity reports the actual screen size.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 down { get { return new Vector3(0, -1, 0); } }
        public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public override string ToString()
        {
            return string.Format("({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
        }
    }

    /// <summary>
    /// Keeps its Euler angles as they are given.
    /// </summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion identity
        {
            get { return new Quaternion(); }
        }

        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { eulerAngles = new Vector3(x, y, z) };
        }

        public override string ToString()
        {
            return eulerAngles.ToString();
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red { get { return new Color(1, 0, 0, 1); } }
        public static Color white { get { return new Color(1, 1, 1, 1); } }

        public override string ToString()
        {
            return string.Format("RGBA({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", r, g, b, a);
        }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public class SerializeField : Attribute
    {
    }

    public class ExecuteInEditMode : Attribute
    {
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type)
        {
        }
    }

    public abstract class PropertyAttribute : Attribute
    {
    }

    public enum RigidbodyConstraints
    {
        None
    }

    /// <summary>
    /// Mass 1, a 0.02 s force step; no contacts and no rotation are simulated.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        public RigidbodyConstraints constraints;

        public void AddForce(Vector3 force)
        {
            velocity += force * Time.deltaTime;
        }

        public void AddTorque(float x, float y, float z)
        {
        }

        internal void Step()
        {
            if (useGravity)
            {
                velocity += Vector3.down * (9.81f * Time.deltaTime);
            }
            transform.position += velocity * Time.deltaTime;
        }
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;
        public Material material = new Material();
    }

    /// <summary>
    /// Plays on awake, as Unity's default is.
    /// </summary>
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; } = true;

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Light : Behaviour
    {
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }

    public class Collider : Component
    {
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    public enum TextureFormat
    {
        RGB24
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
        }

        /// <summary>
        /// Copies nothing in this stub; Unity reads screen pixels into the texture. SetPixel and
        /// Apply likewise leave no pixels.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
        }

        public void SetPixel(int x, int y, Color color)
        {
        }

        public void Apply()
        {
        }
    }

    public static class GUI
    {
        public static Color color = Color.white;

        public static void DrawTexture(Rect position, Texture2D image)
        {
        }
    }

    /// <summary>
    /// Reads file:// URLs and jar:file://PACKAGE!/ENTRY, an entry of a zip package as on Android.
    /// </summary>
    public class WWW
    {
        public string text { get; private set; }

        public WWW(string url)
        {
            if (url.StartsWith("jar:file://"))
            {
                string[] parts = url.Substring("jar:file://".Length).Split('!');
                using (ZipArchive package = ZipFile.OpenRead(parts[0]))
                using (StreamReader reader = new StreamReader(package.GetEntry(parts[1].TrimStart('/')).Open()))
                {
                    text = reader.ReadToEnd();
                }
            }
            else
            {
                text = File.ReadAllText(url.Substring("file://".Length));
            }
        }
    }
}
