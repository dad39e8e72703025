// Host example: plays Unity's part for the game's scripts on an Android phone, one typed tap a line.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static int Main(string[] args)
    {
        Host.Setup(args.Length > 0 ? args[0] : "save");
        SceneManager.LoadScene(GameConst.SCENE00);
        EngineLoop.Run(Host.SECONDS_PER_TAP);
        Console.WriteLine(Host.Screen());

        string line;
        while ((line = Console.In.ReadLine()) != null)
        {
            if (line.Trim().Length == 0)
            {
                continue;
            }
            Console.WriteLine("> " + line);
            string error = Host.Tap(line);
            if (error != null)
            {
                Console.WriteLine(error);
            }
            List<string> gone = Host.Watch(Host.SECONDS_PER_TAP);
            Console.WriteLine(Host.Screen());
            foreach (string text in gone)
            {
                Console.WriteLine("(shown a moment) " + text);
            }
        }

        // Unity sends this when the app closes; GameData saves on it.
        EngineLoop.Quit();
        return 0;
    }
}
