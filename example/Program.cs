// The start: plays the host's part for the first scene. It creates the object with
// IntroController, runs frames until the first level is asked for and prints what the boot did.
using System;
using System.IO;
using UnityEngine;

static class Program
{
    static int Main()
    {
        Engine.Reset();
        string config = Path.Combine(Application.persistentDataPath, "aliceConfig.bin");
        bool existed = File.Exists(config);
        new GameObject("IntroController").AddComponent<IntroController>();
        Engine.RunUntil(() => Engine.LevelsRequested.Count > 0, 600);
        Console.WriteLine("config: " + config + (existed ? " (found)" : File.Exists(config) ? " (created)" : " (none)"));
        Console.WriteLine("language: " + _Flags.GetConfigStatus("language"));
        Console.WriteLine("level: " + (Engine.LevelsRequested.Count > 0 ? Engine.LevelsRequested[0] : "none"));
        return Engine.Errors.Count == 0 ? 0 : 1;
    }
}
