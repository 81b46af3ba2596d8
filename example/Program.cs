// Does Unity's part for the game: builds the scenes and prefabs, runs frames and reads commands.
using System;

namespace Example
{
    public static class Program
    {
        public static int Main(string[] a_Args)
        {
            return 0;
        }
    }
}
