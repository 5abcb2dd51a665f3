/*
 * Checks what a platform does on start: which SDK type Driver creates, which device fields it
 * reads from the activity, and whether it logs "init complete". It also checks how Kakao sequences
 * its splash, agreement and event page. Startup queries are cleared from Engine.Calls, so each
 * expected list holds only later calls.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void DriverStartsTheNamedPlatformAndReadsTheDevice()
    {
        // Each query is answered with its own name plus "!". After trimming, the fields must match
        // the queries in order, showing which query fills which field.
        string[] asked = { "getDeviceID", "getNetWorkType", "getMacAddress", "getOSName", "getOSVersion", "getPhoneBrand", "getPhoneType", "getWeithAndHeight", "getOperator" };
        PlatformSdkBase sdk = Engine.Start("PlatformSdkAndroidTaiwan", () =>
        {
            foreach (string method in asked)
                Engine.Activity.answers[method] = method + "!";
        });

        Assert.IsType<PlatformSdkAndroidTaiwan>(sdk);
        Assert.NotNull(GameObject.Find("AndroidCBObj").GetComponent<AndroidReceiverBase>());
        Assert.Equal(asked, new[] { sdk.deviceId, sdk.networkType, sdk.macAddress, sdk.osName, sdk.osVersion, sdk.phoneBrand, sdk.phoneType, sdk.phoneWidthAndHeight, sdk.operators }
            .Select(v => v.TrimEnd('!')));
        Assert.Equal("android", sdk.constOsName);
        Assert.Equal(EnumPlatform.e_taiwan, sdk.platform);
        Assert.NotNull(sdk.googlePlayGameServiceComponent);
        Assert.NotNull(GameObject.Find("GooglePlayGameServiceCBObj"));
        Assert.Contains("init complete: PlatformSdkAndroidTaiwan", Engine.Log.ToString());
    }

    [Fact]
    public void APlatformThatReportsNoCompletionLeavesInitOpen()
    {
        PlatformSdkBase sdk = Engine.Start("PlatformSdkIosTw");

        Assert.IsType<PlatformSdkIosTw>(sdk);
        // This platform is expected to start without logging completion.
        Assert.DoesNotContain("init complete", Engine.Log.ToString());
    }

    [Fact]
    public void KakaoShowsTheSplashThenTheAgreementUntilItCloses()
    {
        Engine.Start("PlatformSdkAndroidKoreaKakao");
        GameObject root = UIRoot.list[0].gameObject;
        UITexture splash = Assert.Single(root.GetComponentsInChildren<UITexture>());
        Assert.Equal("Korea_Splash", splash.mainTexture.name);
        Assert.Equal(new[] { 1280, 720, 999 }, new[] { splash.width, splash.height, splash.depth });

        // For the first 4.9 seconds the splash stays and nothing is asked of the activity.
        Engine.Frame(4.9f);
        Assert.Empty(Engine.Calls);
        Engine.Frame(0.2f);
        Assert.Empty(root.GetComponentsInChildren<UITexture>());
        Assert.Equal(new[] { "showAgree()" }, Engine.Calls);
        Assert.DoesNotContain("init complete", Engine.Log.ToString());

        // Closing the agreement opens the event page and only then completes init.
        Engine.Send("AndroidCBObj", "OnCloseAgreement");
        Assert.Equal(new[] { "showAgree()", "showEventPage()" }, Engine.Calls);
        Assert.Contains("init complete: PlatformSdkAndroidKoreaKakao", Engine.Log.ToString());
    }

    /// <summary>
    /// A token with IsAgreed "false" owes the agreement, "true" does not, and no token with
    /// preference 1 does not either. Where nothing is owed, the event page opens and init completes
    /// right after the splash.
    /// </summary>
    [Theory]
    [InlineData("token", "false", 0, true)]
    [InlineData("token", "true", 0, false)]
    [InlineData(null, null, 1, false)]
    public void KakaoAsksForTheAgreementOnlyWhereItIsOwed(string token, string isAgreed, int preference, bool agreement)
    {
        Engine.Start("PlatformSdkAndroidKoreaKakao", () =>
        {
            KakaoNativeExtension.Instance.accessToken = token;
            Engine.Activity.answers["IsAgreed"] = isAgreed;
            PlayerPrefs.SetInt("isKakaoNeedShowAgreement", preference);
        });
        // 5.1 seconds passes the splash timer, so the agreement decision has already been made.
        Engine.Frame(5.1f);

        Assert.Equal(agreement, Engine.Calls.Contains("showAgree()"));
        Assert.Equal(!agreement, Engine.Calls.Contains("showEventPage()"));
        Assert.Equal(!agreement, Engine.Log.ToString().Contains("init complete"));
    }
}
