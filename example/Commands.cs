// Reads the player's commands, one a line, and does what Unity's player would: runs frames,
// presses keys, clicks the UI, and shows what is on screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public class Commands
    {
        public const float FrameTime = 1.0f / 60.0f;
        readonly TextWriter m_Out;

        public Commands(TextWriter a_Out) { m_Out = a_Out; }

        public void Frames(float a_Seconds)
        {
            int count = (int)Math.Round(a_Seconds / FrameTime);
            for (int i = 0; i < count && !Host.HasQuit; i++) Host.Frame(FrameTime);
        }

        /// <summary>Runs one line; false once the game has quit.</summary>
        public bool Run(string a_Line)
        {
            string line = a_Line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) return !Host.HasQuit;
            m_Out.WriteLine("> " + line);
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try { Do(words, line.Substring(words[0].Length).Trim()); }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
            {
                m_Out.WriteLine("error: " + e.Message);
            }
            return !Host.HasQuit;
        }

        // Object names may hold spaces, so a path is the rest of the line (drag's ends with X and Y).
        void Do(string[] a_Words, string a_Rest)
        {
            switch (a_Words[0])
            {
                case "wait": Frames(Number(a_Words[1])); break;
                case "key":
                    Host.SetKey(Key(a_Words[1]), true);
                    Frames(FrameTime);
                    Host.SetKey(Key(a_Words[1]), false);
                    Frames(FrameTime);
                    break;
                case "hold":
                    Host.SetKey(Key(a_Words[1]), true);
                    Frames(Number(a_Words[2]));
                    Host.SetKey(Key(a_Words[1]), false);
                    break;
                case "call": Call(a_Words[1], a_Words.Length > 2 ? a_Words[2] : null); Frames(FrameTime); break;
                case "click": Host.Click(Find(a_Rest).First(), Vector2.zero); Frames(FrameTime); break;
                case "drag":
                    int n = a_Words.Length;
                    GameObject target = Find(string.Join(" ", a_Words.Skip(1).Take(n - 3))).First();
                    Vector2 point = new Vector2(Number(a_Words[n - 2]), Number(a_Words[n - 1]));
                    Host.PointerDown(target, point);
                    Host.Drag(target, point);
                    Frames(FrameTime);
                    break;
                case "screen": Screen(); break;
                case "inspect": foreach (GameObject g in Find(a_Rest)) Inspect(g); break;
                case "quit": Application.Quit(); Frames(FrameTime); break;
                default: throw new ArgumentException("unknown command " + a_Words[0]);
            }
        }

        static float Number(string a_Text) { return float.Parse(a_Text, CultureInfo.InvariantCulture); }

        static KeyCode Key(string a_Name)
        {
            if (!Enum.TryParse(a_Name, out KeyCode key)) throw new ArgumentException("unknown key " + a_Name);
            return key;
        }

        void Call(string a_Target, string a_Argument)
        {
            int dot = a_Target.LastIndexOf('.');
            if (dot < 0) throw new ArgumentException("call takes Type.Method");
            string typeName = a_Target.Substring(0, dot), methodName = a_Target.Substring(dot + 1);
            Behaviour component = Host.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Behaviour>())
                .FirstOrDefault(b => b.GetType().Name == typeName && b.enabled);
            if (component == null) throw new ArgumentException("no active " + typeName);
            MethodInfo method = component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == (a_Argument == null ? 0 : 1));
            if (method == null) throw new ArgumentException(typeName + " has no public " + methodName);
            object[] args = null;
            if (a_Argument != null)
            {
                Type type = method.GetParameters()[0].ParameterType;
                args = new[] { type == typeof(bool) ? bool.Parse(a_Argument) : Convert.ChangeType(a_Argument, type, CultureInfo.InvariantCulture) };
            }
            try { method.Invoke(component, args); }
            catch (TargetInvocationException e) { m_Out.WriteLine("exception: " + e.InnerException.GetType().Name + ": " + e.InnerException.Message); }
        }

        public static string PathOf(GameObject a_Object)
        {
            return a_Object.transform.parent == null ? a_Object.name : PathOf(a_Object.transform.parent.gameObject) + "/" + a_Object.name;
        }

        /// <summary>Active objects named by a name, or by a path of names from a root; Name#N is the N-th.</summary>
        public static List<GameObject> Find(string a_Path)
        {
            List<GameObject> found = null;
            foreach (string part in a_Path.Split('/'))
            {
                string name = part;
                int nth = 0;
                int hash = part.LastIndexOf('#');
                if (hash > 0)
                {
                    name = part.Substring(0, hash);
                    nth = int.Parse(part.Substring(hash + 1));
                }
                IEnumerable<GameObject> pool = found == null
                    ? (a_Path.Contains('/') ? Host.SceneObjects().Where(g => g.transform.parent == null) : Host.SceneObjects())
                    : found.SelectMany(g => Enumerable.Range(0, g.transform.childCount).Select(i => g.transform.GetChild(i).gameObject));
                List<GameObject> matches = pool.Where(g => g.name == name && g.activeInHierarchy).ToList();
                if (nth > 0) matches = matches.Count >= nth ? new List<GameObject> { matches[nth - 1] } : new List<GameObject>();
                found = matches;
            }
            if (found.Count == 0) throw new ArgumentException("nothing active is named " + a_Path);
            return found;
        }

        void Screen()
        {
            m_Out.WriteLine("scene: " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            foreach (GameObject g in Host.SceneObjects().Where(g => g.activeInHierarchy))
            {
                Text text = g.GetComponent<Text>();
                if (text != null && text.enabled) m_Out.WriteLine(PathOf(g) + ": " + text.text);
                Image image = g.GetComponent<Image>();
                if (image != null && image.enabled && image.sprite != null) m_Out.WriteLine(PathOf(g) + ": [" + image.sprite.name + "]");
            }
            foreach (string label in Host.GuiLabels) m_Out.WriteLine("gui: " + label);
        }

        void Inspect(GameObject a_Object)
        {
            m_Out.WriteLine(PathOf(a_Object) + " at " + a_Object.transform.position + (a_Object.activeSelf ? "" : " (inactive)"));
            foreach (Component c in a_Object.GetComponents<Component>())
            {
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    if (t == typeof(MonoBehaviour)) continue;
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        m_Out.WriteLine("  " + c.GetType().Name + "." + f.Name + " = " + Show(f.GetValue(c), 0));
                    }
                }
            }
        }

        static string Show(object a_Value, int a_Depth)
        {
            if (a_Value is UnityEngine.Object o) return o == null ? "null" : o.name;
            if (a_Value == null) return "null";
            if (a_Value is float f) return f.ToString("0.###", CultureInfo.InvariantCulture);
            if (a_Value is string || a_Value.GetType().IsPrimitive || a_Value.GetType().IsEnum || a_Value.GetType().IsValueType) return a_Value.ToString();
            if (a_Depth > 1) return a_Value.GetType().Name;
            if (a_Value is IDictionary dictionary)
            {
                return "{" + string.Join(", ", dictionary.Keys.Cast<object>().Select(k => k + ": " + Show(dictionary[k], a_Depth + 1))) + "}";
            }
            if (a_Value is IEnumerable items) return "[" + string.Join(", ", items.Cast<object>().Select(i => Show(i, a_Depth + 1))) + "]";
            if (a_Value is Delegate) return a_Value.GetType().Name;
            return "{" + string.Join(", ", a_Value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Select(x => x.Name + "=" + Show(x.GetValue(a_Value), a_Depth + 1))) + "}";
        }
    }
}
