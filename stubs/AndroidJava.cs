// Stand-in for the engine's Android bridge: the phone's current activity, which the project's code
// calls by method name. It records each call in order, and Call<T> answers with the value the host
// set for that method name in answers.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public readonly List<(string method, object[] args)> calls = new List<(string method, object[] args)>();
        public readonly Dictionary<string, object> answers = new Dictionary<string, object>();

        public void Call(string methodName, params object[] args)
        {
            calls.Add((methodName, args));
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            object answer;
            return answers.TryGetValue(methodName, out answer) ? (T)answer : default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        // One activity, as on a phone.
        private static readonly AndroidJavaObject currentActivity = new AndroidJavaObject();

        public AndroidJavaClass(string className)
        {
        }

        // The code asks UnityPlayer for its one static field, currentActivity.
        public T GetStatic<T>(string fieldName)
        {
            return (T)(object)currentActivity;
        }
    }
}
