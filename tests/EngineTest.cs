using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using BraroLia;
using BraroLia.Localization;
using BraroLia.LANRIDORShop;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test is a new run of the game: a fresh scene, prefs and singletons, and a console to read.</summary>
public abstract class EngineTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    protected readonly StringWriter output = new StringWriter();

    protected EngineTest()
    {
        Engine.Reset();
        foreach (var type in new[] { typeof(LANRIDORShopBalance), typeof(LANRIDORLocalization) })
            type.GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Console.SetOut(output);
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }

    protected string LastUrl()
    {
        return output.ToString().Split('\n').Last(l => l.StartsWith("Application.OpenURL: ")).Substring(21).Trim();
    }

    protected static GameObject[] Objects(string name, int count, GameObject parent = null)
    {
        return Enumerable.Range(0, count).Select(i => FirstScreen.Child(parent, name + i)).ToArray();
    }

    /// <summary>An object whose fields are set before it wakes, as a scene's are.</summary>
    protected static T Make<T>(Action<T> setup = null) where T : Component
    {
        var go = new GameObject(typeof(T).Name, typeof(RectTransform));
        go.SetActive(false);
        var component = go.AddComponent<T>();
        setup?.Invoke(component);
        go.SetActive(true);
        return component;
    }

    /// <summary>A prefab asset: kept out of the running scene under an inactive holder.</summary>
    protected static GameObject Prefab(string name, params Type[] components)
    {
        var holder = new GameObject("Assets");
        holder.SetActive(false);
        return FirstScreen.Child(holder, name, components);
    }

    protected static LANRIDORVariables LoadBalance()
    {
        var variables = FirstScreen.Child(null, "Variables", typeof(LANRIDORVariables)).GetComponent<LANRIDORVariables>();
        FirstScreen.Child(null, "Cloud", typeof(LANRIDORCloud));
        Engine.Step();
        Assert.True(LANRIDORShopBalance.Instance.IsInited);
        return variables;
    }
}
