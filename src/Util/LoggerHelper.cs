/*
 * Writes every message through Debug.Log, tagged with its level.
 */
namespace Welrovo.Util
{
    public static class LoggerHelper
    {
        public static void Debug(object message)
        {
            UnityEngine.Debug.Log("[Debug] " + message);
        }

        public static void Error(object message)
        {
            UnityEngine.Debug.Log("[Error] " + message);
        }
    }
}
