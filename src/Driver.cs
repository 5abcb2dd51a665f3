using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The start: the engine creates this object. It makes the platform SDK class that platformSdkName
/// names and runs its Init; each frame it runs the calls queued with Invoke and ticks the timers.
/// </summary>
public class Driver : MonoBehaviour
{
    public static Driver Instance;

    private static readonly List<Action> queued = new List<Action>();

    /// <summary>Set in the engine's inspector, e.g. "PlatformSdkAndroidTaiwan".</summary>
    public string platformSdkName;

    public PlatformSdkBase platformSDK;

    /// <summary>Runs the action on the next Update, on the engine's frame.</summary>
    public static void Invoke(Action action)
    {
        queued.Add(action);
    }

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // Set before Init, since native answers during Init reach the SDK through Instance.
        platformSDK = (PlatformSdkBase)Activator.CreateInstance(Type.GetType(platformSdkName));
        platformSDK.Init(() => Welrovo.Util.LoggerHelper.Debug("platform sdk init complete: " + platformSdkName));
    }

    void Update()
    {
        Action[] actions = queued.ToArray();
        queued.Clear();
        foreach (Action action in actions)
        {
            action();
        }
        Welrovo.Util.TimerHeap.Tick();
    }
}
