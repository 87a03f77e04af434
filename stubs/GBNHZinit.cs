// Stand-in for the publisher's ad and cross-promotion SDK: no ads and no network. Once started it
// reports its load (true) to the listeners on a later frame, as its download would.
using System;
using UnityEngine;

public class GBNHZinit : MonoBehaviour
{
    public string urlPolicy = "";

    static Action<bool> onLoad;
    static bool loaded;
    static string loadedPolicy = "";
    int framesSinceStart;

    public static string GetUrlPolicy()
    {
        return loadedPolicy;
    }

    public static void AddOnLoadListener(Action<bool> listener)
    {
        if (loaded) listener(true);
        else onLoad += listener;
    }

    public static void RemoveOnLoadListener(Action<bool> listener)
    {
        onLoad -= listener;
    }

    void Update()
    {
        if (loaded || ++framesSinceStart < 2) return;
        loaded = true;
        loadedPolicy = urlPolicy;
        var listeners = onLoad;
        onLoad = null;
        listeners?.Invoke(true);
    }

    void OnDestroy()
    {
        loaded = false;
        loadedPolicy = "";
    }
}
