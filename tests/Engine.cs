using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the engine's and the phone's part, as example/ does. The scene, the activity and the
/// singletons are static, so each test starts the game anew and the tests run one at a time.
/// </summary>
static class Engine
{
    public static readonly AndroidJavaObject Activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
    public static StringWriter Log;

    /// <summary>A new start of the game: setup (answers, Kakao user, prefs) runs before Driver starts platform.</summary>
    public static PlatformSdkBase Start(string platform, Action setup = null)
    {
        Frame(3600); // timers an earlier test left run out on its own objects
        GameObject.ClearScene();
        UIRoot.list.Clear();
        PlayerPrefs.DeleteAll();
        Activity.calls.Clear();
        Activity.answers.Clear();
        KakaoNativeExtension.Instance = new KakaoNativeExtension();
        KakaoLocalUser.Instance = new KakaoLocalUser();
        typeof(FacebookPluginManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Console.SetOut(Log = new StringWriter());
        if (setup != null)
            setup();
        new GameObject("UIRoot").AddComponent<UIRoot>();
        if (platform == null)
            return null;
        new GameObject("Driver").AddComponent<Driver>().platformSdkName = platform;
        Frame(0.02f);
        Activity.calls.Clear();
        return Driver.Instance.platformSDK;
    }

    public static void Frame(float seconds)
    {
        MonoBehaviour.RunFrame(seconds);
    }

    public static void Send(string objectName, string method, string arg = null)
    {
        GameObject.Find(objectName).SendMessage(method, arg);
    }

    /// <summary>The activity's calls since the start, as "method(arg,arg)".</summary>
    public static List<string> Calls
    {
        get { return Activity.calls.Select(c => c.method + "(" + string.Join(",", c.args) + ")").ToList(); }
    }

    public static List<string> Events(params string[] eventTypes)
    {
        List<string> raised = new List<string>();
        foreach (string eventType in eventTypes)
            Welrovo.Util.EventDispatcher.AddEventListener(eventType, () => raised.Add(eventType));
        return raised;
    }
}
