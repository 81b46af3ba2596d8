/*
 * Stand-in for the Unity engine (not Unity's code): rendering, sound, animation, particle,
 * navigation and UI components. Nothing is drawn or heard; each keeps the state that the scripts
 * set and read.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object { }
    public class Sprite : Object { }
    public class Font : Object { }
    public class AudioClip : Object { }

    public enum MeshTopology { Triangles }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector3[] normals = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        internal int[] m_Indices = new int[0];

        /// <summary>
        /// The topology and submesh arguments are ignored and only the index array is kept, where
        /// Unity stores the indices as the given topology in the given submesh.
        /// </summary>
        public void SetIndices(int[] a_Indices, MeshTopology a_Topology, int a_Submesh) { m_Indices = a_Indices; }
        public void MarkDynamic() { }
        public void Clear() { vertices = new Vector3[0]; normals = new Vector3[0]; uv = new Vector2[0]; m_Indices = new int[0]; }

        internal static Mesh Cube()
        {
            List<Vector3> corners = new List<Vector3>();
            for (int i = 0; i < 8; i++) corners.Add(new Vector3((i & 1) - 0.5f, ((i >> 1) & 1) - 0.5f, ((i >> 2) & 1) - 0.5f));
            return new Mesh { name = "Cube", vertices = corners.ToArray() };
        }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;

        /// <summary>
        /// Unity's mesh getter returns an instantiated copy of the shared mesh. This stub returns
        /// sharedMesh itself, creating an empty Mesh only when it is null, so edits made through
        /// mesh also change sharedMesh.
        /// </summary>
        public Mesh mesh
        {
            get { return sharedMesh ?? (sharedMesh = new Mesh()); }
            set { sharedMesh = value; }
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class MeshRenderer : Renderer { }
    public class TrailRenderer : Renderer { }

    public class Light : Behaviour { }

    [Flags]
    public enum DepthTextureMode { None = 0, Depth = 1 }

    public class Camera : Behaviour
    {
        public DepthTextureMode depthTextureMode;
    }

    public class AudioSource : Behaviour
    {
        public float pitch = 1;
        public List<AudioClip> m_Played = new List<AudioClip>();

        /// <summary>
        /// Nothing is played: the clip is only appended to m_Played, where Unity would play it.
        /// </summary>
        public void PlayOneShot(AudioClip a_Clip) { m_Played.Add(a_Clip); }
    }

    public class Animator : Behaviour
    {
        public List<string> m_Triggers = new List<string>();
        public Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();

        public void SetTrigger(string a_Name) { m_Triggers.Add(a_Name); }
        public void SetBool(string a_Name, bool a_Value) { m_Bools[a_Name] = a_Value; }
    }

    public enum ParticleSystemSimulationSpace { Local, World }

    public class ParticleSystem : Component
    {
        public struct Particle
        {
            public Vector3 position;
        }

        public float duration = 5;
        public ParticleSystemSimulationSpace simulationSpace;
        public List<Particle> m_Particles = new List<Particle>();

        public int particleCount { get { return m_Particles.Count; } }

        public int GetParticles(Particle[] a_Particles)
        {
            int n = Math.Min(a_Particles.Length, m_Particles.Count);
            m_Particles.CopyTo(0, a_Particles, 0, n);
            return n;
        }

        public void SetParticles(Particle[] a_Particles, int a_Count)
        {
            m_Particles = new List<Particle>(a_Particles);
            m_Particles.RemoveRange(a_Count, m_Particles.Count - a_Count);
        }
    }

    public class NavMeshAgent : Behaviour { }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
    }

    public class CanvasRenderer : Component { }

    public enum TextAnchor { UpperLeft, MiddleCenter }
    public enum HorizontalWrapMode { Wrap, Overflow }
    public enum VerticalWrapMode { Truncate, Overflow }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
        public Font font;
        public int fontSize = 14;
        public TextAnchor alignment;
        public HorizontalWrapMode horizontalOverflow;
        public VerticalWrapMode verticalOverflow;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class ScrollRect : Behaviour { }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position { get; set; }
    }

    public interface IPointerClickHandler { void OnPointerClick(PointerEventData a_EventData); }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData a_EventData); }
    public interface IDragHandler { void OnDrag(PointerEventData a_EventData); }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        Dictionary<string, float> m_Exposed = new Dictionary<string, float>();

        /// <summary>A mixer with these exposed parameters, each at 0 dB.</summary>
        public AudioMixer(params string[] a_Exposed)
        {
            foreach (string name in a_Exposed) m_Exposed[name] = 0;
        }

        public bool GetFloat(string a_Name, out float a_Value) { return m_Exposed.TryGetValue(a_Name, out a_Value); }

        public bool SetFloat(string a_Name, float a_Value)
        {
            if (!m_Exposed.ContainsKey(a_Name)) return false;
            m_Exposed[a_Name] = a_Value;
            return true;
        }
    }
}
