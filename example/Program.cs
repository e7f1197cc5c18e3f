using System;
using System.IO;

/// <summary>
/// The start: loads the game scene (or, with "highlight", the nearest-face demo), reads one
/// command a line from standard input, and prints the screen after each. At the end of input the
/// game is closed.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        int dataAt = Array.IndexOf(args, "--data");
        string dataPath = dataAt >= 0 && dataAt + 1 < args.Length
            ? args[dataAt + 1]
            : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "cube-beam-game");
        Directory.CreateDirectory(dataPath);

        if (Array.IndexOf(args, "highlight") >= 0)
        {
            var demo = new HighlightScene(0);
            Console.Write(demo.Screen());
            for (string line = Console.ReadLine(); line != null; line = Console.ReadLine())
            {
                Console.WriteLine("> " + line);
                string said = demo.Command(line);
                if (said.Length > 0)
                {
                    Console.WriteLine(said);
                }
                Console.Write(demo.Screen());
            }
            return;
        }

        var scene = new GameScene(dataPath, Environment.TickCount);
        Console.WriteLine("Data folder: " + dataPath);
        Console.Write(scene.Screen());
        for (string line = Console.ReadLine(); line != null; line = Console.ReadLine())
        {
            if (line.Trim().Length == 0)
            {
                continue;
            }
            Console.WriteLine("> " + line.Trim());
            string said = scene.Command(line);
            if (said.Length > 0)
            {
                Console.WriteLine(said);
            }
            Console.Write(scene.Screen());
        }
        scene.Quit();
        Console.WriteLine("Game closed; progress saved in " + dataPath);
    }
}
