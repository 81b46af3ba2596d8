/*
 * Stand-in for the Unity engine (not Unity's code): the frame loop, scenes, messages, cloning and
 * coroutines, with the small driver API that a host program (the example or the tests) calls in
 * place of the Unity player.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        static List<GameObject> s_Objects = new List<GameObject>();
        static List<Object> s_ToDestroy = new List<Object>();
        static List<(string name, Action build)> s_Scenes = new List<(string, Action)>();
        static Dictionary<string, Object> s_Resources = new Dictionary<string, Object>();
        static Dictionary<string, int> s_Layers = new Dictionary<string, int>();
        static List<(MonoBehaviour owner, IEnumerator routine, float wakeTime)> s_Coroutines = new List<(MonoBehaviour, IEnumerator, float)>();
        static HashSet<KeyCode> s_Held = new HashSet<KeyCode>(), s_HeldBefore = new HashSet<KeyCode>();
        static Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();
        static int s_PendingScene = -1;
        static AsyncOperation s_PendingAsync;
        static int s_Building;
        static bool s_BuildingPrefab;
        static float s_FixedAccumulator;

        internal static List<string> s_GuiLabels = new List<string>();
        internal static HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
        internal static bool IsHeld(KeyCode a_Key) { return s_HeldBefore.Contains(a_Key); }
        internal static Scene s_ActiveScene;
        internal static bool s_QuitRequested;

        /// <summary>Where Debug.Log writes; standard output unless the host changes it.</summary>
        public static TextWriter Output = Console.Out;
        /// <summary>Raised with the scene's name each time a scene comes in.</summary>
        public static event Action<string> SceneLoaded;
        /// <summary>True once Application.Quit has ended the game.</summary>
        public static bool HasQuit { get; private set; }
        /// <summary>Exceptions thrown by scripts' messages, which are logged and then skipped as in Unity.</summary>
        public static List<Exception> Errors = new List<Exception>();
        public static IReadOnlyList<string> GuiLabels { get { return s_GuiLabels; } }

        /// <summary>
        /// Starts afresh: destroys every object as on quitting (OnDestroy runs), then forgets every
        /// scene, asset, layer and key, and resets time.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject g in s_Objects.ToList()) Destroy(g);
            FlushDestroys();
            s_Objects.Clear(); s_ToDestroy.Clear(); s_Scenes.Clear(); s_Resources.Clear(); s_Layers.Clear();
            s_Coroutines.Clear(); s_Held.Clear(); s_HeldBefore.Clear(); s_Down.Clear(); s_GuiLabels.Clear();
            Errors.Clear(); Physics.Reset();
            s_PendingScene = -1; s_PendingAsync = null; s_Building = 0; s_BuildingPrefab = false;
            s_FixedAccumulator = 0; s_QuitRequested = false; HasQuit = false; SceneLoaded = null;
            s_ActiveScene = default(Scene);
            Time.time = 0; Time.timeScale = 1; Time.deltaTime = 0;
            Application.isPlaying = true; Application.isEditor = false;
            Application.ClearLogHandlers();
        }

        public static void SetSeed(int a_Seed) { Random.s_Random = new System.Random(a_Seed); }
        public static void SetDataPath(string a_Path) { Application.persistentDataPath = a_Path; PlayerPrefs.s_Values = null; }
        public static void RegisterScene(string a_Name, Action a_Build) { s_Scenes.Add((a_Name, a_Build)); }
        public static void SetLayer(int a_Layer, string a_Name) { s_Layers[a_Name] = a_Layer; }
        /// <summary>The physics settings' layer matrix: colliders on these two layers never meet.</summary>
        public static void IgnoreLayerCollision(int a_Layer1, int a_Layer2) { Physics.s_Ignored.Add((a_Layer1, a_Layer2)); Physics.s_Ignored.Add((a_Layer2, a_Layer1)); }
        public static void RegisterResource(string a_Path, Object a_Asset) { s_Resources[a_Path] = a_Asset; }
        internal static int LayerOf(string a_Name) { return s_Layers.TryGetValue(a_Name, out int layer) ? layer : -1; }
        internal static Object LoadResource(string a_Path) { return s_Resources.TryGetValue(a_Path, out Object o) ? o : null; }
        internal static int SceneIndex(string a_Name) { return s_Scenes.FindIndex(s => s.name == a_Name); }

        /// <summary>Builds a prefab off the scene: it gets no messages and no Find sees it.</summary>
        public static GameObject Prefab(string a_Name, Action<GameObject> a_Build)
        {
            bool before = s_BuildingPrefab;
            s_BuildingPrefab = true;
            try
            {
                GameObject root = new GameObject(a_Name);
                a_Build(root);
                foreach (Component c in root.GetComponentsInChildren<Component>(true)) Normalise(c, 0);
                return root;
            }
            finally { s_BuildingPrefab = before; }
        }

        /// <summary>
        /// Runs the editor's pass on a hierarchy: Application.isPlaying is false and only
        /// [ExecuteInEditMode] components get Start and Update, as in the editor.
        /// </summary>
        public static void EditorPass(GameObject a_Root)
        {
            Application.isPlaying = false;
            Application.isEditor = true;
            try
            {
                List<MonoBehaviour> behaviours = a_Root.GetComponentsInChildren<MonoBehaviour>(true)
                    .Where(b => b.GetType().IsDefined(typeof(ExecuteInEditMode), true)).ToList();
                foreach (string message in new[] { "Start", "Update" })
                {
                    foreach (MonoBehaviour b in behaviours) Send(b, message);
                }
            }
            finally { Application.isPlaying = true; Application.isEditor = false; }
        }

        public static IEnumerable<GameObject> SceneObjects() { return s_Objects.Where(g => !g.m_Destroyed).ToList(); }

        public static void SetKey(KeyCode a_Key, bool a_Held) { if (a_Held) s_Held.Add(a_Key); else s_Held.Remove(a_Key); }

        public static void Click(GameObject a_Object, Vector2 a_Position)
        {
            // In this stub, only handlers on this object itself get the event, and PointerDown and
            // Drag work the same way; Unity's event system sends it to the nearest object up the
            // hierarchy that has a handler.
            foreach (IPointerClickHandler h in a_Object.GetComponents<IPointerClickHandler>()) Guard(() => h.OnPointerClick(new PointerEventData { position = a_Position }));
        }

        public static void PointerDown(GameObject a_Object, Vector2 a_Position)
        {
            foreach (IPointerDownHandler h in a_Object.GetComponents<IPointerDownHandler>()) Guard(() => h.OnPointerDown(new PointerEventData { position = a_Position }));
        }

        public static void Drag(GameObject a_Object, Vector2 a_Position)
        {
            foreach (IDragHandler h in a_Object.GetComponents<IDragHandler>()) Guard(() => h.OnDrag(new PointerEventData { position = a_Position }));
        }

        /// <summary>Loads the scene at once, as the player does with the first scene.</summary>
        public static void LoadFirstScene(int a_Index)
        {
            s_PendingScene = a_Index;
            DoSceneLoad();
        }

        /// <summary>One frame of a_DeltaTime unscaled seconds.</summary>
        public static void Frame(float a_DeltaTime)
        {
            if (HasQuit) return;
            s_Down = new HashSet<KeyCode>(s_Held.Except(s_HeldBefore));
            s_HeldBefore = new HashSet<KeyCode>(s_Held);

            StartPending();
            s_FixedAccumulator += a_DeltaTime * Time.timeScale;
            // No cap limits how many fixed steps one long frame runs in this stub, unlike Unity's
            // maximum allowed timestep.
            while (s_FixedAccumulator >= Time.fixedDeltaTime - 1e-5f)
            {
                s_FixedAccumulator -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Broadcast("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
                StartPending();
            }
            Time.deltaTime = a_DeltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Broadcast("Update");
            RunCoroutines();
            Broadcast("LateUpdate");
            s_GuiLabels.Clear();
            // OnGUI runs once per frame in this stub; Unity calls it several times per frame, once
            // for each GUI event such as layout and repaint.
            Broadcast("OnGUI");
            FlushDestroys();

            if (s_QuitRequested)
            {
                foreach (GameObject g in s_Objects.ToList()) Destroy(g);
                FlushDestroys();
                HasQuit = true;
                return;
            }
            if (s_PendingAsync != null && s_PendingAsync.progress >= 0.9f && s_PendingAsync.allowSceneActivation)
            {
                s_PendingScene = s_PendingAsync.m_Scene;
                s_PendingAsync.progress = 1;
                s_PendingAsync = null;
            }
            else if (s_PendingAsync != null) s_PendingAsync.progress = Math.Min(0.9f, s_PendingAsync.progress + 0.3f);
            if (s_PendingScene >= 0) DoSceneLoad();
        }

        internal static void RequestScene(int a_Index)
        {
            if (a_Index < 0 || a_Index >= s_Scenes.Count) throw new ArgumentException("Scene with build index " + a_Index + " couldn't be loaded");
            s_PendingScene = a_Index;
        }

        internal static AsyncOperation RequestSceneAsync(int a_Index)
        {
            if (a_Index < 0 || a_Index >= s_Scenes.Count) throw new ArgumentException("Scene with build index " + a_Index + " couldn't be loaded");
            s_PendingAsync = new AsyncOperation { m_Scene = a_Index };
            return s_PendingAsync;
        }

        static void DoSceneLoad()
        {
            int index = s_PendingScene;
            s_PendingScene = -1;
            foreach (GameObject g in s_Objects.ToList())
            {
                if (!Helper_Root(g).m_DontDestroy) Destroy(g);
            }
            FlushDestroys();
            s_ActiveScene = new Scene(s_Scenes[index].name, index);
            int first = s_Objects.Count;
            s_Building++;
            try { s_Scenes[index].build(); }
            finally { s_Building--; }
            foreach (Component c in s_Objects.Skip(first).SelectMany(g => g.m_Components).ToList()) Normalise(c, 0);
            foreach (GameObject g in s_Objects.Skip(first).ToList())
            {
                if (g.activeInHierarchy) AwakeObject(g);
            }
            SceneLoaded?.Invoke(s_ActiveScene.name);
        }

        static GameObject Helper_Root(GameObject a_Object) { return a_Object.transform.root.gameObject; }

        // ----- registration and lifetime -----

        internal static void Register(GameObject a_Object)
        {
            if (s_BuildingPrefab) a_Object.m_IsPrefab = true;
            else
            {
                a_Object.m_InScene = true;
                s_Objects.Add(a_Object);
            }
        }

        static bool Live(GameObject a_Object) { return a_Object.m_InScene && s_Building == 0 && a_Object.activeInHierarchy; }

        internal static void OnComponentAdded(Component a_Component)
        {
            Normalise(a_Component, 0);
            if (a_Component is MonoBehaviour b && Live(a_Component.gameObject)) AwakeBehaviour(b);
        }

        internal static void AwakeHierarchy(GameObject a_Object)
        {
            if (!Live(a_Object)) return;
            AwakeObject(a_Object);
            foreach (Transform child in a_Object.transform.m_Children.ToList())
            {
                if (child.gameObject.activeSelf) AwakeHierarchy(child.gameObject);
            }
        }

        static void AwakeObject(GameObject a_Object)
        {
            foreach (MonoBehaviour b in a_Object.m_Components.OfType<MonoBehaviour>().ToList()) AwakeBehaviour(b);
        }

        static void AwakeBehaviour(MonoBehaviour a_Behaviour)
        {
            if (a_Behaviour.m_Awoken || a_Behaviour.m_Destroyed) return;
            a_Behaviour.m_Awoken = true;
            Send(a_Behaviour, "Awake");
        }

        internal static void DontDestroyOnLoad(Object a_Object)
        {
            GameObject g = a_Object as GameObject ?? (a_Object as Component)?.gameObject;
            // This stub marks the root of whatever object it is given; Unity works only on root
            // objects and logs a warning for a child.
            if (g != null) Helper_Root(g).m_DontDestroy = true;
        }

        internal static void Destroy(Object a_Object)
        {
            if (!ReferenceEquals(a_Object, null) && !a_Object.m_Destroyed && !s_ToDestroy.Contains(a_Object)) s_ToDestroy.Add(a_Object);
        }

        static void FlushDestroys()
        {
            while (s_ToDestroy.Count > 0)
            {
                Object o = s_ToDestroy[0];
                s_ToDestroy.RemoveAt(0);
                if (o.m_Destroyed) continue;
                if (o is GameObject g) DestroyGameObject(g);
                else if (o is Component c) DestroyComponent(c);
                else o.m_Destroyed = true;
            }
        }

        static void DestroyGameObject(GameObject a_Object)
        {
            foreach (Transform child in a_Object.transform.m_Children.ToList()) DestroyGameObject(child.gameObject);
            foreach (Component c in a_Object.m_Components.ToList()) DestroyComponent(c);
            Transform parent = a_Object.transform.m_Parent;
            if (parent != null) parent.m_Children.Remove(a_Object.transform);
            a_Object.m_Destroyed = true;
            s_Objects.Remove(a_Object);
        }

        static void DestroyComponent(Component a_Component)
        {
            if (a_Component.m_Destroyed) return;
            // Only OnDestroy is sent in this stub; Unity first sends OnDisable to a behaviour that
            // was enabled and active.
            if (a_Component is MonoBehaviour b && b.m_Awoken) Send(b, "OnDestroy");
            a_Component.m_Destroyed = true;
            if (!(a_Component is Transform)) a_Component.gameObject.m_Components.Remove(a_Component);
        }

        // Unity's serializer leaves no serialized list, array, string or [Serializable] value null.
        static void Normalise(object a_Target, int a_Depth)
        {
            if (a_Depth > 5) return;
            for (Type t = a_Target.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false))) continue;
                    Type type = f.FieldType;
                    object value = f.GetValue(a_Target);
                    if (value == null)
                    {
                        if (type == typeof(string)) value = string.Empty;
                        else if (type.IsArray) value = Array.CreateInstance(type.GetElementType(), 0);
                        else if (!typeof(Object).IsAssignableFrom(type) && !type.IsAbstract && !typeof(Delegate).IsAssignableFrom(type)
                            && (type.IsSerializable || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))))
                        {
                            value = System.Activator.CreateInstance(type, true);
                        }
                        f.SetValue(a_Target, value);
                    }
                    if (value is IList list && !(value is Array))
                    {
                        foreach (object item in list)
                        {
                            if (item != null && !(item is Object) && item.GetType().IsSerializable && !item.GetType().IsPrimitive && !(item is string)) Normalise(item, a_Depth + 1);
                        }
                    }
                    else if (value != null && !(value is Object) && !(value is string) && !type.IsValueType && type.IsSerializable && !type.IsArray) Normalise(value, a_Depth + 1);
                }
            }
        }

        // ----- finding -----

        internal static IEnumerable<Object> FindAll(Type a_Type)
        {
            foreach (GameObject g in s_Objects.ToList())
            {
                if (g.m_Destroyed || !g.activeInHierarchy) continue;
                if (a_Type.IsInstanceOfType(g)) yield return g;
                foreach (Component c in g.m_Components.ToList())
                {
                    if (!c.m_Destroyed && a_Type.IsInstanceOfType(c)) yield return c;
                }
            }
        }

        // ----- messages -----

        static MethodInfo Method(Type a_Type, string a_Name)
        {
            if (s_Methods.TryGetValue((a_Type, a_Name), out MethodInfo found)) return found;
            MethodInfo method = null;
            for (Type t = a_Type; t != null && t != typeof(MonoBehaviour) && method == null; t = t.BaseType)
            {
                method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == a_Name && m.GetParameters().Length <= 1);
            }
            s_Methods[(a_Type, a_Name)] = method;
            return method;
        }

        internal static void Send(MonoBehaviour a_Behaviour, string a_Name, object a_Argument = null)
        {
            MethodInfo method = Method(a_Behaviour.GetType(), a_Name);
            if (method == null) return;
            object[] args = method.GetParameters().Length == 1 ? new[] { a_Argument } : null;
            object result = null;
            Guard(() => result = method.Invoke(a_Behaviour, args));
            if (result is IEnumerator routine && a_Name == "Start") StartCoroutine(a_Behaviour, routine);
        }

        static void Guard(Action a_Action)
        {
            try { a_Action(); }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                Errors.Add(inner);
                Console.Error.WriteLine(inner);
                Debug.Report(inner.GetType().Name + ": " + inner.Message, inner.StackTrace, LogType.Exception);
            }
        }

        /// <summary>Sends a message to every MonoBehaviour of an object that has been awoken.</summary>
        internal static void SendToObject(GameObject a_Object, string a_Name, object a_Argument)
        {
            foreach (MonoBehaviour b in a_Object.m_Components.OfType<MonoBehaviour>().ToList())
            {
                if (b.m_Awoken && !b.m_Destroyed) Send(b, a_Name, a_Argument);
            }
        }

        static IEnumerable<MonoBehaviour> Running()
        {
            foreach (GameObject g in s_Objects.ToList())
            {
                foreach (MonoBehaviour b in g.m_Components.OfType<MonoBehaviour>().ToList())
                {
                    if (b.m_Started && !b.m_Destroyed && b.enabled && g.activeInHierarchy && !Leaving(b)) yield return b;
                }
            }
        }

        // An object whose Destroy has been asked for gets no more frame messages before it goes.
        internal static bool Leaving(Component a_Component)
        {
            if (s_ToDestroy.Count == 0) return false;
            if (s_ToDestroy.Contains(a_Component)) return true;
            for (Transform t = a_Component.transform; t != null; t = t.m_Parent)
            {
                if (s_ToDestroy.Contains(t.gameObject)) return true;
            }
            return false;
        }

        static void Broadcast(string a_Name)
        {
            foreach (MonoBehaviour b in Running()) Send(b, a_Name);
        }

        static void StartPending()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                List<MonoBehaviour> pending = s_Objects.ToList().SelectMany(g => g.m_Components.OfType<MonoBehaviour>().ToList())
                    .Where(b => b.m_Awoken && !b.m_Started && !b.m_Destroyed && b.isActiveAndEnabled).ToList();
                if (pending.Count == 0) return;
                foreach (MonoBehaviour b in pending)
                {
                    if (b.m_Started || b.m_Destroyed || !b.isActiveAndEnabled) continue;
                    b.m_Started = true;
                    Send(b, "Start");
                }
            }
        }

        // ----- coroutines -----

        internal static Coroutine StartCoroutine(MonoBehaviour a_Owner, IEnumerator a_Routine)
        {
            Step(a_Owner, a_Routine);
            return new Coroutine();
        }

        static void Step(MonoBehaviour a_Owner, IEnumerator a_Routine)
        {
            bool more = false;
            Guard(() => more = a_Routine.MoveNext());
            if (!more) return;
            // In this stub, any yielded value other than WaitForSeconds waits one frame, even a
            // nested routine; Unity waits for a nested routine to finish, and for
            // WaitForFixedUpdate or WaitForEndOfFrame, until their own points in the frame.
            float wake = a_Routine.Current is WaitForSeconds wait ? Time.time + wait.m_Seconds : Time.time;
            s_Coroutines.Add((a_Owner, a_Routine, wake));
        }

        static void RunCoroutines()
        {
            List<(MonoBehaviour owner, IEnumerator routine, float wakeTime)> current = s_Coroutines.ToList();
            s_Coroutines.Clear();
            foreach (var c in current)
            {
                if (!c.owner || !c.owner.gameObject.activeInHierarchy) continue;
                if (Time.time + 1e-5f < c.wakeTime) s_Coroutines.Add(c);
                else Step(c.owner, c.routine);
            }
        }

        // ----- Instantiate -----

        internal static Object Clone(Object a_Original, Vector3? a_Position, Quaternion? a_Rotation)
        {
            if (a_Original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = a_Original as GameObject ?? ((Component)a_Original).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<GameObject> sources = source.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToList();
            List<GameObject> copies = new List<GameObject>();
            foreach (GameObject g in sources)
            {
                GameObject copy = new GameObject(true) { name = g.name, tag = g.tag, layer = g.layer, m_ActiveSelf = g.m_ActiveSelf };
                map[g] = copy;
                copies.Add(copy);
                // Clone components are made without running constructors or field initializers,
                // whereas Unity constructs the new instance before it fills in serialized data.
                foreach (Component c in g.m_Components) map[c] = RuntimeHelpers.GetUninitializedObject(c.GetType());
            }
            foreach (GameObject g in sources)
            {
                GameObject copy = (GameObject)map[g];
                foreach (Component c in g.m_Components)
                {
                    Component cc = (Component)map[c];
                    CopyFields(c, cc, map);
                    cc.m_GameObject = copy;
                    copy.m_Components.Add(cc);
                    if (cc is Transform t) copy.m_Transform = t;
                }
            }
            GameObject root = (GameObject)map[source];
            root.name = source.name + "(Clone)";
            root.m_Transform.m_Parent = null;
            if (a_Position.HasValue) root.m_Transform.m_LocalPosition = a_Position.Value;
            else root.m_Transform.m_LocalPosition = source.transform.position;
            if (a_Rotation.HasValue) root.m_Transform.m_LocalRotation = a_Rotation.Value;
            else root.m_Transform.m_LocalRotation = source.transform.rotation;
            foreach (GameObject copy in copies) Register(copy);
            foreach (GameObject copy in copies)
            {
                if (Live(copy)) AwakeObject(copy);
            }
            return map[a_Original] as Object;
        }

        static void CopyFields(object a_From, object a_To, Dictionary<object, object> a_Map)
        {
            for (Type t = a_From.GetType(); t != typeof(Component); t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour)) continue;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // This stub copies every instance field, including private and non-serialized
                    // ones; Unity's Instantiate copies only serialized data.
                    f.SetValue(a_To, CopyValue(f.GetValue(a_From), a_Map));
                }
            }
        }

        static object CopyValue(object a_Value, Dictionary<object, object> a_Map)
        {
            if (a_Value == null) return null;
            if (a_Map.TryGetValue(a_Value, out object mapped)) return mapped;
            Type type = a_Value.GetType();
            if (a_Value is Object || type.IsValueType || a_Value is string || a_Value is Delegate) return a_Value;
            if (a_Value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), a_Map), i);
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)System.Activator.CreateInstance(type);
                foreach (object item in (IList)a_Value) list.Add(CopyValue(item, a_Map));
                return list;
            }
            if (type.IsSerializable)
            {
                object copy = RuntimeHelpers.GetUninitializedObject(type);
                a_Map[a_Value] = copy;
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        f.SetValue(copy, CopyValue(f.GetValue(a_Value), a_Map));
                    }
                }
                return copy;
            }
            return a_Value;
        }
    }

    public sealed class Coroutine { }

    public class WaitForSeconds
    {
        internal float m_Seconds;
        public WaitForSeconds(float a_Seconds) { m_Seconds = a_Seconds; }
    }
}
