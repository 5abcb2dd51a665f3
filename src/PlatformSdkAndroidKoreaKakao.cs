/*
 * Kakao login variant of the Korean Android platform. Init sets the platform and shows a splash
 * texture, and a TimerHeap timer removes it later. Then either the native agreement page opens,
 * with OnCloseAgreementPage continuing afterwards, or the event page opens and Kakao init starts;
 * Kakao's completion finally calls OnInitComplete. Login checks authorization, logs in if needed,
 * then fetches the local user. After that it passes the token, user id and nickname to native
 * "login" through Driver.Invoke. Logout and unregister restart the game on success; every error
 * only shows a toast.
 */
using System;
using UnityEngine;

public class PlatformSdkAndroidKoreaKakao : PlatformSdkAndroidKorea
{
    /// <summary>
    /// go and t2d hold the splash object and its texture until UnshowBanner destroys and unloads
    /// them.
    /// </summary>
    private GameObject go;
    private Texture2D t2d;
    /// <summary>
    /// access_token, nick_name and kakao_userId are filled by OnLocalUserComplete and read by
    /// SsjjLogin, so they are unset before the local user arrives.
    /// </summary>
    private string access_token;
    private string nick_name;
    public string kakao_userId;

    public override void Init(Action InitCompleteCallback)
    {
        base.Init(InitCompleteCallback);
        toast("kakao init");

        // The platform is assigned after base.Init returns.
        platform = EnumPlatform.e_korea_android_kakao;
        ShowSplash();
    }

    protected override Type GetAndroidReceiverType()
    {
        return typeof(AndroidReceiverKoreaKakao);
    }

    public override bool acceptAutoLogin
    {
        // Auto-login is offered only when login is neither finished nor in progress and Kakao
        // holds a valid cached token.
        get { return loginState != PlatformSDKLoginState.Login_Finish && loginState != PlatformSDKLoginState.Logining && KakaoNativeExtension.hasValidTokenCache(); }
    }

    //显示开场logo
    private void ShowSplash()
    {
        // Needs at least one UIRoot. Depth 999 and a size of 1280x720 are meant to cover the UI
        // drawn beneath.
        go = NGUITools.AddChild(UIRoot.list[0].gameObject);
        UITexture ut = go.AddComponent<UITexture>();
        t2d = Resources.Load("HotUpdate/Korea_Splash", typeof(Texture2D)) as Texture2D;
        ut.mainTexture = t2d;
        ut.width = 1280;
        ut.height = 720;
        ut.depth = 999;
        
        Welrovo.Util.TimerHeap.AddTimer(5000, 0, UnshowBanner);
    }

    /// <summary>
    /// Kakao init is deferred until the splash is gone, and until the agreement is closed when one
    /// must be shown.
    /// </summary>
    private void UnshowBanner()
    {
        GameObject.Destroy(go);
        Resources.UnloadAsset(t2d);
        if (IsNeedShowAgreement)
        {
            ShowUserAgreementPage();
        }
        else
        {
            ShowEventPage();
            KakaoNativeExtension.Instance.Init(
                            new KakaoResponseHandler.CompleteDelegate(OnKakaoInitComplete), 
                            new KakaoResponseHandler.CompleteDelegate(OnKakaoTokenHandler));            
        }
    }

    /// <summary>
    /// With a valid token cache, the agreement is needed only if native "IsAgreed" returns exactly
    /// "false". Without one, it is needed unless PlayerPrefs "isKakaoNeedShowAgreement" is 1; this
    /// class only reads that key.
    /// </summary>
    private bool IsNeedShowAgreement
    {
        get
        {
            if (KakaoNativeExtension.hasValidTokenCache())
            {
                return jo.Call<string>("IsAgreed") == "false";
            }
            else
            {
                if (PlayerPrefs.GetInt("isKakaoNeedShowAgreement", 0) == 1)
                    return false;
                return true;
            }
        }
    }


    //展示用户协议
    private void ShowUserAgreementPage()
    {
        jo.Call("showAgree");
    }

    /// <summary>
    /// Runs the same steps as UnshowBanner's else branch, so Kakao init starts only after the
    /// agreement page closes.
    /// </summary>
    public void OnCloseAgreementPage()
    {
        ShowEventPage();
        KakaoNativeExtension.Instance.Init(
                        new KakaoResponseHandler.CompleteDelegate(OnKakaoInitComplete),
                        new KakaoResponseHandler.CompleteDelegate(OnKakaoTokenHandler));                     
    }

    private void ShowEventPage()
    {
        jo.Call("showEventPage");
    }

    /// <summary>
    /// Platform startup is reported complete only when Kakao init finishes, not when Init returns.
    /// </summary>
    private void OnKakaoInitComplete()
    {
        toast("kakao init complete.");
        base.OnInitComplete();
    }

    private void OnKakaoTokenHandler()
    {
        toast("kakao token handler, is valid token cache? " + KakaoNativeExtension.hasValidTokenCache());
    }

    //原生登陆。
    protected override void SDKLogin()
    {
        toast("kakao sdk login.");
        KakaoNativeExtension.Instance.Authorized(new KakaoResponseHandler.AuthorizedDelegate(OnKakaoAuthorized));
    }

    /// <summary>
    /// An already authorized session skips the Kakao login step and goes straight to the local user
    /// request.
    /// </summary>
    private void OnKakaoAuthorized(bool authorized)
    {
        toast("kakao on authorized." + authorized);
        if (authorized)
        {
            RequestLocalUser();
        }
        else
        {
            KakaoNativeExtension.Instance.Login(new KakaoResponseHandler.CompleteDelegate(OnKakaoLoginSuccess),
                                                new KakaoResponseHandler.ErrorDelegate(OnKakaoLoginError));
        }
    }

    private void OnKakaoLoginSuccess()
    {
        toast("kakao on login success.");
        RequestLocalUser();
    }

    private void OnKakaoLoginError(string status, string message)
    {
        toast("kakao on login error: " + status + "  " + message);
    }

    //获取用户信息。
    private void RequestLocalUser()
    {
        toast("kakao request local user.");
        KakaoNativeExtension.Instance.LocalUser(new KakaoResponseHandler.CompleteDelegate(OnLocalUserComplete),
                                                new KakaoResponseHandler.ErrorDelegate(OnLocalUserError));
    }

    private void OnLocalUserComplete()
    {
        access_token = KakaoNativeExtension.getAccessToken();
        nick_name = KakaoLocalUser.Instance.nickName;
        kakao_userId = KakaoLocalUser.Instance.userId;
        // The toast shows the nickname and id passed through EncryptData, not as plain text.
        toast(":" + EncryptData(nick_name) + " : " + EncryptData(kakao_userId));

        Driver.Invoke(SsjjLogin);
    }

    //sDK 统一登陆
    private void SsjjLogin()
    {
        // Arguments go in the order token, user id, nickname. ToString throws if any of them is
        // still null.
        jo.Call("login", new object[] { access_token.ToString(), kakao_userId.ToString(), nick_name.ToString() });        
    }

    private void OnLocalUserError(string status, string message)
    {
        toast("kakao on local user error. " + status + ", " + message);
    }
    
    //获取好友。
    public override void RequestFriends(Action requestFriendCallback)
    {
        // Success goes to OnRequestFriendsComplete; an error only shows a toast.
        base.RequestFriends(requestFriendCallback);
        KakaoNativeExtension.Instance.Friends(new KakaoResponseHandler.CompleteDelegate(OnRequestFriendsComplete),
                                              new KakaoResponseHandler.ErrorDelegate(OnFriendError));
    }

    private void OnFriendError(string status, string message)
    {
        toast("kakao on friend error. " + status + ", " + message);

    }

    //进入登陆界面。
    protected override void SDKLoginOut()
    {
        toast("kakao on SDKLoginOut");
        KakaoNativeExtension.Instance.Logout(new KakaoResponseHandler.CompleteDelegate(SDKLoginOutComplete),
                                       new KakaoResponseHandler.ErrorDelegate(OnSDKLoginOutError));
        
    }

    private void SDKLoginOutComplete()
    {
        toast("kakao on SDKLoginOutComplete");
        Restart(); 
    }

    private void OnSDKLoginOutError(string status, string message)
    {
        toast("kakao on logout error. " + status + ", " + message);
    }

    protected override void SDKUnregister()
    {
        toast("kakao on SDKUnregister");
        KakaoNativeExtension.Instance.Unregister(
            new KakaoResponseHandler.CompleteDelegate(SDKUnregisterComplete),
            new KakaoResponseHandler.ErrorDelegate(SDKUnregisterError)
        );
    }

    /// <summary>
    /// UnregisterComplete runs before Restart, so its work happens before the game restarts.
    /// </summary>
    private void SDKUnregisterComplete()
    {
        toast("kakao on SDKUnregisterComplete");
        UnregisterComplete();
        Restart();
    }

    private void SDKUnregisterError(string status, string message)
    {
        toast("kakao on unregister error. " + status + ", " + message);
    }

    /// <summary>
    /// Each char is XORed with 0x1f, so the length is unchanged and applying it twice restores the
    /// input. For example, 'A' (0x41) becomes '^' (0x5E). A null data throws in the foreach.
    /// </summary>
    public override string EncryptData(string data)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        foreach (char c in data)
        {
            char newC = (char)(c ^ 0x1f);
            sb.Append(newC);
        }
        return sb.ToString();
    }
}
