/*
 * Bridges the game to a native Android Facebook plugin through a lazily created singleton. The
 * singleton borrows the Java object of the current Android platform SDK and creates a persistent
 * FacebookPluginReceiver object. Friend-list and invite calls go out through that Java object.
 * Results come back through the receiver, which fills the friends list and clears isGettingData.
 * The like task opens a page in the browser and runs the caller's callback later from a TimerHeap
 * timer.
 */
using System.Collections.Generic;
using UnityEngine;

//fb管理器
public class FacebookPluginManager
{
    private AndroidJavaObject jo;//安卓类
    private GameObject FacebookPluginCBObj = null; //回调类

    private FacebookPluginManager()
    {
        // Driver.Instance.platformSDK must already be a PlatformSdkAndroid when Instance is first
        // read. Otherwise the as-cast yields null and reading currentJo throws.
        jo = (Driver.Instance.platformSDK as PlatformSdkAndroid).currentJo;
        FacebookPluginCBObj = new GameObject();
        FacebookPluginCBObj.name = "FacebookPluginCBObj";
        FacebookPluginCBObj.AddComponent<FacebookPluginReceiver>();
        // DontDestroyOnLoad keeps the receiver alive across scene loads, so late native callbacks
        // still land on it.
        GameObject.DontDestroyOnLoad(FacebookPluginCBObj);
    }
    private static FacebookPluginManager _instance = null;
    public static FacebookPluginManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new FacebookPluginManager();
            }
            return _instance;
        }
    }


    public delegate void VOID_NONE_ARGS();
    public delegate void VOID_1STR_ARGS(string text1);

    public bool isFirstPageFriends = true;
    public bool isGettingData = false;

    public int friendLimit = 50;

    public List<FbFriendInfo> friends = new List<FbFriendInfo>();

    public string inviteTitle = "title";
    public string inviteContent = "content";

    public System.Action fbCallback;

    /// <summary>
    /// Friends are deduplicated by imageUrl alone. A second entry with the same URL is dropped,
    /// even if its id or name differs.
    /// </summary>
    public void AddFriendInfo(string id, string name, string imageUrl)
    {
        for (int i = 0; i < friends.Count; i++)
        {
            if (friends[i].imageUrl == imageUrl)
            {
                return;
            }
        }

        FbFriendInfo friend = new FbFriendInfo(id, name, imageUrl);

        friends.Add(friend);
    }

    public void GetFbFriends(List<string> invitedList)
    {
        // Only one request runs at a time. Each answer (success, null or error) clears the flag.
        if (isGettingData)
        {
            return;
        }

        isGettingData = true;

        jo.Call("getFacebookFriendList");
    }

    /// <summary>
    /// Ids are sent as one string joined by the separator, e.g. ["a","b"] becomes "a@%%$!b".
    /// content is also stored in inviteContent.
    /// </summary>
    public void InviteFbFriend(List<string> inviteList,string content ){
        //设置请求信息
        inviteContent = content;
        jo.Call("inviteFacebookFriends",string.Join("@%%$!",inviteList.ToArray()),inviteContent);
    } 

    #region  跳转相关

    /// <summary>
    /// Replaces any pending fbCallback, so only the latest call's callback runs, once, when the
    /// first TimerHeap timer (5000, 0) fires. Nothing checks whether the page was actually liked.
    /// </summary>
    public void FacebookLikeTask(System.Action callback)
    {
        UnityEngine.Debug.Log("FacebookLikeTask");
        fbCallback = () =>
        {
            callback();
        };

        string url = "https://www.facebook.com/ExampleGameEN";
        Driver.Instance.platformSDK.OpenUrlByBrowser(url);

        Welrovo.Util.TimerHeap.AddTimer(5000, 0, FacebookLikeTaskComplete);
    }

    private void FacebookLikeTaskComplete()
    {
        if (fbCallback != null)
        {
            // Cleared before it runs, so a timer left by an earlier call finds nothing to run.
            System.Action callback = fbCallback;
            fbCallback = null;
            callback();
            UnityEngine.Debug.Log("fb点赞回调不为空");
        }
        else
        {
            UnityEngine.Debug.Log("fb点赞回调为空");
        }
    }

    #endregion
}
/// <summary>
/// 好友数据
/// </summary>
public class FbFriendInfo //: PlatformSDKFriendInfo
{
    /// <summary>
    /// id
    /// </summary>
    public string id;
    /// <summary>
    /// 名字
    /// </summary>
    public string name;
    /// <summary>
    /// 头像URL
    /// </summary>
    public string imageUrl;
    /// <summary>
    /// 头像
    /// </summary>
    public Texture2D texture;
    /// <summary>
    /// 已下载计数
    /// </summary>
    public int downLoadCount;

    /// <summary>
    /// Only id, name and imageUrl are set here; texture stays null and downLoadCount 0.
    /// </summary>
    public FbFriendInfo(string id, string name, string imageUrl)
    {
        this.id = id;
        this.name = name;
        this.imageUrl = imageUrl;
    }
}
