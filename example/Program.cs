// The start: plays the host's part for the first scene. It creates the object with
// IntroController, runs frames until the first level is asked for and prints what the boot did.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;

static class Program
{
    static int Main()
    {
        Assembly.Load("Game");
        Engine.Reset();
        string data = Application.persistentDataPath;
        Console.WriteLine("data folder: " + data);
        Console.WriteLine("files before: " + string.Join(", ", Array.ConvertAll(Directory.GetFiles(data), Path.GetFileName)));
        var intro = new GameObject("IntroController");
        if (intro.AddComponent("IntroController") == null)
        {
            Console.WriteLine("IntroController is not in the build yet.");
            return 1;
        }
        Engine.RunUntil(() => Engine.LevelsRequested.Count > 0, 600);
        Console.WriteLine("files after: " + string.Join(", ", Array.ConvertAll(Directory.GetFiles(data), Path.GetFileName)));
        Console.WriteLine("level asked for: " + (Engine.LevelsRequested.Count > 0 ? Engine.LevelsRequested[0] : "none"));
        return Engine.Errors.Count == 0 ? 0 : 1;
    }
}
