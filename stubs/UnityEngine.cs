// A stand-in for the Unity engine, which can't run here: the members that src/ calls, and Engine
// and SceneManager.scenes for the host in play/. Physics is plain boxes; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public static Vector2 zero, left = new Vector2(-1f, 0f);

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3 { x = v.x, y = v.y };
    }

    public struct Vector3
    {
        public float x, y;
    }

    public struct Quaternion
    {
        public static Quaternion identity;
    }

    public static class Mathf
    {
        public static float Repeat(float t, float length) => t - (float)Math.Floor(t / length) * length;
    }

    public static class Random
    {
        static System.Random random = new();

        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Time
    {
        public static float time, deltaTime = 0.02f;
    }

    public static class Input
    {
        // The host holds or lets go of space; wasSpace is what the frame before had.
        public static bool space, wasSpace;

        /// <summary>
        /// Only the space key is known here, and any other name gives false. Unity reads any named
        /// key.
        /// </summary>
        public static bool GetKey(string key) => key == "space" && space;
        public static bool GetKeyDown(string key) => GetKey(key) && !wasSpace;
        public static bool GetKeyUp(string key) => key == "space" && !space && wasSpace;
    }

    public static class Application
    {
        public static bool quit;

        /// <summary>
        /// In Unity, Quit ends the player. Here it only sets a flag, and frames keep running until
        /// the host checks it.
        /// </summary>
        public static void Quit() => quit = true;
    }

    public class Object
    {
        public string name;

        // The copy's components get Awake at once.
        public static GameObject Instantiate(GameObject original, Vector2 position, Quaternion rotation)
        {
            // Unlike Unity, children of the original are not copied, and references inside the
            // copied components that point at the original's objects are not remapped to the copy.
            GameObject copy = new GameObject(original.name);
            copy.transform.position = position;
            foreach (Component c in original.components)
            {
                Component clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            copy.Send("Awake");
            return copy;
        }

        /// <summary>
        /// Unity destroys at the end of the frame and takes children along. This stub removes the
        /// object at once, and children of a destroyed object stay in the scene.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Engine.objects.Remove(obj as GameObject);
            (obj as Component)?.gameObject.components.Remove((Component)obj);
        }
    }

    public class GameObject : Object
    {
        public string tag;
        public Transform transform = new();
        public List<Component> components = new();

        // A new object joins the loaded scene.
        public GameObject(string name)
        {
            this.name = name;
            transform.gameObject = this;
            Engine.objects.Add(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(g => g.tag == tag);

        public void Send(string message, params object[] args)
        {
            foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToArray())
            {
                m.Call(message, args);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        public bool enabled = true, started;

        // Calls the script's method of that name while the script and its object are live.
        public void Call(string message, params object[] args)
        {
            if (Engine.objects.Contains(gameObject) && gameObject.components.Contains(this))
            {
                GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
            }
        }
    }

    public class Transform : Component
    {
        Vector2 local;
        Transform above;

        // A child keeps its offset from its parent, so it moves with it.
        public Vector2 position
        {
            get => above == null ? local : above.position + local;
            set => local = above == null ? value : value - above.position;
        }

        public Transform parent
        {
            get => above;
            set
            {
                Vector2 world = position;
                above = value;
                position = world;
            }
        }

        public void Translate(Vector2 by) => position = position + by;
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public enum RigidbodyConstraints2D
    {
        None,
        FreezePositionX
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyConstraints2D constraints;
    }

    public class Collider2D : Component
    {
        public Vector2 size, offset;
        public bool isTrigger;
    }

    public static class Engine
    {
        public static List<GameObject> objects = new();
        static HashSet<(Collider2D, Collider2D)> touching = new();

        // Physics, Start and Update to enabled scripts, then a requested scene load.
        public static void Frame()
        {
            Time.time += Time.deltaTime;
            Physics();
            foreach (MonoBehaviour m in objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray())
            {
                if (m.enabled)
                {
                    if (!m.started)
                    {
                        m.started = true;
                        m.Call("Start");
                    }
                    m.Call("Update");
                }
            }
            Input.wasSpace = Input.space;
            if (SceneManager.next != null)
            {
                objects.Clear();
                SceneManager.current = SceneManager.next;
                SceneManager.next = null;
                SceneManager.scenes[SceneManager.current]();
                foreach (GameObject g in objects.ToArray())
                {
                    g.Send("Awake");
                }
            }
        }

        static void Physics()
        {
            List<Collider2D> boxes = objects.SelectMany(g => g.components.OfType<Collider2D>()).ToList();
            foreach (Collider2D own in boxes)
            {
                Rigidbody2D body = own.GetComponent<Rigidbody2D>();
                if (body != null)
                {
                    body.velocity.x = body.constraints == RigidbodyConstraints2D.FreezePositionX ? 0f : body.velocity.x;
                    body.velocity.y -= 9.81f * Time.deltaTime;
                    own.transform.Translate(body.velocity * Time.deltaTime);
                    // Falling into a solid box lands on its top.
                    foreach (Collider2D c in boxes.Where(c => c != own && !c.isTrigger && body.velocity.y <= 0f && Overlap(own, c)))
                    {
                        own.transform.position = new Vector2(own.transform.position.x, Center(c).y + (c.size.y + own.size.y) / 2f - own.offset.y);
                        body.velocity.y = 0f;
                    }
                }
            }

            // Trigger messages go to the scripts of both boxes.
            HashSet<(Collider2D, Collider2D)> now = new();
            for (int i = 0; i < boxes.Count; i++)
            {
                Collider2D a = boxes[i];
                foreach (Collider2D b in boxes.Skip(i + 1).Where(b => (a.isTrigger || b.isTrigger) && Overlap(a, b)))
                {
                    string message = touching.Remove((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                    now.Add((a, b));
                    a.gameObject.Send(message, b);
                    b.gameObject.Send(message, a);
                }
            }
            foreach ((Collider2D a, Collider2D b) in touching)
            {
                a.gameObject.Send("OnTriggerExit2D", b);
                b.gameObject.Send("OnTriggerExit2D", a);
            }
            touching = now;
        }

        static Vector2 Center(Collider2D c) => c.transform.position + c.offset;

        static bool Overlap(Collider2D a, Collider2D b)
        {
            Vector2 d = Center(a) - Center(b);
            return Math.Abs(d.x) * 2f < a.size.x + b.size.x && Math.Abs(d.y) * 2f < a.size.y + b.size.y;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The host registers each scene's builder.
        public static Dictionary<string, Action> scenes = new();
        public static string current, next;

        public static void LoadScene(string sceneName) => next = sceneName;
    }
}
