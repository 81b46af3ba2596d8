// The game as the Unity project would hold it: layers, Resources, prefabs and scenes in build
// order, each built in code as its file would hold it.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

namespace Example
{
    public static partial class Game
    {
        public const int GroundLayer = 8;
        public const int WaterLayer = 4;

        public static readonly string[] Levels = { "WaterIsland", "EndlessIsland" };
        public static readonly string[] Scenes = { "Splash", "Mainmenuy", "LoadingScreen", Levels[0], Levels[1] };

        /// <summary>The mixer asset, shared by every level scene as an asset would be.</summary>
        public static AudioMixer Mixer;

        static Dictionary<string, GameObject> s_Prefabs;

        public static void Register()
        {
            Host.SetLayer(0, "Default");
            Host.SetLayer(WaterLayer, "Water");
            Host.SetLayer(5, "UI");
            Host.SetLayer(GroundLayer, "Ground");
            Mixer = new AudioMixer("MusicVolume", "SoundEffectsVolume") { name = "MainMixer" };
            s_Prefabs = new Dictionary<string, GameObject>();
            Host.RegisterResource("Flash", new Material { name = "Flash" });
            BuildPrefabs();

            Host.RegisterScene("Splash", Splash);
            Host.RegisterScene("Mainmenuy", MainMenu);
            Host.RegisterScene("LoadingScreen", Loading);
            Host.RegisterScene(Levels[0], () => Level(false));
            Host.RegisterScene(Levels[1], () => Level(true));
        }

        static GameObject Prefab(string a_Name) { return s_Prefabs[a_Name]; }

        static GameObject AddPrefab(string a_Name, System.Action<GameObject> a_Build, string a_ResourcePath = null)
        {
            GameObject prefab = Host.Prefab(a_Name, a_Build);
            s_Prefabs[a_Name] = prefab;
            if (a_ResourcePath != null) Host.RegisterResource(a_ResourcePath, prefab);
            return prefab;
        }

        /// <summary>A blank placeholder sprite under Resources/UI.</summary>
        static Sprite Art(string a_Name)
        {
            Sprite sprite = Resources.Load<Sprite>("UI/" + a_Name);
            if (sprite == null)
            {
                sprite = new Sprite { name = a_Name };
                Host.RegisterResource("UI/" + a_Name, sprite);
            }
            return sprite;
        }

        // ----- UI building -----

        static GameObject Canvas(string a_Name)
        {
            GameObject canvas = new GameObject(a_Name, typeof(RectTransform));
            canvas.Add<Canvas>();
            canvas.GetComponent<RectTransform>().sizeDelta = new Vector2(1280, 720);
            return canvas;
        }

        static GameObject Panel(GameObject a_Parent, string a_Name, float a_X = 0, float a_Y = 0, float a_Width = 100, float a_Height = 30)
        {
            GameObject panel = a_Parent.Child(a_Name, Vector3.zero, typeof(RectTransform));
            RectTransform rect = panel.GetComponent<RectTransform>();
            rect.anchoredPosition = new Vector2(a_X, a_Y);
            rect.sizeDelta = new Vector2(a_Width, a_Height);
            return panel;
        }

        static Text Label(GameObject a_Parent, string a_Name, string a_Text, float a_X = 0, float a_Y = 0)
        {
            GameObject go = Panel(a_Parent, a_Name, a_X, a_Y, 300, 40);
            go.Add<CanvasRenderer>();
            Text text = go.Add<Text>();
            text.text = a_Text;
            return text;
        }

        static Image Picture(GameObject a_Parent, string a_Name, Sprite a_Sprite, float a_X = 0, float a_Y = 0)
        {
            GameObject go = Panel(a_Parent, a_Name, a_X, a_Y, 64, 64);
            go.Add<CanvasRenderer>();
            Image image = go.Add<Image>();
            image.sprite = a_Sprite;
            return image;
        }

        static ParticleSystem Particles(GameObject a_Object, float a_Duration, bool a_World = false)
        {
            ParticleSystem particles = a_Object.Add<ParticleSystem>();
            particles.duration = a_Duration;
            particles.simulationSpace = a_World ? ParticleSystemSimulationSpace.World : ParticleSystemSimulationSpace.Local;
            return particles;
        }

        static void Mesh(GameObject a_Object, Vector3 a_Size)
        {
            a_Object.Add<MeshFilter>().sharedMesh = Cube;
            a_Object.Add<MeshRenderer>().material = new Material { name = a_Object.name + "Material" };
            a_Object.transform.localScale = a_Size;
        }

        static UnityEngine.Mesh s_Cube;

        static UnityEngine.Mesh Cube
        {
            get
            {
                if (s_Cube == null) Host.Prefab("Cube", g => s_Cube = GameObject.CreatePrimitive(PrimitiveType.Cube).GetComponent<MeshFilter>().sharedMesh);
                return s_Cube;
            }
        }

        static T Box<T>(GameObject a_Object, Vector3 a_Size, bool a_Trigger = false) where T : Collider
        {
            T collider = a_Object.Add<T>();
            collider.isTrigger = a_Trigger;
            if (collider is BoxCollider box) box.size = a_Size;
            if (collider is SphereCollider sphere) sphere.radius = a_Size.x;
            return collider;
        }

        static Rigidbody Body(GameObject a_Object, bool a_Gravity)
        {
            Rigidbody body = a_Object.Add<Rigidbody>();
            body.useGravity = a_Gravity;
            return body;
        }
    }
}
