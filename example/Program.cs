// Stand-in for the Unity player: starts the game at scene 0 and plays it from typed commands.
using System;

namespace Example
{
    public static class Program
    {
        public static void Main()
        {
            var host = new Host();
            string line;
            while (!host.Ended && (line = Console.ReadLine()) != null)
            {
                string output = host.Do(line);
                if (output.Length > 0) Console.Write(output);
            }
        }
    }
}
