using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The player: does the engine player's part for the game's scripts. It builds each scene in code, starts in
/// "MainMenu" and reads commands from standard input, one a line: click X Y, wait S, look, quit.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        int at = Array.IndexOf(args, "--platform");
        RuntimePlatform platform = at >= 0 && at + 1 < args.Length
            ? (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[at + 1])
            : RuntimePlatform.LinuxPlayer;
        EngineHost.Output = Console.WriteLine;
        EngineHost.SceneBuilder = Scenes.Build;
        EngineHost.Begin("MainMenu", "PlayerPrefs.txt", platform, Environment.TickCount);
        EngineHost.Step();
        string line;
        while (!EngineHost.HasQuit && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            float x, y, seconds;
            if (words.Length == 0) continue;
            if (words[0] == "quit") return;
            if (words[0] == "look" && words.Length == 1)
            {
                foreach (GameObject o in EngineHost.ActiveObjects()) Console.WriteLine(Scenes.Describe(o));
            }
            else if (words[0] == "click" && words.Length == 3 && Number(words[1], out x) && Number(words[2], out y))
            {
                EngineHost.Click(x, y);
            }
            else if (words[0] == "wait" && words.Length == 2 && Number(words[1], out seconds))
            {
                EngineHost.Run(seconds);
            }
            else
            {
                Console.WriteLine("commands: click X Y | wait S | look | quit");
            }
        }
    }

    static bool Number(string text, out float value)
    {
        return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }
}
