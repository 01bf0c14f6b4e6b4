// Stand-in for the Unity engine's own part: the frame loop, plain 2D physics, timed destruction
// and scene loading, which the start drives one frame at a time.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        internal static Dictionary<GameObject, float> timers = new Dictionary<GameObject, float>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        // Start once before a behaviour's first Update, then Update, physics and the destroys due.
        public static void Frame()
        {
            List<MonoBehaviour> behaviours = Object.FindObjectsOfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.gameObject.activeSelf))
            {
                Call(behaviour, "Update");
            }
            Physics();
            foreach (GameObject obj in timers.Keys.ToList())
            {
                if ((timers[obj] -= Time.deltaTime) <= 0)
                {
                    timers.Remove(obj);
                    objects.Remove(obj);
                }
            }
            Input.keysDown.Clear();
            Input.mouseDown.Clear();
        }

        // Each body moves by velocity less its frozen axes. Colliders are boxes of one size; both
        // objects of a pair that begins to overlap, one at least with a body, hear of it.
        static void Physics()
        {
            foreach (Rigidbody2D rb in Object.FindObjectsOfType<Rigidbody2D>())
            {
                if ((rb.constraints & RigidbodyConstraints2D.FreezePositionX) == 0)
                {
                    rb.transform.position.x += rb.velocity.x * Time.deltaTime;
                }
                if ((rb.constraints & RigidbodyConstraints2D.FreezePositionY) == 0)
                {
                    rb.transform.position.y += rb.velocity.y * Time.deltaTime;
                }
            }
            Collider2D[] colliders = Object.FindObjectsOfType<Collider2D>();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            foreach (Collider2D a in colliders)
            {
                foreach (Collider2D b in colliders)
                {
                    Vector3 p = a.transform.position, q = b.transform.position;
                    if (a.gameObject == b.gameObject || Math.Abs(p.x - q.x) >= 1 || Math.Abs(p.y - q.y) >= 1
                        || a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null)
                    {
                        continue;
                    }
                    now.Add((a, b));
                    if (touching.Contains((a, b)))
                    {
                        continue;
                    }
                    foreach (MonoBehaviour behaviour in a.gameObject.GetComponents<MonoBehaviour>())
                    {
                        if (a.isTrigger || b.isTrigger)
                        {
                            Call(behaviour, "OnTriggerEnter2D", b);
                        }
                        else
                        {
                            Call(behaviour, "OnCollisionEnter2D", new Collision2D { collider = b });
                        }
                    }
                }
            }
            touching = now;
        }

        // The scripts declare their messages private, so they are found by reflection.
        static void Call(MonoBehaviour behaviour, string message, params object[] args)
        {
            behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, args);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Registered by the start: each scene's name and the code that builds its objects.
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string loaded;

        // Replaces every object of the scene; an unknown name throws.
        public static void LoadSceneAsync(string sceneName)
        {
            Action build = scenes[sceneName];
            Engine.objects.Clear();
            Engine.timers.Clear();
            loaded = sceneName;
            build();
        }
    }
}
