// Does the Unity player's part for the game: builds the scenes and prefabs, loads the first scene,
// then runs frames of 1/60 s as it reads commands from standard input, until the input ends or the
// game quits.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace Example
{
    public static class Program
    {
        public static int Main(string[] a_Args)
        {
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "Planes");
            string scene = null;
            int seed = Environment.TickCount;
            for (int i = 0; i + 1 < a_Args.Length; i += 2)
            {
                if (a_Args[i] == "--data") data = a_Args[i + 1];
                else if (a_Args[i] == "--scene") scene = a_Args[i + 1];
                else if (a_Args[i] == "--seed") seed = int.Parse(a_Args[i + 1]);
            }
            Directory.CreateDirectory(data);

            Commands commands = Start(data, scene, Console.Out, seed);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (!commands.Run(line)) break;
            }
            return 0;
        }

        /// <summary>Sets up the engine for the game and loads its first scene, or a_Scene.</summary>
        public static Commands Start(string a_DataPath, string a_Scene, TextWriter a_Out, int a_Seed)
        {
            Host.Reset();
            Host.SetSeed(a_Seed);
            Host.SetDataPath(a_DataPath);
            Host.Output = a_Out;
            Host.SceneLoaded += name => a_Out.WriteLine("scene: " + name);
            Game.Register();
            Host.LoadFirstScene(a_Scene == null ? 0 : Array.IndexOf(Game.Scenes, a_Scene));
            return new Commands(a_Out);
        }
    }
}
