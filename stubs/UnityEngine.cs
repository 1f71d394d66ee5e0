// Stand-in for the Unity engine, which can't be had here: the members the scripts call, and a few the example uses as the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static void Destroy(Object obj)
        {
            // Removes the object at once, whereas Unity destroys it at the end of the frame.
            GameObject.all.Remove(obj as GameObject);
            Console.WriteLine("Destroyed " + obj.name);
        }
    }

    public class GameObject : Object
    {
        public static readonly List<GameObject> all = new List<GameObject>();
        public string tag;
        private readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
        }

        public static GameObject FindGameObjectWithTag(string tag) => all.Find(o => o.tag == tag);

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => (T)(object)components.Find(c => c is T);

        public void SetActive(bool value) => Console.WriteLine(name + " active: " + value);

        /// <summary>
        /// A message that no component has a method for is silently ignored here, whereas Unity by
        /// default logs an error.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var component in components)
            {
                var method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                method?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        private class Routine
        {
            public MonoBehaviour owner;
            public string name;
            public IEnumerator steps;
            public float due;
        }

        private static readonly List<Routine> running = new List<Routine>();
        public static float time;

        public void StartCoroutine(string methodName)
        {
            var steps = (IEnumerator)GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null);
            Step(new Routine { owner = this, name = methodName, steps = steps });
        }

        public void StopCoroutine(string methodName) => running.RemoveAll(r => r.owner == this && r.name == methodName);

        public static void StopAll() => running.Clear();

        public static void RunUntil(float end)
        {
            while (SceneManagement.SceneManager.requested == null)
            {
                var next = running.Find(r => r.due <= end + 0.0001f);
                if (next == null)
                {
                    time = end;
                    return;
                }
                running.ForEach(r => next = r.due < next.due ? r : next);
                time = Math.Max(time, next.due);
                Step(next);
            }
        }

        private static void Step(Routine routine)
        {
            running.Remove(routine);
            if (routine.steps.MoveNext())
            {
                // Any yielded value other than WaitForSeconds resumes with no delay, whereas Unity
                // waits for the next frame.
                routine.due = time + (routine.steps.Current is WaitForSeconds wait ? wait.seconds : 0);
                running.Add(routine);
            }
        }
    }

    public class Animator : Component
    {
        public void SetTrigger(string name) => Console.WriteLine("Animator trigger " + name);
    }

    public class Collision2D
    {
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => ints.GetValueOrDefault(key);

        public static void SetInt(string key, int value) => ints[key] = value;

        public static void DeleteAll() => ints.Clear();
    }

    public static class AudioListener
    {
        public static float volume
        {
            set => Console.WriteLine("Volume " + value);
        }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Gives a new random value each run, unlike Unity's identifier, which stays the same on a
        /// device.
        /// </summary>
        public static readonly string deviceUniqueIdentifier = Guid.NewGuid().ToString();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static int? requested;

        public static void LoadScene(int sceneBuildIndex)
        {
            Console.WriteLine("Scene " + sceneBuildIndex + " loaded");
            // Only records the request for the host to apply, whereas Unity loads the scene
            // itself.
            requested = sceneBuildIndex;
        }
    }
}
