// The host's part for the tests: a fresh program with its own data folder. The objects a job
// finds by name stand in for the scene, which is engine data and not written here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

static class Host
{
    // The game keeps its flags, objects, config and other state in static fields: a fresh
    // program starts from the values they had before the first test.
    static readonly Dictionary<FieldInfo, object> statics = new Dictionary<FieldInfo, object>();

    static Host()
    {
        foreach (var t in typeof(_Flags).Assembly.GetTypes())
            if (!t.ContainsGenericParameters)
                foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && !f.IsInitOnly) statics[f] = Copy(f.GetValue(null));
    }

    static object Copy(object v) => v is Array a ? a.Clone() : v;

    public static string Fresh()
    {
        string data = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", data);
        Engine.Reset();
        foreach (var s in statics) s.Key.SetValue(null, Copy(s.Value));
        return data;
    }

    public static T Add<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();
}
