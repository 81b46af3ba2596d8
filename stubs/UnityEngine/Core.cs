/*
 * Stand-in for the Unity engine (not Unity's code): objects, game objects, components and their
 * lifetime, written from the scripts' calls and Unity's documented behaviour.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int s_NextID = 1;
        int m_ID;
        internal bool m_Destroyed;
        string m_Name = string.Empty;

        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        public int GetInstanceID() { return m_ID != 0 ? m_ID : (m_ID = s_NextID++); }

        static bool IsNull(Object a_Object) { return ReferenceEquals(a_Object, null) || a_Object.m_Destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object a_Object) { return !IsNull(a_Object); }
        public override bool Equals(object a_Other) { return a_Other is Object o ? this == o : (a_Other == null && IsNull(this)); }
        public override int GetHashCode() { return GetInstanceID(); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static void Destroy(Object a_Object) { Host.Destroy(a_Object); }
        public static void DontDestroyOnLoad(Object a_Object) { Host.DontDestroyOnLoad(a_Object); }

        public static Object Instantiate(Object a_Original) { return Host.Clone(a_Original, null, null); }
        public static Object Instantiate(Object a_Original, Vector3 a_Position, Quaternion a_Rotation) { return Host.Clone(a_Original, a_Position, a_Rotation); }
        public static T Instantiate<T>(T a_Original) where T : Object { return (T)Host.Clone(a_Original, null, null); }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type a_Type) { return Host.FindAll(a_Type).FirstOrDefault(); }

        public static Object[] FindObjectsOfType(Type a_Type)
        {
            List<Object> found = Host.FindAll(a_Type).ToList();
            Array result = Array.CreateInstance(a_Type, found.Count);
            for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
            return (Object[])result;
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal bool m_InScene;
        internal bool m_IsPrefab;
        internal bool m_DontDestroy;
        string m_Tag = "Untagged";

        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string a_Name, params Type[] a_Components)
        {
            name = a_Name;
            bool rect = a_Components.Contains(typeof(RectTransform));
            m_Transform = rect ? new RectTransform() : new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            Host.Register(this);
            foreach (Type type in a_Components)
            {
                if (type != typeof(RectTransform) && type != typeof(Transform)) AddComponent(type);
            }
        }

        internal GameObject(bool a_Bare) { }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        public string tag { get { return m_Tag; } set { m_Tag = value; } }
        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get { return m_ActiveSelf && (m_Transform.m_Parent == null || m_Transform.m_Parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// In this stub, activating only sends Awake to behaviours not yet awoken, and deactivating
        /// sends nothing; Unity also sends OnEnable and OnDisable to the enabled behaviours.
        /// </summary>
        public void SetActive(bool a_Value)
        {
            if (m_ActiveSelf == a_Value) return;
            m_ActiveSelf = a_Value;
            if (a_Value) Host.AwakeHierarchy(this);
        }

        public bool CompareTag(string a_Tag) { return m_Tag == a_Tag; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type a_Type)
        {
            foreach (RequireComponent req in a_Type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (!req.m_Type.IsAbstract && GetComponent(req.m_Type) == null) AddComponent(req.m_Type);
            }
            if (typeof(Transform).IsAssignableFrom(a_Type)) return m_Transform;
            Component component = (Component)System.Activator.CreateInstance(a_Type, true);
            component.m_GameObject = this;
            m_Components.Add(component);
            Host.OnComponentAdded(component);
            return component;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type a_Type)
        {
            foreach (Component c in m_Components)
            {
                if (!c.m_Destroyed && a_Type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        public T[] GetComponents<T>() { return m_Components.Where(c => !c.m_Destroyed && c is T).Cast<T>().ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>(bool a_IncludeInactive = false)
        {
            List<T> result = new List<T>();
            Collect(m_Transform, result, a_IncludeInactive);
            return result.ToArray();
        }

        static void Collect<T>(Transform a_Transform, List<T> a_Result, bool a_IncludeInactive)
        {
            if (a_Transform.m_Destroyed || (!a_IncludeInactive && !a_Transform.gameObject.activeInHierarchy)) return;
            a_Result.AddRange(a_Transform.gameObject.GetComponents<T>());
            foreach (Transform child in a_Transform.m_Children.ToList()) Collect(child, a_Result, a_IncludeInactive);
        }

        public static GameObject FindGameObjectWithTag(string a_Tag)
        {
            // A tag that is not defined gives null in this stub, unlike Unity, which throws.
            return Host.SceneObjects().FirstOrDefault(g => g.activeInHierarchy && g.CompareTag(a_Tag));
        }

        public static GameObject CreatePrimitive(PrimitiveType a_Type)
        {
            GameObject go = new GameObject(a_Type.ToString());
            go.AddComponent<MeshFilter>().sharedMesh = Mesh.Cube();
            go.AddComponent<MeshRenderer>();
            go.AddComponent<BoxCollider>();
            return go;
        }
    }

    public enum PrimitiveType { Cube }

    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.m_Transform; } }
        public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }
        public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public Component GetComponent(Type a_Type) { return m_GameObject.GetComponent(a_Type); }
        public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool a_IncludeInactive = false) { return m_GameObject.GetComponentsInChildren<T>(a_IncludeInactive); }
        public bool CompareTag(string a_Tag) { return m_GameObject.CompareTag(a_Tag); }
    }

    public class Behaviour : Component
    {
        bool m_Enabled = true;

        /// <summary>
        /// Setting enabled only flips the flag in this stub; Unity also sends OnEnable or OnDisable
        /// when the value changes on an active object.
        /// </summary>
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public bool isActiveAndEnabled { get { return m_Enabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_Started;

        /// <summary>
        /// This stub starts the routine even when the object is inactive, where Unity refuses with
        /// an error that the game object is inactive.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator a_Routine) { return Host.StartCoroutine(this, a_Routine); }
    }

    public class Transform : Component
    {
        internal Transform m_Parent;
        internal List<Transform> m_Children = new List<Transform>();
        internal Vector3 m_LocalPosition;
        internal Quaternion m_LocalRotation = Quaternion.identity;
        internal Vector3 m_LocalScale = Vector3.one;

        public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
        public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
        public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }

        public Vector3 lossyScale
        {
            get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); }
        }

        public Vector3 position
        {
            get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
            set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
            set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        public Vector3 right { get { return rotation * Vector3.right; } set { rotation = Quaternion.FromToRotation(Vector3.right, value); } }
        public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.FromToRotation(Vector3.up, value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }

        public Transform parent { get { return m_Parent; } set { SetParent(value, true); } }
        public Transform root { get { return m_Parent == null ? this : m_Parent.root; } }
        public int childCount { get { return m_Children.Count; } }
        public Transform GetChild(int a_Index) { return m_Children[a_Index]; }

        public void SetParent(Transform a_Parent) { SetParent(a_Parent, true); }

        public void SetParent(Transform a_Parent, bool a_WorldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            if (m_Parent != null) m_Parent.m_Children.Remove(this);
            m_Parent = a_Parent;
            if (a_Parent != null) a_Parent.m_Children.Add(this);
            if (a_WorldPositionStays)
            {
                position = pos;
                rotation = rot;
                m_LocalScale = a_Parent == null ? scale : Vector3.Scale(scale, Vector3.Inverse(a_Parent.lossyScale));
            }
            if (gameObject.activeInHierarchy) Host.AwakeHierarchy(gameObject);
        }

        public Vector3 TransformPoint(Vector3 a_Point) { return position + rotation * Vector3.Scale(lossyScale, a_Point); }
        public Vector3 InverseTransformPoint(Vector3 a_Point) { return Vector3.Scale(Vector3.Inverse(lossyScale), Quaternion.Inverse(rotation) * (a_Point - position)); }
        public Vector3 TransformDirection(Vector3 a_Direction) { return rotation * a_Direction; }

        public void Rotate(float a_X, float a_Y, float a_Z, Space a_Space)
        {
            Quaternion delta = Quaternion.Euler(a_X, a_Y, a_Z);
            if (a_Space == Space.Self) m_LocalRotation = m_LocalRotation * delta;
            else rotation = delta * rotation;
        }

        public void LookAt(Transform a_Target) { LookAt(a_Target.position); }
        public void LookAt(Vector3 a_Point) { rotation = Quaternion.LookRotation(a_Point - position); }
    }

    public enum Space { World, Self }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta = new Vector2(100, 100);

        /// <summary>
        /// In this stub, anchoredPosition is just the local position, with no offset for the
        /// anchors or the parent's pivot; Unity applies that offset when they differ.
        /// </summary>
        public Vector2 anchoredPosition { get { return m_LocalPosition; } set { m_LocalPosition = new Vector3(value.x, value.y, m_LocalPosition.z); } }
        public Vector3 anchoredPosition3D { get { return m_LocalPosition; } set { m_LocalPosition = value; } }

        public Vector2 offsetMin
        {
            get { return anchoredPosition - Vector2.Scale(sizeDelta, pivot); }
            set
            {
                Vector2 change = value - offsetMin;
                sizeDelta -= change;
                anchoredPosition += Vector2.Scale(change, Vector2.one - pivot);
            }
        }

        public Vector2 offsetMax
        {
            get { return anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot); }
            set
            {
                Vector2 change = value - offsetMax;
                sizeDelta += change;
                anchoredPosition += Vector2.Scale(change, pivot);
            }
        }

        public Rect rect
        {
            get
            {
                RectTransform parentRect = m_Parent as RectTransform;
                Vector2 parentSize = parentRect == null ? Vector2.zero : new Vector2(parentRect.rect.width, parentRect.rect.height);
                Vector2 size = sizeDelta + Vector2.Scale(anchorMax - anchorMin, parentSize);
                return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
            }
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public abstract class PropertyAttribute : Attribute { }
    public class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string a_Header) { } }
    public class SpaceAttribute : PropertyAttribute { }
    public class TooltipAttribute : PropertyAttribute { public TooltipAttribute(string a_Tooltip) { } }
    public class RangeAttribute : PropertyAttribute { public RangeAttribute(float a_Min, float a_Max) { } }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class RequireComponent : Attribute
    {
        internal Type m_Type;
        public RequireComponent(Type a_Type) { m_Type = a_Type; }
    }
}
