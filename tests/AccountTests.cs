/*
 * Each test starts the platform SDK class named by the string with Engine.Start, drives it through
 * its public calls or through native messages sent to AndroidCBObj with Engine.Send, and then
 * compares Engine.Calls, the activity calls written as "method(args)", or the SDK's fields with
 * the expected values. Kakao tests seed the Kakao stub's tokens and local user in the action given
 * to Engine.Start. The stub answers through its error callback when no token is cached, so leaving
 * the action out tests the signed-out path.
 */
using UnityEngine;
using Xunit;

public class AccountTests
{
    [Theory]
    [InlineData("PlatformSdkAndroidTaiwan")]
    [InlineData("PlatformSdkAndroidXmtEn")]
    [InlineData("PlatformSdkAndroidXmtTh")]
    public void LoginReachesTheHandlerWithTheNativeAnswer(string platform)
    {
        PlatformSdkBase sdk = Engine.Start(platform);
        string seen = null;

        // The handler reads extraData when it runs, so seen shows whether the native answer was
        // stored before the handler was called.
        sdk.Login(() => seen = sdk.extraData);
        Assert.Equal(new[] { "login()" }, Engine.Calls);
        Assert.Equal(PlatformSDKLoginState.Logining, sdk.loginState);

        // The expected order is that "abc" goes into extraData, then the state turns Login_Finish
        // and the handler runs, so seen is "abc".
        Engine.Send("AndroidCBObj", "SDKLoginSuccess", "abc");
        Assert.Equal(PlatformSDKLoginState.Login_Finish, sdk.loginState);
        Assert.Equal("abc", seen);
    }

    [Fact]
    public void NativeAnswersSetTheLoginStateAndAccount()
    {
        PlatformSdkBase sdk = Engine.Start("PlatformSdkAndroidTaiwan");

        // No Login call comes first, because each native answer sets the state on its own and the
        // latest one wins.
        Engine.Send("AndroidCBObj", "SDKLoginCancel");
        Assert.Equal(PlatformSDKLoginState.Login_Cancel, sdk.loginState);
        Engine.Send("AndroidCBObj", "SDKLoginFailed");
        Assert.Equal(PlatformSDKLoginState.Login_Failed, sdk.loginState);
        Engine.Send("AndroidCBObj", "SDKLoginError");
        Assert.Equal(PlatformSDKLoginState.Login_Error, sdk.loginState);
        Engine.Send("AndroidCBObj", "SetAccount", "acc");
        Engine.Send("AndroidCBObj", "SetUid", "42");
        Assert.Equal(new[] { "acc", "42" }, new[] { sdk.platformAccount, sdk.uid });
    }

    [Fact]
    public void KakaoLoginSendsTokenUserAndNicknameOnTheNextFrame()
    {
        PlatformSdkBase sdk = Engine.Start("PlatformSdkAndroidKoreaKakao", () =>
        {
            KakaoNativeExtension.Instance.accessToken = "tok";
            KakaoLocalUser.Instance.userId = "u1";
            KakaoLocalUser.Instance.nickName = "Nick";
        });

        sdk.Login(null);
        // Nothing is sent during Login itself. Only after a 0.02-second frame does one call
        // arrive, carrying the cached token, the user id and the nickname.
        Assert.Empty(Engine.Calls);
        Engine.Frame(0.02f);
        Assert.Equal(new[] { "login(tok,u1,Nick)" }, Engine.Calls);
    }

    /// <summary>
    /// With no token cached, the stub's Login copies a non-empty accountToken into accessToken and
    /// succeeds, so "signed" is sent. A null accountToken takes the error callback instead, and
    /// nothing is sent.
    /// </summary>
    [Theory]
    [InlineData("signed", "login(signed,u1,Nick)")]
    [InlineData(null, null)]
    public void KakaoSignsInFirstWithoutAToken(string accountToken, string sent)
    {
        PlatformSdkBase sdk = Engine.Start("PlatformSdkAndroidKoreaKakao", () =>
        {
            KakaoNativeExtension.Instance.accountToken = accountToken;
            KakaoLocalUser.Instance.userId = "u1";
            KakaoLocalUser.Instance.nickName = "Nick";
        });

        sdk.Login(null);
        Engine.Frame(0.02f);
        Assert.Equal(sent == null ? new string[0] : new[] { sent }, Engine.Calls);
    }

    [Fact]
    public void KakaoOffersAutoLoginOnlyWithATokenAndNoLogin()
    {
        PlatformSdkBase sdk = Engine.Start("PlatformSdkAndroidKoreaKakao", () => KakaoNativeExtension.Instance.accessToken = "tok");

        // Auto login is expected only while a token is cached and the state is neither Logining
        // nor Login_Finish. Both the start state 0 and Login_Failed allow it.
        Assert.True(sdk.acceptAutoLogin);
        sdk.loginState = PlatformSDKLoginState.Logining;
        Assert.False(sdk.acceptAutoLogin);
        sdk.loginState = PlatformSDKLoginState.Login_Finish;
        Assert.False(sdk.acceptAutoLogin);
        sdk.loginState = PlatformSDKLoginState.Login_Failed;
        Assert.True(sdk.acceptAutoLogin);
        KakaoNativeExtension.Instance.accessToken = null;
        Assert.False(sdk.acceptAutoLogin);
    }

    [Fact]
    public void KakaoLogoutAndUnregisterRestartTheGame()
    {
        PlatformSdkBase sdk = Engine.Start("PlatformSdkAndroidKoreaKakao", () => KakaoNativeExtension.Instance.accessToken = "tok");
        sdk.serverID = "7";

        sdk.LoginOut();
        Assert.Equal(new[] { "reStart()" }, Engine.Calls);

        // Logout cleared the token, so the token is set again and the earlier calls are dropped
        // before Unregister is checked on its own. The server "7" is sent with LogUnregister,
        // ahead of reStart().
        Engine.Activity.calls.Clear();
        KakaoNativeExtension.Instance.accessToken = "tok";
        sdk.Unregister();
        Assert.Equal(new[] { "LogUnregister(7)", "reStart()" }, Engine.Calls);
    }

    [Fact]
    public void KakaoLogoutAndUnregisterErrorsRestartNothing()
    {
        // With no token, Logout and Unregister both go to the stub's error callback, and no
        // activity call is expected.
        PlatformSdkBase sdk = Engine.Start("PlatformSdkAndroidKoreaKakao");

        sdk.LoginOut();
        sdk.Unregister();
        Assert.Empty(Engine.Calls);
    }

    [Fact]
    public void KoreaPaysInItsArgumentOrderAndTakesThePayType()
    {
        PlatformSdkBase sdk = Engine.Start("PlatformSdkAndroidKoreaKakao");
        sdk.serverID = "7";

        sdk.Pay(new PayData { itemId = "i", appItemId = "a", price = "9", callbackInfo = "cb", targetUserId = "t", isGift = true });
        // Korea sends itemId, appItemId, price, serverID, callbackInfo, targetUserId and isGift,
        // in that order.
        Assert.Equal(new[] { "pay(i,a,9,7,cb,t,True)" }, Engine.Calls);

        Engine.Send("AndroidCBObj", "ReceivePayType", "card");
        Assert.Equal("card", sdk.payType);
    }

    [Theory]
    [InlineData("PlatformSdkAndroidTaiwan")]
    [InlineData("PlatformSdkAndroidXmtEn")]
    [InlineData("PlatformSdkAndroidXmtTh")]
    public void TaiwanAndXmtPayInTheirArgumentOrder(string platform)
    {
        PlatformSdkBase sdk = Engine.Start(platform);
        sdk.roleLevel = "15";
        sdk.roleId = "r";
        sdk.serverID = "7";

        sdk.Pay(new PayData { appItemId = "a", price = "9", callbackInfo = "cb", isShowMC = false });
        // Taiwan and XMT send appItemId, isShowMC, roleLevel, roleId, serverID, price and
        // callbackInfo, in that order.
        Assert.Equal(new[] { "pay(a,False,15,r,7,9,cb)" }, Engine.Calls);
    }

    [Fact]
    public void KoreaLogsEveryEventWithTheRoleFields()
    {
        PlatformSdkBase sdk = Engine.Start("PlatformSdkAndroidKoreaKakao");
        LogAll(sdk);

        Assert.Equal(new[] { "LogEnterGame()", "LogActiveBeforeLogin()", "LogSelectServer(3,7)", "LogCreateRole(Ann,7)", "LogRoleLevel(3,7)", "LogUnregister(7)" }, Engine.Calls);
    }

    [Theory]
    [InlineData("PlatformSdkAndroidTaiwan")]
    [InlineData("PlatformSdkAndroidXmtEn")]
    [InlineData("PlatformSdkAndroidXmtTh")]
    public void TaiwanAndXmtLogEventsWithTheLevelAsANumber(string platform)
    {
        PlatformSdkBase sdk = Engine.Start(platform);
        LogAll(sdk);

        // These platforms send nothing for LogEnterGame, so five calls remain. The fourth,
        // LogRoleLevel, must carry the level parsed to an int.
        Assert.Equal(new[] { "LogActiveBeforeLogin()", "LogSelectServer(7)", "LogCreateRole(Ann)", "LogRoleLevel(3)", "LogUnregister(7)" }, Engine.Calls);
        Assert.IsType<int>(Engine.Activity.calls[3].args[0]);
    }

    [Theory]
    [InlineData("PlatformSdkAndroidTaiwan")]
    [InlineData("PlatformSdkAndroidXmtEn")]
    [InlineData("PlatformSdkAndroidXmtTh")]
    public void AnUnparsableLevelIsLoggedAndNotSent(string platform)
    {
        PlatformSdkBase sdk = Engine.Start(platform);
        IPlatformAssistant assistant = (IPlatformAssistant)sdk;
        // "x" can't be parsed as a level, so the level log and the assistant send nothing, the
        // assistant is not offered, and both write the error to the log.
        sdk.roleLevel = "x";

        sdk.LogChangeLevel();
        Assert.False(assistant.IsNeedShowAssitant());
        assistant.ShowAssistant();
        Assert.Empty(Engine.Calls);
        Assert.Contains("LogChangeLevel: role level error!!x", Engine.Log.ToString());
        Assert.Contains("ShowAssistant: role level error!!x", Engine.Log.ToString());
    }

    /// <summary>
    /// Sets the role fields that the event logs read, then fires all six logs in the order the
    /// expected lists use.
    /// </summary>
    private static void LogAll(PlatformSdkBase sdk)
    {
        sdk.roleLevel = "3";
        sdk.serverID = "7";
        sdk.roleName = "Ann";
        sdk.LogEnterGame();
        sdk.LogActivate();
        sdk.LogSelectServer();
        sdk.LogCreateRole();
        sdk.LogChangeLevel();
        sdk.LogUnregister();
    }

    [Theory]
    [InlineData("PlatformSdkAndroidTaiwan", 15, true)]
    [InlineData("PlatformSdkAndroidXmtEn", 12, true)]
    [InlineData("PlatformSdkAndroidXmtTh", 20, true)]
    [InlineData("PlatformSdkIosTw", 15, false)]
    [InlineData("PlatformSdkIosXmtEn", 15, false)]
    [InlineData("PlatformSdkIosXmtTh", 20, false)]
    public void TheAssistantShowsOnceFromThePlatformsLevel(string platform, int level, bool android)
    {
        PlatformSdkBase sdk = Engine.Start(platform);
        IPlatformAssistant assistant = (IPlatformAssistant)sdk;

        // Each platform has its own threshold. For PlatformSdkAndroidXmtEn, level 11 gives false
        // and 12 gives true. Once shown, the assistant is not offered again, and only the Android
        // classes send showAssistant.
        sdk.roleLevel = (level - 1).ToString();
        Assert.False(assistant.IsNeedShowAssitant());
        sdk.roleLevel = level.ToString();
        Assert.True(assistant.IsNeedShowAssitant());
        assistant.ShowAssistant();
        Assert.False(assistant.IsNeedShowAssitant());
        Assert.Equal(android ? new[] { "showAssistant(" + level + ")" } : new string[0], Engine.Calls);
    }

    [Theory]
    [InlineData("PlatformSdkAndroidXmtEn")]
    [InlineData("PlatformSdkAndroidXmtTh")]
    public void XmtChecksAndLogsTheNetwork(string platform)
    {
        PlatformSdkBase sdk = Engine.Start(platform);

        sdk.CheckNetwork("h");
        // NetworkError has no members, so 2 is cast in. The activity must receive it as the string
        // "2".
        sdk.LogNetwork("h", (NetworkError)2, "slow");
        Assert.Equal(new[] { "checkNetwork(h)", "sendNetworkLog(h,2,slow)" }, Engine.Calls);
        Assert.IsType<string>(Engine.Activity.calls[1].args[1]);
    }

    [Fact]
    public void KakaoFriendsAnswerOnlyWhenSignedInAndDataIsMasked()
    {
        PlatformSdkBase sdk = Engine.Start("PlatformSdkAndroidKoreaKakao");
        int answered = 0;

        // Without a token the stub's Friends takes the error path and the handler never runs. Once
        // "tok" is set, the next request answers once.
        sdk.RequestFriends(() => answered++);
        Assert.Equal(0, answered);
        KakaoNativeExtension.Instance.accessToken = "tok";
        sdk.RequestFriends(() => answered++);
        Assert.Equal(1, answered);
        // EncryptData is expected to change the data here, unlike the base, which returns it as it
        // is.
        Assert.Equal("^", sdk.EncryptData("A"));
    }

    [Fact]
    public void ReceiverLogsAndToastsReachTheLog()
    {
        PlatformSdkBase sdk = Engine.Start("PlatformSdkAndroidTaiwan");

        // The native WriteLog text is expected in the log with a "Logcat:" prefix, and the toast's
        // text is expected there too.
        Engine.Send("AndroidCBObj", "WriteLog", "x");
        sdk.toast("hello");
        Assert.Contains("Logcat:x", Engine.Log.ToString());
        Assert.Contains("hello", Engine.Log.ToString());
    }
}
