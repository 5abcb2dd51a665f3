/*
 * Receives the native Facebook plugin's results for the object created by FacebookPluginManager.
 * It fills the manager's friend list and clears its busy flag, then rebroadcasts each outcome
 * through EventDispatcher. Failures also show a toast.
 */
using UnityEngine;
using Welrovo.Util;

//原生回调
public class FacebookPluginReceiver : MonoBehaviour
{
    public void OnGetListSuccess(string friends){
        Driver.Instance.platformSDK.toast(friends);
        // Entries are split by "@#$%!", and each entry by "#,&" into id, name and portrait URL in
        // that order. For example, "1#,&Ann#,&u1@#$%!2#,&Bo#,&u2" adds two friends.
        string []entries = friends.Split(new string []{"@#$%!"},System.StringSplitOptions.None);
        foreach(string entry in entries)
        {
            string[] parts = entry.Split(new string[] { "#,&" },System.StringSplitOptions.None);
            string fb_userId = parts[0];
            string fb_name = parts[1];
            string fb_portraitUrl = parts[2];
            FacebookPluginManager.Instance.AddFriendInfo(fb_userId,fb_name,fb_portraitUrl);
        }


        // The event fires before the flags change, so its handlers still see isGettingData true
        // and the old isFirstPageFriends.
        EventDispatcher.TriggerEvent(FacebookEvent.OnFacebookGetFriendsSuccess);
        FacebookPluginManager.Instance.isFirstPageFriends = false;
        FacebookPluginManager.Instance.isGettingData = false;
    }
    public void OnGetListNull(){
        FacebookPluginManager.Instance.isGettingData = false;
        EventDispatcher.TriggerEvent(FacebookEvent.OnFacebookGetFriendsNull);
        Driver.Instance.platformSDK.toast("获取好友列表为空");
    }
    public void OnGetListError(){
        FacebookPluginManager.Instance.isGettingData = false;
        EventDispatcher.TriggerEvent(FacebookEvent.OnFacebookGetFriendsError);
        Driver.Instance.platformSDK.toast("获取好友列表出错");
    }
    /// <summary>
    /// Invite results leave isGettingData untouched; only friend-list results clear it.
    /// </summary>
    public void OnInviteSuccess()
    {
        EventDispatcher.TriggerEvent(FacebookEvent.OnFacebookInviteSuccess);
    }
    public void OnInviteError()
    {
        EventDispatcher.TriggerEvent(FacebookEvent.OnFacebookInviteError);
        Driver.Instance.platformSDK.toast("邀请出错");
    }
}
