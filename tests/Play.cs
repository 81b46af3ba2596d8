using System.IO;
using System.Linq;
using Example;
using UnityEngine;

namespace Tests
{
    // Starts the example's game and types commands at it, as a player would.
    public class Play
    {
        readonly StringWriter m_Out = new StringWriter();
        Commands m_Commands;

        /// <summary>A first run over an empty data folder, from a_Scene or the first scene.</summary>
        public static Play Start(string a_Scene = null)
        {
            Engine.Fresh();
            return Again(a_Scene);
        }

        /// <summary>Another run over the same data folder.</summary>
        public static Play Again(string a_Scene = null, int a_Seed = 1)
        {
            Play play = new Play();
            play.m_Commands = Program.Start(Engine.Data, a_Scene, play.m_Out, a_Seed);
            return play;
        }

        /// <summary>Types the lines and returns what they printed.</summary>
        public string Do(params string[] a_Lines)
        {
            int start = m_Out.GetStringBuilder().Length;
            foreach (string line in a_Lines) m_Commands.Run(line);
            return m_Out.ToString().Substring(start);
        }

        /// <summary>Runs frames until a_Done holds, for 20 seconds at most.</summary>
        public void Until(System.Func<bool> a_Done)
        {
            for (int i = 0; i < 1200 && !a_Done(); i++) Do("wait 0.0167");
            Xunit.Assert.True(a_Done());
        }

        public static GameObject Find(string a_Path) { return Commands.Find(a_Path).First(); }
        public static T Find<T>(string a_Path) { return Find(a_Path).GetComponent<T>(); }
        public static bool Active(string a_Path) { return Host.SceneObjects().Any(g => Commands.PathOf(g) == a_Path && g.activeInHierarchy); }
        public static string SaveFile { get { return File.ReadAllText(Path.Combine(Engine.Data, "PlayerData.data")); } }
    }
}
