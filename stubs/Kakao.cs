// Stand-in for the Kakao SDK, a sign-in service that can't be reached here. Its token cache
// (accessToken), the token a Kakao sign-in gives (accountToken) and the local user come from what
// the host gives it; each call answers through the callbacks it is handed, the error callback
// where there is no token or user.
public class KakaoResponseHandler
{
    public delegate void CompleteDelegate();
    public delegate void ErrorDelegate(string status, string message);
    public delegate void AuthorizedDelegate(bool authorized);
}

public class KakaoLocalUser
{
    public static KakaoLocalUser Instance = new KakaoLocalUser();

    public string userId;
    public string nickName;
}

public class KakaoNativeExtension
{
    public static KakaoNativeExtension Instance = new KakaoNativeExtension();

    public string accessToken;
    public string accountToken;

    public static bool hasValidTokenCache()
    {
        return !string.IsNullOrEmpty(Instance.accessToken);
    }

    public static string getAccessToken()
    {
        return Instance.accessToken;
    }

    public void Init(KakaoResponseHandler.CompleteDelegate onComplete, KakaoResponseHandler.CompleteDelegate onTokenChanged)
    {
        onComplete();
        onTokenChanged();
    }

    public void Authorized(KakaoResponseHandler.AuthorizedDelegate callback)
    {
        callback(hasValidTokenCache());
    }

    public void Login(KakaoResponseHandler.CompleteDelegate onSuccess, KakaoResponseHandler.ErrorDelegate onError)
    {
        if (!string.IsNullOrEmpty(accountToken))
            accessToken = accountToken;
        Answer(hasValidTokenCache(), onSuccess, onError);
    }

    public void LocalUser(KakaoResponseHandler.CompleteDelegate onSuccess, KakaoResponseHandler.ErrorDelegate onError)
    {
        Answer(hasValidTokenCache() && KakaoLocalUser.Instance.userId != null, onSuccess, onError);
    }

    public void Friends(KakaoResponseHandler.CompleteDelegate onSuccess, KakaoResponseHandler.ErrorDelegate onError)
    {
        Answer(hasValidTokenCache(), onSuccess, onError);
    }

    public void Logout(KakaoResponseHandler.CompleteDelegate onSuccess, KakaoResponseHandler.ErrorDelegate onError)
    {
        bool signedIn = hasValidTokenCache();
        accessToken = null;
        Answer(signedIn, onSuccess, onError);
    }

    public void Unregister(KakaoResponseHandler.CompleteDelegate onSuccess, KakaoResponseHandler.ErrorDelegate onError)
    {
        bool signedIn = hasValidTokenCache();
        accessToken = null;
        accountToken = null;
        KakaoLocalUser.Instance = new KakaoLocalUser();
        Answer(signedIn, onSuccess, onError);
    }

    private static void Answer(bool ok, KakaoResponseHandler.CompleteDelegate onSuccess, KakaoResponseHandler.ErrorDelegate onError)
    {
        if (ok)
            onSuccess();
        else
            onError("-1", "not signed in");
    }
}
