/*
 * Holds the login, account, role and device state that the game and the platform code share, and
 * passes each public request to a protected or virtual hook that a platform class overrides. A
 * request stores its callback and then calls the hook. The matching On... method, called once the
 * platform answers, updates the state and runs that callback. Every hook and device getter is
 * empty here, so the base alone answers nothing and fills no device field.
 */
using System;

/// <summary>
/// Base of every platform SDK class: the state that the game and the native receivers share, and
/// the calls that each platform overrides. The base itself calls nothing native.
/// </summary>
public class PlatformSdkBase
{
    /// <summary>
    /// The value is 0, which is no member, until Login runs. Login sets Logining and OnLoginSuccess
    /// sets Login_Finish.
    /// </summary>
    public PlatformSDKLoginState loginState;
    public string extraData;
    public string platformAccount;
    public string uid;
    public string payType;

    // Role fields, set by the game before the event logs and pay read them.
    public string roleLevel;
    public string roleId;
    public string roleName;
    public string serverID;

    public EnumPlatform platform;
    public string constOsName;
    public string deviceId;
    public string networkType;
    public string macAddress;
    public string osName;
    public string osVersion;
    public string phoneBrand;
    public string phoneType;
    public string phoneWidthAndHeight;
    public string operators;

    public GooglePlayGameServiceComponent googlePlayGameServiceComponent;

    /// <summary>
    /// Each field holds only the latest handler, so a second Init, Login or RequestFriends replaces
    /// the earlier one. None is cleared after it runs, so a repeated completion calls the handler
    /// again.
    /// </summary>
    private Action initCompleteCallback;
    private Action loginCallback;
    private Action requestFriendCallback;

    /// <summary>
    /// Keeps the callback and reads the device info. Completion is reported by the platform, through
    /// OnInitComplete, when its own startup is done.
    /// </summary>
    public virtual void Init(Action InitCompleteCallback)
    {
        // The callback is kept first, and then the nine device getters run. They are empty here,
        // so a platform class must override them to fill the device fields.
        initCompleteCallback = InitCompleteCallback;
        GetDeviceID();
        GetNetWorkType();
        GetMacAddress();
        GetOSName();
        GetOSVersion();
        GetPhoneBrand();
        GetPhoneType();
        GetWeithAndHeight();
        GetOperator();
    }

    protected void OnInitComplete()
    {
        // A null callback is skipped, so Init(null) is allowed.
        if (initCompleteCallback != null)
            initCompleteCallback();
    }

    /// <summary>The handler runs on success, after extraData is set.</summary>
    public void Login(Action loginCallback)
    {
        this.loginCallback = loginCallback;
        // Logining is set before SDKLogin runs, so if an answer comes during SDKLogin and calls
        // OnLoginSuccess, Login_Finish is not overwritten back to Logining.
        loginState = PlatformSDKLoginState.Logining;
        SDKLogin();
    }

    public void OnLoginSuccess()
    {
        // The state turns Login_Finish before the handler runs, so the handler already sees the
        // finished state.
        loginState = PlatformSDKLoginState.Login_Finish;
        if (loginCallback != null)
            loginCallback();
    }

    public void LoginOut()
    {
        SDKLoginOut();
    }

    public void Unregister()
    {
        SDKUnregister();
    }

    protected void UnregisterComplete()
    {
        // Completion only sends the unregister event log and leaves the login state and account
        // fields as they are.
        LogUnregister();
    }

    public virtual void RequestFriends(Action requestFriendCallback)
    {
        // This only stores the handler. The base never completes the request, so a platform class
        // must call OnRequestFriendsComplete.
        this.requestFriendCallback = requestFriendCallback;
    }

    protected void OnRequestFriendsComplete()
    {
        if (requestFriendCallback != null)
            requestFriendCallback();
    }

    public virtual bool acceptAutoLogin
    {
        get { return false; }
    }

    public virtual string EncryptData(string data)
    {
        // Unless a platform class overrides this, the data comes back unchanged.
        return data;
    }

    protected virtual void SDKLogin() { }
    protected virtual void SDKLoginOut() { }
    protected virtual void SDKUnregister() { }

    public virtual void toast(string s) { }
    public virtual void PopMessage(string path) { }
    public virtual void OpenUrlByBrowser(string url) { }
    public virtual void CustomDialog() { }
    public virtual void ShowExitDialog() { }
    public virtual void Restart() { }

    public virtual void GetDeviceID() { }
    public virtual void GetNetWorkType() { }
    public virtual void GetMacAddress() { }
    public virtual void GetOSName() { }
    public virtual void GetOSVersion() { }
    public virtual void GetPhoneBrand() { }
    public virtual void GetPhoneType() { }
    public virtual void GetWeithAndHeight() { }
    public virtual void GetOperator() { }

    public virtual void StartToRecordVoice() { }
    public virtual void StopTalk() { }
    public virtual void PlayRecordVoice(string path) { }
    public virtual void ReleaseSoundResource() { }
    public virtual void PauseSound() { }
    public virtual void ContinueToPlaySound() { }

    public virtual void LogEnterGame() { }
    public virtual void LogActivate() { }
    public virtual void LogSelectServer() { }
    public virtual void LogCreateRole() { }
    public virtual void LogChangeLevel() { }
    public virtual void LogUnregister() { }

    public virtual void Pay(PayData payData) { }

    public virtual void CheckNetwork(string host) { }
    public virtual void LogNetwork(string host, NetworkError logType, string logDetail) { }
}
