// Stand-in for the Unity engine: what the game calls, and the frame loop. Android calls are printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        LinuxPlayer,
        WindowsEditor,
        Android
    }

    public enum KeyCode
    {
        Escape
    }

    public class Object
    {
        /// <summary>
        /// Casts to Component, so passing a GameObject throws in this stub; Unity's
        /// DestroyImmediate destroys GameObjects as well.
        /// </summary>
        public static void DestroyImmediate(Object obj)
        {
            Component component = (Component)obj;
            component.gameObject.components.Remove(component);
        }

        public static void DontDestroyOnLoad(Object target)
        {
        }
    }

    public class GameObject : Object
    {
        public string name;
        public Transform transform;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.scene.Add(this);
        }

        /// <summary>
        /// Calls Awake at once as Unity does, but this stub never calls Start, which Unity calls
        /// before the first Update.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            (component as MonoBehaviour)?.Message("Awake", null);
            return component;
        }

        // As Android's UnitySendMessage: the text is converted to the parameter's type.
        public void SendMessage(string methodName, object value = null)
        {
            // A method that no component has is silently skipped here; Unity's SendMessage logs an
            // error by default when nothing receives it.
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                behaviour.Message(methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }
    }

    public class Transform : Component
    {
    }

    public class MonoBehaviour : Component
    {
        private List<IEnumerator> _coroutines = new List<IEnumerator>();

        /// <summary>
        /// Every yielded value waits exactly one frame in this stub, whatever it is; Unity honours
        /// WaitForSeconds and other yield instructions, and returns a Coroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                _coroutines.Add(routine);
            }
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            StartCoroutine(Repeat(methodName, Time.realtimeSinceStartup + time, repeatRate));
        }

        private IEnumerator Repeat(string methodName, float next, float repeatRate)
        {
            while (true)
            {
                for (; next <= Time.realtimeSinceStartup; next += repeatRate)
                {
                    Message(methodName, null);
                }
                yield return null;
            }
        }

        // Private methods too; an exception is logged.
        internal void Message(string method, object value)
        {
            foreach (MethodInfo info in GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                ParameterInfo[] parameters = info.GetParameters();
                if (info.Name == method && parameters.Length == (value == null ? 0 : 1))
                {
                    try
                    {
                        info.Invoke(this, value == null ? null : new[] { Convert.ChangeType(value, parameters[0].ParameterType) });
                    }
                    catch (Exception e)
                    {
                        Debug.Log(e.InnerException ?? e);
                    }
                }
            }
        }

        internal void StepCoroutines()
        {
            foreach (IEnumerator routine in _coroutines.ToList())
            {
                if (!routine.MoveNext())
                {
                    _coroutines.Remove(routine);
                }
            }
        }
    }

    // The engine's frame loop.
    public static class Engine
    {
        public static List<GameObject> scene = new List<GameObject>();
        internal static bool quitting;

        // After Application.Quit(), calls OnApplicationQuit once and empties the scene.
        public static void RunFrame()
        {
            Time.realtimeSinceStartup += 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
            List<GameObject> objects = scene.ToList();
            objects.ForEach(o => o.SendMessage("Update"));
            foreach (MonoBehaviour behaviour in objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList())
            {
                behaviour.StepCoroutines();
            }
            Input.keyDown = null;
            if (quitting)
            {
                quitting = false;
                scene.ForEach(o => o.SendMessage("OnApplicationQuit"));
                scene.Clear();
            }
        }
    }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static int targetFrameRate = -1;
        public static string persistentDataPath = Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Game")).FullName;
        public static string streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

        public static void Quit()
        {
            Engine.quitting = true;
        }
    }

    public static class Input
    {
        public static KeyCode? keyDown;

        public static bool GetKeyDown(KeyCode key)
        {
            return keyDown == key;
        }
    }

    public static class Time
    {
        /// <summary>
        /// A public field that RunFrame advances by one frame's time; Unity's is read-only and
        /// follows the real clock.
        /// </summary>
        public static float realtimeSinceStartup;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class AndroidJavaObject
    {
        public static List<string> calls = new List<string>();
        protected string name;

        public AndroidJavaObject(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// Only records and prints the call; Unity invokes the Java method through JNI.
        /// </summary>
        public void Call(string methodName, params object[] args)
        {
            string call = name + "." + methodName + "(" + string.Join(", ", args) + ")";
            calls.Add(call);
            Console.WriteLine("[Android] " + call);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return (T)(object)new AndroidJavaObject(name);
        }

        public T GetStatic<T>(string fieldName)
        {
            return (T)(object)new AndroidJavaObject(name + "." + fieldName);
        }
    }
}
