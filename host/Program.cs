using System;
using UnityEngine;
using UnityEngine.SceneManagement;

// The host: Unity's part (build scenes, frame loop, mouse and keyboard) for the scripts in src/.
public static class Program
{
    public static void Main(string[] args)
    {
        for (int i = 0; i + 1 < args.Length; i++)
            if (args[i] == "--url") Engine.AbsoluteURL = args[i + 1];
        Scenes.RegisterAll();
        SceneManager.LoadSceneAsync(0);
        Engine.RunUntilIdle();
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
            Console.Write(Commands.Run(line));
    }
}
