// Stands in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement,
// UnityEngine.SocialPlatforms) and its Android bridge, which only the phone's Unity player has: just
// the members that src/ and the example call. No renderer and no Java run here. The host (example/)
// runs the frames and plays the phone's side of the Android bridge through Host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class Object
    {
        internal bool mDestroyed;

        static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.mDestroyed; }

        // As in Unity, a destroyed object reads as false and compares equal to null.
        public static implicit operator bool(Object o) { return Alive(o); }
        public static bool operator ==(Object a, Object b) { return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true; }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return base.Equals(o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static void DontDestroyOnLoad(GameObject target) { target.mKeep = true; }
        /// <summary>
        /// Destroy takes effect at once in this stub, while Unity defers destruction until after
        /// the current frame's update loop.
        /// </summary>
        public static void Destroy(Object obj) { obj.Kill(); }
        public static void DestroyImmediate(Object obj) { obj.Kill(); }
        internal virtual void Kill() { mDestroyed = true; }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            // Components on inactive GameObjects are returned here too, while Unity's
            // FindObjectsOfType skips inactive objects by default.
            return GameObject.all.SelectMany(go => go.mComponents).OfType<T>().Where(Alive).ToArray();
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> mComponents = new List<Component>();
        internal bool mKeep;
        public string name;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name) { this.name = name; all.Add(this); }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            mComponents.Add(component);
            // Awake runs at once even on an inactive GameObject in this stub, while Unity waits
            // until the object first becomes active.
            component.Run("Awake");
            return component;
        }

        public T GetComponent<T>() where T : Component { return mComponents.OfType<T>().FirstOrDefault(); }
        public void SetActive(bool value) { activeSelf = value; }
        public void SendMessage(string methodName) { Send(methodName, new object[0]); }
        public void SendMessage(string methodName, object value) { Send(methodName, new object[] { value }); }

        void Send(string methodName, object[] args)
        {
            bool received = false;
            foreach (Component component in mComponents.ToArray())
            {
                received |= component.Run(methodName, args);
            }
            if (!received)
            {
                Debug.Log("SendMessage " + methodName + " has no receiver!");
            }
        }

        internal override void Kill()
        {
            base.Kill();
            mComponents.ForEach(component => component.Kill());
            all.Remove(this);
        }
    }

    public class Component : Object
    {
        internal bool mStarted;
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

        // Runs this component's method of that name, public or not, as Unity's messages do.
        internal bool Run(string methodName, params object[] args)
        {
            MethodInfo method = GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
            if (null == method || !this)
            {
                return false;
            }
            method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
            return true;
        }
    }

    public class MonoBehaviour : Component { }

    /// <summary>
    /// The host's side of the engine: it runs the frames and plays the phone, which answers each
    /// Android bridge call (the Java object it wraps, the method or field, the arguments).
    /// </summary>
    public static class Host
    {
        public static Func<object, string, object[], object> device;

        public static void RunFrame(KeyCode key)
        {
            Input.mKey = key;
            foreach (Component component in Object.FindObjectsOfType<Component>())
            {
                // Start runs here for components on inactive GameObjects too, such as the
                // SceneLoader, while Unity starts only active, enabled components.
                if (component && !component.mStarted)
                {
                    component.mStarted = true;
                    component.Run("Start");
                }
            }
            foreach (Component component in Object.FindObjectsOfType<Component>())
            {
                if (component && component.gameObject.activeSelf)
                {
                    component.Run("Update");
                }
            }
            Input.mKey = KeyCode.None;
        }
    }

    public enum KeyCode { None, Escape, Home }

    public static class Input
    {
        // The host's key reads as pressed and released within its one frame.
        internal static KeyCode mKey;
        public static bool GetKeyDown(KeyCode key) { return key == mKey; }
        public static bool GetKeyUp(KeyCode key) { return key == mKey; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public enum RuntimePlatform { Android }
    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static event Action quitting;

        /// <summary>
        /// The platform is always Android in this stub, while Unity reports the platform the player
        /// actually runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        public static NetworkReachability internetReachability
        {
            get { return NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
        }

        public static string persistentDataPath
        {
            get { return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "UModule")).FullName; }
        }

        /// <summary>
        /// Quit here only raises quitting, and the program goes on until the host reads its flag,
        /// while Unity's Quit ends the player.
        /// </summary>
        public static void Quit() { quitting?.Invoke(); }
    }

    public static class ScreenCapture
    {
        // There is no renderer: the screenshot is a blank 1 by 1 PNG placeholder.
        public static void CaptureScreenshot(string filename)
        {
            File.WriteAllBytes(filename, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAAAAAA6fptVAAAACklEQVR4nGNgAAAAAgABSK+kcQAAAABJRU5ErkJggg=="));
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        // Serves the text files of the main code's Resources folder, copied beside the program.
        public static T Load<T>(string path) where T : Object
        {
            string[] files = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), path + ".*");
            // Only text files load here, as a TextAsset, and any other requested type gives null,
            // while Unity loads any asset type.
            return 0 == files.Length ? null : new TextAsset { text = File.ReadAllText(files[0]) } as T;
        }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true }); }
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height) { }
    }

    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite(); }
    }

    public struct Rect
    {
        public Rect(float x, float y, float width, float height) { }
    }

    public struct Vector2
    {
        public Vector2(float x, float y) { }
    }

    /// <summary>
    /// A Java object on the phone. Each call prints class.method(args) and is answered by Host.device;
    /// without one, by the type's default. An AndroidJavaObject result wraps the device's answer and
    /// is named by the call that made it, so chained calls go on.
    /// </summary>
    public class AndroidJavaObject
    {
        string mClassName;
        object mObject;

        public AndroidJavaObject(string className, params object[] args) { mClassName = className; }

        public void Call(string methodName, params object[] args) { Ask(methodName, args); }
        public T Call<T>(string methodName, params object[] args) { return Answer<T>(methodName, args); }
        public void CallStatic(string methodName, params object[] args) { Ask(methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return Answer<T>(methodName, args); }
        public T Get<T>(string fieldName) { return Answer<T>(fieldName, new object[0]); }
        public T GetStatic<T>(string fieldName) { return Answer<T>(fieldName, new object[0]); }
        public object GetRawObject() { return mObject; }
        public override string ToString() { return mClassName; }

        T Answer<T>(string name, object[] args)
        {
            object answer = Ask(name, args);
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)new AndroidJavaObject(Line(name, args)) { mObject = answer };
            }
            return null == answer ? default(T) : (T)answer;
        }

        object Ask(string name, object[] args)
        {
            Debug.Log(Line(name, args));
            object[] values = args.Select(arg => arg is AndroidJavaObject obj ? obj.mObject : arg).ToArray();
            return null == Host.device ? null : Host.device(mObject, name, values);
        }

        string Line(string name, object[] args)
        {
            return mClassName + "." + name + "(" + string.Join(", ", args.Select(arg => arg is Array items ? "[" + string.Join(", ", items.Cast<object>()) + "]" : arg)) + ")";
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public class AndroidJavaProxy
    {
        string mInterface;

        public AndroidJavaProxy(string javaInterface) { mInterface = javaInterface; }

        public override string ToString() { return mInterface; }

        // Java calls a proxy by name: the C# method of that name whose parameters fit args runs.
        public virtual object Invoke(string methodName, object[] args)
        {
            MethodInfo method = GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).First(m =>
            {
                ParameterInfo[] ps = m.GetParameters();
                return m.Name == methodName && ps.Length == args.Length
                    && ps.Select((p, i) => null == args[i] ? !p.ParameterType.IsValueType : p.ParameterType.IsInstanceOfType(args[i])).All(fits => fits);
            });
            return method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public static class AndroidJNIHelper
    {
        public static T ConvertFromJNIArray<T>(object array) { return (T)array; }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = string.Empty;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static Scene mActive;

        public static Scene GetActiveScene() { return mActive; }

        // Destroys every object not kept by DontDestroyOnLoad; the host then builds the new scene.
        public static void LoadScene(string sceneName)
        {
            foreach (GameObject go in GameObject.all.ToArray())
            {
                if (!go.mKeep)
                {
                    Object.Destroy(go);
                }
            }
            // The new scene becomes active at once in this stub, while Unity's LoadScene completes
            // in the next frame.
            mActive.name = sceneName;
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string id { get; }
        string userName { get; }
        Texture2D image { get; }
    }

    public interface IScore
    {
        string userID { get; }
        long value { get; }
        int rank { get; }
    }
}
