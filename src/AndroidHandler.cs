/*
 * A lazily created singleton that forwards calls from C# to the current Android activity through
 * Unity's JNI wrappers. init must run first: it creates a persistent receiver GameObject, stores
 * the activity in the static jo, and then queries the device once. Every other method passes its
 * call on to a Java method on jo, so calling any of them before init hits a null jo. Of the device
 * queries, only getNetWorkType keeps its result, in SDKData.NetWorkType.
 */
using UnityEngine;
using Mogo.GameData;
using Mogo.Util;

public class AndroidHandler
{
    private static AndroidHandler _instance;
    public static AndroidHandler Instance
    {
        get {
            // The check has no lock, so the instance is created on the first access.
            if (_instance == null)
            {
                _instance = new AndroidHandler();
            }
            return _instance;
        }
    }
    private static AndroidJavaClass jc;
    public static AndroidJavaObject jo;

    public static GameObject AndroidCBObj;
    public void init()
    {
        Welrovo.Util.LoggerHelper.Debug("AndroidHandler.init");
        AndroidCBObj = new GameObject();
        // Callbacks sent by GameObject name reach AndroidReceiverBase only while this name stays
        // unchanged.
        AndroidCBObj.name = "AndroidCBObj";
        AndroidCBObj.AddComponent<AndroidReceiverBase>();
        // DontDestroyOnLoad keeps the receiver alive across scene loads, so callbacks still have a
        // target.
        GameObject.DontDestroyOnLoad(AndroidCBObj);
        jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        // currentActivity is the Java object that every later call targets, and jo stays null
        // until this line runs.
        jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        isSurportUserCenter();
        getNetWorkType();
        getMacAddress();
        getDeviceID();
        getOSName();
        getOSVersion();
        getPhoneBrand();
        getPhoneType();
        getWeithAndHeight();
        getOperator();
    }

    

    void getDeviceID()
    {
        jo.Call("getDeviceID");
        Welrovo.Util.LoggerHelper.Debug("GetDeviceID");
    }
    /// <summary>
    /// The Java method's string return value is stored in SDKData.NetWorkType.
    /// </summary>
    void getNetWorkType()
    {
        //获得网络类型
        SDKData.NetWorkType = jo.Call<string>("getNetWorkType");
    }
    void getMacAddress()
    {
        jo.Call<string>("getMacAddress");
    }
    public void reStart()
    {
        jo.Call("reStart");
    }
    void getOSName()
    {
        jo.Call("getOSName");
    }
    void getOSVersion()
    {
        jo.Call("getOSVersion");
    }
    void getPhoneBrand()
    {
        jo.Call("getPhoneBrand");
    }
    void getWeithAndHeight()
    {
        jo.Call("getWeithAndHeight");
    }
    void getOperator()
    {
        jo.Call("getOperator");
    }
    void getPhoneType()
    {
        jo.Call("getPhoneType");
    }

    public void gotoNetworkSetting()
    {
        jo.Call("gotoNetworkSetting");
    }
    public void PopMessage()
    {
        // The event XML path from SystemConfig is the Java method's only argument.
        jo.Call("openEvent", SystemConfig.EventXMLPath);
    }
    public void StartToRecordVoice()
    {
        jo.Call("StartToRecordVoice"
        );
    }
    public void StopTalk()
    {
        jo.Call("stopTalk");
    }
    public void PlayRecordVoice(string path)
    {
        jo.Call("PlayRecordVoice",
        path);
    }
    public void ReleaseSoundResource()
    {
        jo.Call("ReleaseSoundResource");
    }
    public void PauseSound()
    {
        jo.Call("PauseSound");
    }
    public void ContinueToPlaySound()
    {
        jo.Call("ContinueToPlaySound");
    }
    public void OpenUrlByBrowser(string url)
    {
        jo.Call("OpenUrlByBrowser", url);
    }
    public void isSurportUserCenter()
    {
        jo.Call("isSurportUserCenter");
    }
    public void showUserCenter()
    {
        jo.Call("showUserCenter");
    }

    /// <summary>
    /// 接收手柄震动的方法
    /// 左边震动右边震动
    /// </summary>
    /// <param name="right"></param>
    /// <param name="left"></param>
    public void setGamePadVibrate(float left, float right)
    {
        // Both floats are sent as strings from float.ToString(), which uses the current culture's
        // number format.
        jo.Call("setVibrate", left.ToString(), right.ToString());
    }

    public void tencentShare(int targetID, string shareText)
    {
        jo.Call("tencentShare", targetID, shareText);
    }
}
