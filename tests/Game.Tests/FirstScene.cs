using System;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;

[assembly: NewRun]

// Every test starts as a new run of the program, whatever ran before it in this process.
[AttributeUsage(AttributeTargets.Assembly)]
class NewRun : Xunit.Sdk.BeforeAfterTestAttribute
{
    public override void Before(MethodInfo test)
    {
        FirstScene.NewRun();
    }
}

static class FirstScene
{
    const BindingFlags Statics = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    // What a new run has: the engine reset, no prefab registered, and every static field of the game
    // and of NGUI (singletons, flags, settings, counts) back at its first value: cleared, then its
    // type's initializer run again, base types first.
    public static void NewRun()
    {
        Engine.Reset();
        ((System.Collections.IDictionary)typeof(Resources).GetField("sPrefabs", Statics).GetValue(null)).Clear();
        Type[] types = typeof(GameWorld).Assembly.GetTypes().Concat(typeof(UILabel).Assembly.GetTypes())
            .Where(t => !t.ContainsGenericParameters && !t.IsDefined(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute)))
            .OrderBy(Depth).ToArray();
        foreach (FieldInfo f in types.SelectMany(t => t.GetFields(Statics)).Where(f => !f.IsLiteral && !f.IsInitOnly))
        {
            f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
        }
        foreach (Type t in types.Where(t => t.TypeInitializer != null))
        {
            DynamicMethod rerun = new DynamicMethod("Rerun", null, null, t, true);
            rerun.GetILGenerator().Emit(OpCodes.Call, t.TypeInitializer);
            rerun.GetILGenerator().Emit(OpCodes.Ret);
            rerun.Invoke(null, null);
        }
    }

    static int Depth(Type t)
    {
        return t.BaseType == null ? 0 : 1 + Depth(t.BaseType);
    }

    // The first scene, as the host makes it: its prefabs and the launcher.
    public static void StartLauncher()
    {
        Program.RegisterPrefabs();
        new GameObject("GameLauncher").AddComponent<GameLauncher>();
    }
}
