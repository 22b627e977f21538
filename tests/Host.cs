// The host's part for the tests: a fresh program with its own data folder. The objects a job
// finds by name stand in for the scene, which is engine data and not written here.
using System;
using System.IO;
using UnityEngine;

static class Host
{
    public static string Fresh()
    {
        string data = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", data);
        Engine.Reset();
        return data;
    }

    public static T Add<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();
}
