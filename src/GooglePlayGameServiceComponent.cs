/*
 * Wraps Google Play Games calls made on a given Android Java object. The constructor makes a
 * persistent GameObject with a GooglePlayGameServiceReceiver bound to this instance, and its
 * connect and disconnect callbacks set isConnected. Connect calls native only while disconnected,
 * and Disconnect only while connected. Achievement and leaderboard calls are silently dropped
 * while isConnected is false.
 */
using UnityEngine;
using Welrovo.Util;

public class GooglePlayGameServiceComponent
{
    private bool _isConnected = false;

    private AndroidJavaObject jo;//安卓类
    private GameObject GooglePlayGameServiceCBObj = null; //回调类
    
    /// <summary>
    /// Each construction creates another receiver GameObject, so one component per platform SDK is
    /// expected.
    /// </summary>
    public GooglePlayGameServiceComponent(AndroidJavaObject _jo)
    {
        jo = _jo;
        GooglePlayGameServiceCBObj = new GameObject();
        GooglePlayGameServiceCBObj.name = "GooglePlayGameServiceCBObj";
        GooglePlayGameServiceReceiver receiver = GooglePlayGameServiceCBObj.AddComponent<GooglePlayGameServiceReceiver>();
        // Init must run before any native callback arrives; otherwise the receiver's component
        // field is null and OnConnected throws.
        receiver.Init(this);        
        GameObject.DontDestroyOnLoad(GooglePlayGameServiceCBObj);
    }
    /// <summary>
    /// 是否登录成功
    /// </summary>
    public bool isConnected
    {
        get
        {
            return _isConnected;
        }
        set
        {
            _isConnected = value;
        }
    }
    public void Connect()
    {
        if (!isConnected)
        {
            // The flag turns true only in the receiver's OnConnected, so repeated Connect calls
            // before that each reach native.
            jo.Call("connectGoogle");
        }
    }
    public void Disconnect()
    {
        if (isConnected)
        {
            jo.Call("disconnectGoogle");
        }
    }
    public void OpenGoogleAchievementIntent()
    {
        if (!isConnected)
        {
            return;
        }

        jo.Call("openGoogleAchievementIntent");
    }
    public void OpenGoogleLeaderBoardIntent()
    {
        if (!isConnected)
        {
            return;
        }

        jo.Call("openGoogleLeaderBoardIntent");
    }

    public void UnlockAchievement(string achievementName)
    {
        if (!isConnected)
        {
            return;
        }

        jo.Call("unlockAchievement", achievementName);
    }

    public void IncrementAchievement(string achievementName, int step)
    {
        if (!isConnected)
        {
            return;
        }

        // step is passed through unchanged; no range check is made here.
        jo.Call("incrementAchievement", achievementName, step);
    }

    public void SubmitLeaderboardScore(string leaderboardName, int score)
    {
        if (!isConnected)
        {
            return;
        }

        jo.Call("submitLeaderboardScore", leaderboardName, score);
    }


}
