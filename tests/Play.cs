using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the program anew, from empty PlayerPrefs, in one of the example's scenes.</summary>
public abstract class Play : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected Play()
    {
        Console.SetOut(output);
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Engine.BuildScene = Scenes.Build;
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Store.acceptsForTest = false;
    }

    /// <summary>Loads a scene and lets its first frame run.</summary>
    protected static void Open(string scene)
    {
        Engine.Load(scene);
        Engine.Frame(1 / 60f);
    }

    protected static void Wait(float seconds) { Engine.Run(seconds); }

    /// <summary>What was printed since the last call.</summary>
    protected string Printed()
    {
        var text = output.ToString();
        output.GetStringBuilder().Clear();
        return text;
    }

    protected static T Find<T>() where T : Component { return (T)UnityEngine.Object.FindObjectOfType(typeof(T)); }
}
