/*
 * Stand-in for the Unity engine (not Unity's code): time, input, the application, saved
 * preferences, the log, GUI labels, Resources and scene management.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public enum KeyCode { A, D, K, S, W, Space, Escape, LeftControl }

    public static class Input
    {
        public static bool GetKey(KeyCode a_Key) { return Host.IsHeld(a_Key); }
        public static bool GetKeyDown(KeyCode a_Key) { return Host.s_Down.Contains(a_Key); }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public delegate void LogCallback(string a_Condition, string a_StackTrace, LogType a_Type);

    public static class Application
    {
        public static string persistentDataPath { get; internal set; } = Path.Combine(Path.GetTempPath(), "UnityEngineStandIn");
        public static bool isPlaying { get; internal set; } = true;
        public static bool isEditor { get; internal set; }
        public static event LogCallback logMessageReceived;

        internal static void Raise(string a_Condition, string a_StackTrace, LogType a_Type) { logMessageReceived?.Invoke(a_Condition, a_StackTrace, a_Type); }
        internal static void ClearLogHandlers() { logMessageReceived = null; }

        public static void Quit() { Host.s_QuitRequested = true; }
        public static void LoadLevel(string a_Name) { SceneManagement.SceneManager.LoadScene(a_Name); }
    }

    public static class PlayerPrefs
    {
        internal static Dictionary<string, string> s_Values;

        static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (s_Values == null)
                {
                    s_Values = new Dictionary<string, string>();
                    if (System.IO.File.Exists(File))
                    {
                        foreach (string line in System.IO.File.ReadAllLines(File))
                        {
                            int at = line.IndexOf('=');
                            if (at > 0) s_Values[line.Substring(0, at)] = line.Substring(at + 1);
                        }
                    }
                }
                return s_Values;
            }
        }

        public static string GetString(string a_Key) { return Values.TryGetValue(a_Key, out string v) ? v : string.Empty; }

        /// <summary>
        /// Writes the file on every call. Unity keeps changed values in memory until
        /// PlayerPrefs.Save is called or the application quits.
        /// </summary>
        public static void SetString(string a_Key, string a_Value)
        {
            Values[a_Key] = a_Value;
            Directory.CreateDirectory(Application.persistentDataPath);
            System.IO.File.WriteAllLines(File, Values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Handlers get an empty stack trace here, whereas Unity passes the caller's.
        /// </summary>
        public static void Log(object a_Message) { Report(a_Message == null ? "Null" : a_Message.ToString(), string.Empty, LogType.Log); }
        /// <summary>
        /// Both overloads do nothing in this stub, while Unity draws the line in the scene view.
        /// </summary>
        public static void DrawLine(Vector3 a_Start, Vector3 a_End) { }
        public static void DrawLine(Vector3 a_Start, Vector3 a_End, Color a_Color) { }

        internal static void Report(string a_Message, string a_StackTrace, LogType a_Type)
        {
            Host.Output.WriteLine(a_Message);
            Application.Raise(a_Message, a_StackTrace, a_Type);
        }
    }

    public static class GUI
    {
        /// <summary>
        /// Only records the text, whereas Unity draws the label on screen.
        /// </summary>
        public static void Label(Rect a_Position, string a_Text) { Host.s_GuiLabels.Add(a_Text); }
    }

    public static class Resources
    {
        public static Object Load(string a_Path) { return Host.LoadResource(a_Path); }
        public static T Load<T>(string a_Path) where T : Object { return Host.LoadResource(a_Path) as T; }
    }

    public class AsyncOperation
    {
        internal int m_Scene;
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public Scene(string a_Name, int a_BuildIndex) { name = a_Name; buildIndex = a_BuildIndex; }

        public string name { get; }
        public int buildIndex { get; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return Host.s_ActiveScene; }
        public static void LoadScene(int a_BuildIndex) { Host.RequestScene(a_BuildIndex); }
        public static void LoadScene(string a_Name) { Host.RequestScene(Index(a_Name)); }
        public static AsyncOperation LoadSceneAsync(string a_Name) { return Host.RequestSceneAsync(Index(a_Name)); }

        static int Index(string a_Name)
        {
            int index = Host.SceneIndex(a_Name);
            if (index < 0) throw new ArgumentException("Scene '" + a_Name + "' couldn't be loaded because it has not been added to the build settings");
            return index;
        }
    }
}
