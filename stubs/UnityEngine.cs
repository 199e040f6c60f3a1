// Stand-in for the Unity engine's object model and player loop: objects, components, life cycle messages, coroutines and the host's frame call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string _name;
        internal bool _destroyed;

        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (Component c in Engine.Components())
            {
                if (c is T && c.gameObject.activeInHierarchy)
                    return (T)(Object)c;
            }
            return null;
        }

        public static GameObject Instantiate(GameObject original)
        {
            return Engine.Clone(original);
        }

        internal Object ShallowCopy()
        {
            return (Object)MemberwiseClone();
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a._destroyed;
            bool bNull = ReferenceEquals(b, null) || b._destroyed;
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        /// <summary>
        /// Any string is accepted as a tag here; Unity throws when a tag is set that is not defined
        /// in the project's tag list.
        /// </summary>
        public string tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            Engine._objects.Add(this);
            AddComponent<Transform>();
        }

        public Transform transform { get; internal set; }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        public bool activeInHierarchy
        {
            get { return _activeSelf && !_destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        [Obsolete("GameObject.active is obsolete. Use GameObject.SetActive(), GameObject.activeSelf or GameObject.activeInHierarchy.")]
        public bool active
        {
            get { return activeInHierarchy; }
            set { SetActive(value); }
        }

        public void SetActive(bool value)
        {
            if (value == _activeSelf)
                return;
            bool was = activeInHierarchy;
            _activeSelf = value;
            if (!was && activeInHierarchy)
                Engine.Activate(this);
            else if (was && !activeInHierarchy)
                Engine.Deactivate(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            if (c is Transform)
            {
                Transform t = c as Transform;
                if (transform != null)
                {
                    t._parent = transform._parent;
                    t._children = transform._children;
                    foreach (Transform child in t._children)
                        child._parent = t;
                    if (t._parent != null)
                        t._parent._children[t._parent._children.IndexOf(transform)] = t;
                    _components.Remove(transform);
                }
                transform = t;
            }
            _components.Add(c);
            Engine._components.Add(c);
            if (activeInHierarchy && c is MonoBehaviour)
                Engine.Wake((MonoBehaviour)(Component)c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in _components)
            {
                if (c is T)
                    return (T)(object)c;
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in _components)
            {
                if (c is T)
                    found.Add((T)(object)c);
            }
            return found.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            if (found != null)
                return found;
            foreach (Transform child in transform._children)
            {
                if (child.gameObject.activeInHierarchy)
                {
                    found = child.gameObject.GetComponentInChildren<T>();
                    if (found != null)
                        return found;
                }
            }
            return default(T);
        }

        /// <summary>
        /// A method name that no component has is ignored silently here; Unity's SendMessage with
        /// its default options logs a no-receiver error.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in _components.ToArray())
            {
                if (c is MonoBehaviour)
                    Engine.Send(c, methodName, value);
            }
        }

        /// <summary>
        /// Names are compared whole here, while Unity treats a name that contains '/' as a path
        /// through the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine._objects)
            {
                if (go.name == name && go.activeInHierarchy)
                    return go;
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual void OnCloned()
        {
        }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                    return;
                _enabled = value;
                if (this is MonoBehaviour && gameObject.activeInHierarchy && Engine._loaded)
                {
                    if (value)
                        Engine.Wake((MonoBehaviour)this);
                    else
                        Engine.Sleep((MonoBehaviour)this);
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool _awoken;
        internal bool _onEnabled;
        internal bool _started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Console.Error.WriteLine("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(this, routine);
            Engine._coroutines.Add(co);
            co.Step();
            return co;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
                routine._done = true;
        }

        internal override void OnCloned()
        {
            _awoken = false;
            _onEnabled = false;
            _started = false;
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour _owner;
        IEnumerator _routine;
        internal bool _done;
        internal int _frame;
        internal double _wake;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            _owner = owner;
            _routine = routine;
        }

        internal void Step()
        {
            if (_done)
                return;
            if (!_routine.MoveNext())
            {
                _done = true;
                return;
            }
            _frame = Engine._frame + 1;
            // Only WaitForSeconds delays by time here; any other yielded value, including a
            // Coroutine from StartCoroutine, resumes on the next frame, whereas Unity waits for a
            // yielded Coroutine to finish.
            WaitForSeconds wait = _routine.Current as WaitForSeconds;
            _wake = wait != null ? Engine._time + wait._seconds : 0;
        }
    }

    public sealed class WaitForSeconds
    {
        internal float _seconds;

        public WaitForSeconds(float seconds)
        {
            _seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The header text is dropped; Unity's HeaderAttribute keeps it in its header field.
        /// </summary>
        public HeaderAttribute(string header)
        {
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// position, localScale and rotation are plain fields here, so moving or scaling a parent
        /// leaves its children as they were. In Unity a child's world position follows its parent,
        /// and SetParent keeps the world position by default.
        /// </summary>
        public Vector3 position;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;
        internal Transform _parent;
        internal List<Transform> _children = new List<Transform>();

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value); }
        }

        public int childCount
        {
            get { return _children.Count; }
        }

        public Transform GetChild(int index)
        {
            return _children[index];
        }

        public void SetParent(Transform parent)
        {
            if (_parent != null)
                _parent._children.Remove(this);
            _parent = parent;
            if (parent != null)
                parent._children.Add(this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin;
        public Vector2 anchorMax;
        public Vector2 offsetMin;
        public Vector2 offsetMax;
    }

    /// <summary>
    /// The host's side of the player loop: scene load, frames of simulated time with their input, quit.
    /// </summary>
    public static class Engine
    {
        internal static List<GameObject> _objects = new List<GameObject>();
        internal static List<Component> _components = new List<Component>();
        internal static List<Coroutine> _coroutines = new List<Coroutine>();
        internal static bool _loaded;
        internal static int _frame;
        internal static double _time;
        static Dictionary<(Type, string, int), MethodInfo> _messages = new Dictionary<(Type, string, int), MethodInfo>();

        public static IEnumerable<GameObject> Objects
        {
            get { return _objects.FindAll(go => !go._destroyed); }
        }

        internal static IEnumerable<Component> Components()
        {
            foreach (Component c in _components.ToArray())
            {
                if (!c._destroyed)
                    yield return c;
            }
        }

        /// <summary>Loads the scene built so far: Awake and OnEnable on every active object.</summary>
        public static void Load()
        {
            _loaded = true;
            foreach (GameObject go in _objects.ToArray())
            {
                if (go.transform.parent == null && go.activeInHierarchy)
                    Activate(go);
            }
        }

        /// <summary>Runs one frame of deltaTime seconds; touch is this frame's mouse button 0 press.</summary>
        public static void Frame(float deltaTime, Vector3? touch = null, KeyCode key = KeyCode.None)
        {
            _frame++;
            _time += deltaTime;
            Time.deltaTime = deltaTime;
            Input._down = touch.HasValue;
            if (touch.HasValue)
                Input.mousePosition = touch.Value;
            Input._key = key;

            foreach (MonoBehaviour mb in Running())
            {
                if (!mb._started)
                {
                    mb._started = true;
                    Send(mb, "Start", null);
                }
            }
            Physics.Step();
            foreach (MonoBehaviour mb in Running())
            {
                if (mb._started && mb._onEnabled)
                    Send(mb, "Update", null);
            }
            foreach (Coroutine co in _coroutines.ToArray())
            {
                if (!co._done && _frame >= co._frame && _time + 1e-6 >= co._wake)
                    co.Step();
            }
            _coroutines.RemoveAll(co => co._done);
            Input._down = false;
            Input._key = KeyCode.None;
        }

        /// <summary>Runs frames of step seconds until seconds of simulated time have passed.</summary>
        public static void Run(float seconds, float step = 0.05f)
        {
            for (float t = 0; t + 1e-4f < seconds; t += step)
                Frame(step);
        }

        public static void Quit()
        {
            foreach (Component c in Components())
            {
                if (c is MonoBehaviour)
                    Send(c, "OnApplicationQuit", null);
            }
            PlayerPrefs.Save();
        }

        /// <summary>Destroys every object, as a scene unload or a new start of the program would: OnDisable, then OnDestroy.</summary>
        public static void Reset()
        {
            foreach (GameObject go in _objects.ToArray())
            {
                if (go.transform.parent == null && go.activeInHierarchy)
                    Deactivate(go);
            }
            foreach (Component c in Components())
            {
                if (c is MonoBehaviour && ((MonoBehaviour)c)._awoken)
                    Send(c, "OnDestroy", null);
            }
            foreach (GameObject go in _objects)
            {
                go._destroyed = true;
                foreach (Component c in go._components)
                    c._destroyed = true;
            }
            _objects.Clear();
            _components.Clear();
            _coroutines.Clear();
            _loaded = false;
        }

        static List<MonoBehaviour> Running()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (Component c in Components())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && mb.enabled && mb._onEnabled && mb.gameObject.activeInHierarchy)
                    list.Add(mb);
            }
            return list;
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (!_loaded)
                return;
            if (!mb._awoken)
            {
                mb._awoken = true;
                Send(mb, "Awake", null);
            }
            if (mb.enabled && !mb._onEnabled && mb.gameObject.activeInHierarchy)
            {
                mb._onEnabled = true;
                Send(mb, "OnEnable", null);
            }
        }

        internal static void Sleep(MonoBehaviour mb)
        {
            if (mb._onEnabled)
            {
                mb._onEnabled = false;
                Send(mb, "OnDisable", null);
            }
        }

        internal static void Activate(GameObject go)
        {
            if (!_loaded)
                return;
            foreach (Component c in go._components.ToArray())
            {
                if (!go.activeInHierarchy)
                    return;
                if (c is MonoBehaviour)
                    Wake((MonoBehaviour)c);
            }
            foreach (Transform child in go.transform._children.ToArray())
            {
                if (child.gameObject.activeInHierarchy)
                    Activate(child.gameObject);
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go._components.ToArray())
            {
                if (c is Collider)
                    ((Collider)c).Untouch();
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null)
                    continue;
                Sleep(mb);
                foreach (Coroutine co in _coroutines)
                {
                    if (co._owner == mb)
                        co._done = true;
                }
            }
            foreach (Transform child in go.transform._children.ToArray())
            {
                if (child.gameObject.activeSelf)
                    Deactivate(child.gameObject);
            }
        }

        /// <summary>Calls the named message (private ones too) if the component's class has it.</summary>
        internal static void Send(Component c, string message, object arg)
        {
            Type type = c.GetType();
            int count = arg == null ? 0 : 1;
            (Type, string, int) key = (type, message, count);
            MethodInfo method;
            if (!_messages.TryGetValue(key, out method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == message && m.GetParameters().Length == count)
                            method = m;
                    }
                }
                _messages[key] = method;
            }
            if (method == null)
                return;
            try
            {
                method.Invoke(c, count == 0 ? null : new object[] { arg });
            }
            catch (TargetInvocationException e)
            {
                // A message that throws ends the whole calling Frame or Load here with the
                // script's own exception; Unity logs the exception and goes on calling the other
                // scripts.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        /// <summary>Copies an object with its children and components; references into the original point into the copy.</summary>
        internal static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(original, null, map);
            foreach (Object o in map.Values)
            {
                for (Type t = o.GetType(); t != typeof(Object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = f.GetValue(o);
                        Object mapped;
                        if (value is Object && map.TryGetValue((Object)value, out mapped))
                            f.SetValue(o, mapped);
                        else if (value is Events.UnityEventBase)
                            f.SetValue(o, ((Events.UnityEventBase)value).Copy());
                    }
                }
            }
            if (copy.activeInHierarchy)
                Activate(copy);
            return copy;
        }

        static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(parent == null ? original.name + "(Clone)" : original.name);
            go.tag = original.tag;
            go._components.Clear();
            _components.Remove(go.transform);
            map[original] = go;
            foreach (Component c in original._components)
            {
                Component copy = (Component)c.ShallowCopy();
                copy.gameObject = go;
                copy.OnCloned();
                go._components.Add(copy);
                _components.Add(copy);
                map[c] = copy;
                if (c == original.transform)
                {
                    go.transform = (Transform)copy;
                    go.transform._children = new List<Transform>();
                    go.transform._parent = null;
                }
            }
            go.transform.SetParent(parent);
            go._activeSelf = original._activeSelf;
            foreach (Transform child in original.transform._children)
                CloneTree(child.gameObject, go.transform, map);
            return go;
        }
    }
}
