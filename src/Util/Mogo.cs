namespace Mogo.GameData
{
    public static class SDKData
    {
        /// <summary>The activity's network type, read by AndroidHandler.init.</summary>
        public static string NetWorkType;
    }
}

namespace Mogo.Util
{
    public static class SystemConfig
    {
        /// <summary>The event page's XML file, which the activity opens.</summary>
        public static string EventXMLPath = "event.xml";
    }
}
