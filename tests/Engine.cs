using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // Each test starts the engine afresh over one data folder, emptied first; the game reads that
    // folder once per process.
    public static class Engine
    {
        public static readonly string Data = Path.Combine(Path.GetTempPath(), "planes-tests-" + Environment.ProcessId);

        public static void Fresh()
        {
            Host.Reset();
            Host.SetSeed(1);
            if (Directory.Exists(Data)) Directory.Delete(Data, true);
            Directory.CreateDirectory(Data);
            Host.SetDataPath(Data);
            Host.Output = TextWriter.Null;
            GameController.m_PlayerShip = null;
            LoadingScreen.m_LevelName = string.Empty;
        }

        /// <summary>Registers one scene built by a_Build and loads it.</summary>
        public static void Scene(Action a_Build)
        {
            Host.RegisterScene("Test", a_Build);
            Host.LoadFirstScene(0);
        }

        public static void Run(float a_Seconds)
        {
            for (int i = 0; i < (int)Math.Round(a_Seconds * 60); i++) Host.Frame(1.0f / 60);
        }
    }
}
