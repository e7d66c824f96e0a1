using System;
using System.IO;
using UnityEngine;

/// <summary>Drives the example's scenes through the engine stand-in, as the example does.</summary>
static class Host
{
    static StringWriter output;

    /// <summary>A fresh run with nothing saved, at that scene.</summary>
    public static void Start(int scene)
    {
        Engine.Reset(1);
        Scenes.Register();
        Console.SetOut(output = new StringWriter());
        Engine.Load(scene);
    }

    public static void Frames(int n)
    {
        for (; n > 0; n--) Engine.Frame();
    }

    public static void Click(string name)
    {
        Assert(Engine.Click(name), "no active button " + name);
        Engine.Frame();
    }

    public static void Keys(params KeyCode[] keys) => Engine.Hold(keys);

    public static T Get<T>(string name) where T : Component => Engine.Find(name).GetComponent<T>();

    public static Transform At(string name) => Engine.Find(name).transform;

    public static bool Active(string name) => Engine.Find(name);

    /// <summary>What the services and the game printed since the last call.</summary>
    public static string Printed()
    {
        var text = output.ToString();
        output.GetStringBuilder().Clear();
        return text;
    }

    static void Assert(bool condition, string message)
    {
        if (!condition) throw new InvalidOperationException(message);
    }
}
