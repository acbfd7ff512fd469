// Starts the game anew inside the test process, as a new start of the player would: every static field of the
// game's scripts back to its first value, the engine stand-in reset, the example's scenes loaded from MainMenu.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Fresh
{
    private const BindingFlags ALL = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
    private static readonly MethodInfo s_clsClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
    /// <summary>
    /// Taken once, at the first use of Fresh, before any test has changed a static.
    /// </summary>
    private static readonly List<(FieldInfo, object)> s_lstFirst = Snapshot();

    private static List<(FieldInfo, object)> Snapshot()
    {
        Type[] types = typeof(GlobalClass).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters).ToArray();
        // Static constructors run first so that the snapshot holds the values their initializers
        // set.
        foreach (Type t in types) RuntimeHelpers.RunClassConstructor(t.TypeHandle);
        // Constants and readonly statics are left out, so they are never reset between starts.
        return types.SelectMany(t => t.GetFields(ALL | BindingFlags.Static)).Where(f => !f.IsLiteral && !f.IsInitOnly)
                    .Select(f => (f, Copy(f.GetValue(null)))).ToList();
    }

    private static object Copy(object v)
    {
        // Engine objects and delegates go back to null rather than being copied, because each
        // start builds its scene anew.
        if (v == null || v is Delegate || v is UnityEngine.Object) return null;
        Type t = v.GetType();
        if (t.IsPrimitive || t.IsEnum || v is string) return v;
        Array a = v as Array;
        if (a != null)
        {
            Array b = (Array)a.Clone();
            for (int i = 0; i < b.Length; i++) b.SetValue(Copy(a.GetValue(i)), i);
            return b;
        }
        // DeclaredOnly limits GetFields to one type, so the walk up BaseType is what deep-copies
        // the inherited fields too.
        object c = s_clsClone.Invoke(v, null);
        for (; t != null; t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(ALL | BindingFlags.Instance)) f.SetValue(c, Copy(f.GetValue(v)));
        }
        return c;
    }

    // a new start of the game with its saved files in dir (a new empty folder when none)
    public static string Start(string dir = null, int seed = 0)
    {
        Host.Reset();
        // Each value is copied again, so changes made during one run never reach the snapshot.
        foreach ((FieldInfo f, object v) in s_lstFirst) f.SetValue(null, Copy(v));
        dir = dir ?? Directory.CreateTempSubdirectory("gears").FullName;
        Player.Start(dir, seed);
        return dir;
    }

    public static void Run(params string[] lines)
    {
        foreach (string line in lines) Player.Run(line);
    }

    public static GameObject Find(string path) { return Player.Find(path); }
    public static T Find<T>(string path) { return Player.Find(path).GetComponent<T>(); }
    public static bool Active(string path) { GameObject go = Player.Find(path); return go != null && go.activeInHierarchy; }
    public static string[] File(string dir, string name) { return System.IO.File.ReadAllLines(Path.Combine(dir, name)); }

    public static void NoErrors()
    {
        Assert.DoesNotContain(Host.Log, l => l.Contains("Exception"));
    }
}
