// The host's part, played as the engine and the phone would: it builds the scene the engine loads
// (an NGUI UIRoot and the Driver with the platform named on the command line), runs frames so that
// timers fire, prints each call made to the activity, and delivers each line typed on stdin,
// "<object> <method> [arg]", as a native message, until stdin closes.
using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

class Program
{
    static void Main(string[] args)
    {
        new GameObject("UIRoot").AddComponent<UIRoot>();
        Driver driver = new GameObject("Driver").AddComponent<Driver>();
        driver.platformSdkName = args.Length > 0 ? args[0] : "PlatformSdkAndroidTaiwan";
        AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");

        ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
        bool closed = false;
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
                lines.Enqueue(line);
            closed = true;
        }) { IsBackground = true }.Start();

        int printed = 0;
        System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        while (!closed || !lines.IsEmpty)
        {
            MonoBehaviour.RunFrame((float)clock.Elapsed.TotalSeconds - Time.realtimeSinceStartup);
            string line;
            while (lines.TryDequeue(out line))
            {
                string[] parts = line.Split(new[] { ' ' }, 3);
                GameObject target = GameObject.Find(parts[0]);
                if (target == null || parts.Length < 2)
                    Console.WriteLine("no object or method: " + line);
                else
                    target.SendMessage(parts[1], parts.Length > 2 ? parts[2] : null);
            }
            for (; printed < activity.calls.Count; printed++)
                Console.WriteLine("activity." + activity.calls[printed].method + "(" + string.Join(", ", activity.calls[printed].args) + ")");
            Thread.Sleep(20);
        }
    }
}
