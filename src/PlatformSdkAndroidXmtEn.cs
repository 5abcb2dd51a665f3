/*
 * English Android platform with the same native login, log, pay and assistant calls as the Taiwan
 * build, but its assistant threshold is 12. Init attaches a Google Play Games component to jo and
 * reports completion right away. It adds a Facebook like task that opens a page and runs the
 * caller's callback from a TimerHeap timer. It also has network check and log calls that go to
 * native.
 */
using System;
using UnityEngine;

public class PlatformSdkAndroidXmtEn : PlatformSdkAndroid, IPlatformAssistant
{   
    private bool isShowAssistant = false;
    /// <summary>
    /// For example, roleLevel "12" makes the assistant due, while "11" does not.
    /// </summary>
    private int assistantLevel = 12;
    public bool IsNeedShowAssitant()
    {
        int level;
        bool succeed = Int32.TryParse(roleLevel, out level);
        return succeed && level >= assistantLevel && !isShowAssistant;
    }

    public void ShowAssistant()
    {
        // Marked shown before parsing, so a bad roleLevel still blocks later offers.
        isShowAssistant = true;
        int level;
        bool succeed = Int32.TryParse(roleLevel, out level);
        if (succeed)
        {
            jo.Call("showAssistant", level);
        }
        else
        {
            Welrovo.Util.LoggerHelper.Error("ShowAssistant: role level error!!" + roleLevel);
        }
    }

    public override void Init(Action InitCompleteCallback)
    {
        base.Init(InitCompleteCallback);

        platform = EnumPlatform.e_xmt_en;

        googlePlayGameServiceComponent = new GooglePlayGameServiceComponent(jo);

        OnInitComplete();
    }

    public override void ShowExitDialog()
    {
        jo.Call("showExitDialog");
    }

    protected override void SDKLogin()
    {
        jo.Call("login");
    }

    public override void LogEnterGame()
    {
    }

    public override void LogActivate()
    {
        jo.Call("LogActiveBeforeLogin");
    }

    public override void LogSelectServer()
    {
        jo.Call("LogSelectServer", serverID);
    }

    public override void LogCreateRole()
    {
        jo.Call("LogCreateRole", roleName);
    }

    /// <summary>
    /// An unparsable roleLevel sends nothing and only logs an error.
    /// </summary>
    public override void LogChangeLevel()
    {
        int level;
        bool succeed = Int32.TryParse(roleLevel, out level);
        if (succeed)
        {
            jo.Call("LogRoleLevel", level);
        }
        else
        {
            Welrovo.Util.LoggerHelper.Error("LogChangeLevel: role level error!!" + roleLevel);
        }
    }

    public override void LogUnregister()
    {
        jo.Call("LogUnregister", serverID);
    }

    /// <summary>
    /// Sends roleLevel, roleId and serverID as they are, after the item id and isShowMC
    /// ("True"/"False").
    /// </summary>
    public override void Pay(PayData payData)
    {
        jo.Call("pay",
                payData.appItemId,
                payData.isShowMC.ToString(),
                roleLevel,
                roleId,
                serverID,
                payData.price,
                payData.callbackInfo);
    }

    /// <summary>
    /// Only the latest FacebookLikeTask callback is kept, so a second call replaces it. It runs once:
    /// the first timer to fire clears it.
    /// </summary>
    private Action fbCallback;

    /// <summary>
    /// The callback fires when the TimerHeap timer (5000, 0) runs, whether or not the user liked
    /// the page.
    /// </summary>
    public void FacebookLikeTask(Action callback)
    {
        fbCallback = callback;

        string url = "https://www.facebook.com/example.game.page";

        OpenUrlByBrowser(url);

        Welrovo.Util.TimerHeap.AddTimer(5000, 0, FacebookLikeTaskComplete);
    }

    private void FacebookLikeTaskComplete()
    {
        if (fbCallback != null)
        {
            Action callback = fbCallback;
            fbCallback = null;
            callback();
        }
    }

    public override void CheckNetwork(string host)
    { 
        jo.Call("checkNetwork",host);
    }

    /// <summary>
    /// logType travels as its integer value in decimal text; for example, an enum value of 3 is
    /// sent as "3".
    /// </summary>
    public override void LogNetwork(string host, NetworkError logType, string logDetail)
    {
        String t = ((int)logType).ToString();
        jo.Call("sendNetworkLog",host,t,logDetail);
    }   
}
