/// <summary>0, no member, is the state before any login.</summary>
public enum PlatformSDKLoginState
{
    Logining = 1,
    Login_Finish,
    Login_Cancel,
    Login_Failed,
    Login_Error,
}

/// <summary>0, no member, is a platform that sets none.</summary>
public enum EnumPlatform
{
    e_taiwan = 1,
    e_korea_android_kakao,
    e_xmt_en,
    e_xmt_th,
}

/// <summary>Sent to the native network log as its numeric value.</summary>
public enum NetworkError
{
}

public class PayData
{
    public string itemId;
    public string appItemId;
    public string price;
    public string callbackInfo;
    public string targetUserId;
    public bool isGift;
    public bool isShowMC;
}

public interface IPlatformAssistant
{
    bool IsNeedShowAssitant();
    void ShowAssistant();
}

public static class FacebookEvent
{
    public const string OnFacebookGetFriendsSuccess = "OnFacebookGetFriendsSuccess";
    public const string OnFacebookGetFriendsNull = "OnFacebookGetFriendsNull";
    public const string OnFacebookGetFriendsError = "OnFacebookGetFriendsError";
    public const string OnFacebookInviteSuccess = "OnFacebookInviteSuccess";
    public const string OnFacebookInviteError = "OnFacebookInviteError";
}

public static class GoogleEvent
{
    public const string OnGooglePlayGameServiceConnected = "OnGooglePlayGameServiceConnected";
    public const string OnGooglePlayGameServiceDisconnected = "OnGooglePlayGameServiceDisconnected";
}
