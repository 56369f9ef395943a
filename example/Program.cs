using System;
using System.IO;

// The start: launches the game and reads commands, one a line, from standard input or from the file named
// on the command line. PlayerPrefs are kept in game.prefs in the current folder unless --prefs names another;
// the run (scene 2) is the first scene unless --scene names another.
public static class Program
{
    public static void Main(string[] args)
    {
        string prefs = "game.prefs", script = null;
        int scene = Scenes.Run;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--prefs" && i + 1 < args.Length) prefs = args[++i];
            else if (args[i] == "--scene" && i + 1 < args.Length) scene = int.Parse(args[++i]);
            else script = args[i];
        }
        TextReader input = script != null ? File.OpenText(script) : Console.In;
        bool echo = script != null || Console.IsInputRedirected;
        Host host = new Host();
        host.Boot(prefs, scene);
        Console.WriteLine(host.Status());
        string line;
        while ((line = input.ReadLine()) != null)
        {
            line = line.Trim();
            if (line == "" || line.StartsWith("#")) continue;
            if (echo) Console.WriteLine("> " + line);
            Console.WriteLine(host.Do(line));
            if (line == "quit") return;
        }
        host.Do("quit");
    }
}
