/*
 * Drives the Facebook, Google Play, voice and device bridges and the panel particle helper through
 * Engine. Each step is checked by the activity calls it records as "method(args)" and by the
 * events it raises. Every test begins with Engine.Start, which resets the shared scene, activity
 * and singletons, so only the order inside a test matters. Phone answers are simulated by sending
 * messages to the callback objects the platform creates, and time moves only through Engine.Frame,
 * so a timer runs out exactly when a test advances it.
 */
using System.Collections.Generic;
using System.Linq;
using Mogo.GameData;
using UnityEngine;
using Xunit;

public class DeviceTests
{
    [Fact]
    public void FacebookFriendsAreAskedOnceAndParsedWithoutDuplicates()
    {
        Engine.Start("PlatformSdkAndroidTaiwan");
        List<string> events = Engine.Events(FacebookEvent.OnFacebookGetFriendsSuccess);
        FacebookPluginManager facebook = FacebookPluginManager.Instance;

        // A second request while the first still has no answer is expected not to reach the
        // activity.
        facebook.GetFbFriends(null);
        facebook.GetFbFriends(null);
        Assert.Equal(new[] { "getFacebookFriendList()" }, Engine.Calls);

        // Records are split by "@#$%!" and fields by "#,&" into id, name and image URL. The third
        // record shares only its image URL with the first, and it is expected to be dropped,
        // leaving two friends and one success event.
        Engine.Send("FacebookPluginCBObj", "OnGetListSuccess", "1#,&Ann#,&u1@#$%!2#,&Bob#,&u2@#$%!3#,&Cy#,&u1");
        Assert.Equal(new[] { "1 Ann u1", "2 Bob u2" }, facebook.friends.Select(f => f.id + " " + f.name + " " + f.imageUrl));
        Assert.Single(events);
        // Once the list has arrived a new request goes out, so there are two calls in total.
        facebook.GetFbFriends(null);
        Assert.Equal(2, Engine.Calls.Count);
    }

    [Fact]
    public void FacebookAnswersRaiseTheirEventsAndInvitesJoinTheIds()
    {
        Engine.Start("PlatformSdkAndroidTaiwan");
        string[] answers = { "OnGetListNull", "OnGetListError", "OnInviteSuccess", "OnInviteError" };
        List<string> events = Engine.Events(FacebookEvent.OnFacebookGetFriendsNull, FacebookEvent.OnFacebookGetFriendsError,
            FacebookEvent.OnFacebookInviteSuccess, FacebookEvent.OnFacebookInviteError);
        FacebookPluginManager facebook = FacebookPluginManager.Instance;

        // Trace: Null frees the pending request, so the second ask goes out. Error frees it again,
        // so the third goes out. InviteSuccess does not free it, so the fourth ask is held back.
        foreach (string answer in answers)
        {
            facebook.GetFbFriends(null);
            Engine.Send("FacebookPluginCBObj", answer);
        }
        Assert.Equal(new[] { "OnFacebookGetFriendsNull", "OnFacebookGetFriendsError", "OnFacebookInviteSuccess", "OnFacebookInviteError" }, events);
        Assert.Equal(3, Engine.Calls.Count); // a null or error answer lets the list be asked again

        Engine.Activity.calls.Clear();
        // The ids are joined by "@%%$!" into one argument and the message follows as a second
        // argument, which Engine.Calls separates with a comma.
        facebook.InviteFbFriend(new List<string> { "a", "b" }, "hi");
        Assert.Equal(new[] { "inviteFacebookFriends(a@%%$!b,hi)" }, Engine.Calls);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void TheLikeTaskOpensThePageAndAnswersAfterTheTimer(bool onXmtEn)
    {
        PlatformSdkBase sdk = Engine.Start("PlatformSdkAndroidXmtEn");
        int done = 0;
        // Both the XmtEn platform's own like task and the plugin manager's are held to the same
        // expectations.
        System.Action<System.Action> like = onXmtEn ? ((PlatformSdkAndroidXmtEn)sdk).FacebookLikeTask : FacebookPluginManager.Instance.FacebookLikeTask;

        like(() => done++);
        Assert.StartsWith("OpenUrlByBrowser(https://www.facebook.com/", Assert.Single(Engine.Calls));
        // 4.9 s falls short of the timer and 0.2 s more crosses it, so the callback runs exactly
        // once.
        Engine.Frame(4.9f);
        Assert.Equal(0, done);
        Engine.Frame(0.2f);
        Assert.Equal(1, done);

        // Two tasks started back to back raise done from 1 to 11, adding 10 and not 11, so the
        // earlier callback is replaced and never runs.
        like(() => done++);
        like(() => done += 10);
        Engine.Frame(5.1f);
        Assert.Equal(11, done); // the latest callback runs once, whatever the timers
    }

    [Theory]
    [InlineData("PlatformSdkAndroidTaiwan")]
    [InlineData("PlatformSdkAndroidXmtEn")]
    [InlineData("PlatformSdkAndroidXmtTh")]
    public void GooglePlayCallsWaitForTheConnection(string platform)
    {
        PlatformSdkBase sdk = Engine.Start(platform);
        List<string> events = Engine.Events(GoogleEvent.OnGooglePlayGameServiceConnected, GoogleEvent.OnGooglePlayGameServiceDisconnected);
        GooglePlayGameServiceComponent google = sdk.googlePlayGameServiceComponent;
        string[] played = { "unlockAchievement(a)", "incrementAchievement(b,2)", "submitLeaderboardScore(c,9)", "openGoogleAchievementIntent()", "openGoogleLeaderBoardIntent()" };

        // Before OnConnected only the connect request is forwarded. Plays and the disconnect are
        // dropped, not queued, since the later list holds no delayed entries.
        google.Connect();
        Play(google);
        google.Disconnect();
        Assert.Equal(new[] { "connectGoogle()" }, Engine.Calls);

        Engine.Send("GooglePlayGameServiceCBObj", "OnConnected");
        // Once connected, Connect sends nothing further, and the five plays and the disconnect
        // each go out once.
        google.Connect();
        Play(google);
        google.Disconnect();
        Assert.Equal(new[] { "connectGoogle()" }.Concat(played).Concat(new[] { "disconnectGoogle()" }), Engine.Calls);

        // After OnDisconnected plays are dropped again, so the count stays at 1 + 5 + 1 = 7.
        Engine.Send("GooglePlayGameServiceCBObj", "OnDisconnected");
        Play(google);
        Assert.Equal(7, Engine.Calls.Count);
        Assert.Equal(new[] { GoogleEvent.OnGooglePlayGameServiceConnected, GoogleEvent.OnGooglePlayGameServiceDisconnected }, events);
    }

    private static void Play(GooglePlayGameServiceComponent google)
    {
        google.UnlockAchievement("a");
        google.IncrementAchievement("b", 2);
        google.SubmitLeaderboardScore("c", 9);
        google.OpenGoogleAchievementIntent();
        google.OpenGoogleLeaderBoardIntent();
    }

    [Theory]
    [InlineData("PlatformSdkAndroidTaiwan")]
    [InlineData("PlatformSdkAndroidXmtEn")]
    [InlineData("PlatformSdkAndroidXmtTh")]
    public void VoiceAndDeviceCallsReachTheActivity(string platform)
    {
        // Each platform forwards these calls one for one, though several Java names differ from
        // the C# ones, such as PopMessage to openEvent and Restart to reStart.
        PlatformSdkBase sdk = Engine.Start(platform);

        sdk.StartToRecordVoice();
        sdk.StopTalk();
        sdk.PlayRecordVoice("v.amr");
        sdk.ReleaseSoundResource();
        sdk.PauseSound();
        sdk.ContinueToPlaySound();
        sdk.OpenUrlByBrowser("u");
        sdk.PopMessage("e.xml");
        sdk.CustomDialog();
        sdk.Restart();
        sdk.ShowExitDialog();
        Assert.Equal(new[] { "StartToRecordVoice()", "stopTalk()", "PlayRecordVoice(v.amr)", "ReleaseSoundResource()", "PauseSound()", "ContinueToPlaySound()",
            "OpenUrlByBrowser(u)", "openEvent(e.xml)", "customDialog()", "reStart()", "showExitDialog()" }, Engine.Calls);
    }

    [Fact]
    public void TheOlderBridgeReadsTheDeviceAndReachesTheActivity()
    {
        // No platform name is given, so no Driver starts, and the handler's own init creates
        // AndroidCBObj and reads the network type answered in setup.
        Engine.Start(null, () => Engine.Activity.answers["getNetWorkType"] = "wifi");
        AndroidHandler handler = AndroidHandler.Instance;

        handler.init();
        Assert.NotNull(GameObject.Find("AndroidCBObj").GetComponent<AndroidReceiverBase>());
        Assert.Equal("wifi", SDKData.NetWorkType);

        Engine.Activity.calls.Clear();
        handler.setGamePadVibrate(0.5f, 1f);
        handler.showUserCenter();
        handler.gotoNetworkSetting();
        // Without an argument, PopMessage is expected to pass SystemConfig.EventXMLPath to
        // openEvent.
        handler.PopMessage();
        handler.reStart();
        handler.StartToRecordVoice();
        handler.StopTalk();
        handler.PlayRecordVoice("v");
        handler.ReleaseSoundResource();
        handler.PauseSound();
        handler.ContinueToPlaySound();
        handler.OpenUrlByBrowser("u");
        handler.tencentShare(3, "hi");
        Assert.Equal(new[] { "setVibrate(0.5,1)", "showUserCenter()", "gotoNetworkSetting()", "openEvent(" + Mogo.Util.SystemConfig.EventXMLPath + ")", "reStart()",
            "StartToRecordVoice()", "stopTalk()", "PlayRecordVoice(v)", "ReleaseSoundResource()", "PauseSound()", "ContinueToPlaySound()", "OpenUrlByBrowser(u)", "tencentShare(3,hi)" }, Engine.Calls);
    }

    [Fact]
    public void ParticlesTakeThePanelsQueueAndScale()
    {
        Engine.Start(null);
        GameObject panelObject = new GameObject("Panel");
        UIPanel panel = panelObject.AddComponent<UIPanel>();
        UIParticleRender render = panelObject.AddComponent<UIParticleRender>();
        // The panel carries the helper with a scale of 2, and a grandchild mesh renderer sits
        // under the particle child.
        render.particleScale = 2;
        GameObject particleObject = NGUITools.AddChild(panelObject);
        ParticleSystem particle = particleObject.AddComponent<ParticleSystem>();
        particle.startSize = 0.5f;
        Material particleMaterial = particleObject.AddComponent<Renderer>().material;
        Material meshMaterial = NGUITools.AddChild(particleObject).AddComponent<MeshRenderer>().material;

        panel.startingRenderQueue = 3100;
        // One frame applies the panel's starting queue to both materials and the scale to the
        // particle: 0.5 × 2 = 1.
        Engine.Frame(0.02f);
        Assert.Equal(1, panel.drawCalls.size);
        Assert.Equal(new[] { 3100, 3100 }, new[] { particleMaterial.renderQueue, meshMaterial.renderQueue });
        Assert.Equal(1f, particle.startSize);

        particleMaterial.renderQueue = 1;
        // Setting ParticleScale rescales at once, 1 × 3 / 2 = 1.5, while the hand-set queue of 1
        // stays until a frame runs.
        render.ParticleScale = 3;
        Assert.Equal(1.5f, particle.startSize);
        Assert.Equal(1, particleMaterial.renderQueue);

        ParticleSystem added = panelObject.AddComponent<ParticleSystem>(); // comes first among the children's
        added.startSize = 0.4f;
        panelObject.AddComponent<Renderer>();
        panel.startingRenderQueue = 3200;
        // The new system goes from 0.4 to 1.2 at factor 3, the older one keeps 1.5, and both
        // materials move to queue 3200.
        Engine.Frame(0.02f);
        Assert.Equal(new[] { 1.2f, 1.5f }, new[] { added.startSize, particle.startSize });
        Assert.Equal(new[] { 3200, 3200 }, new[] { particleMaterial.renderQueue, meshMaterial.renderQueue });
        Assert.Equal(1, panel.drawCalls.size);
    }
}
