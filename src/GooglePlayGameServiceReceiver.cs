/*
 * Unity component whose methods are native connection callbacks. Each sets isConnected on the
 * component bound by Init, then fires the matching GoogleEvent.
 */
using UnityEngine;
using Welrovo.Util;

public class GooglePlayGameServiceReceiver : MonoBehaviour
{
    public GooglePlayGameServiceComponent googlePlayGameServiceComponent;

    public GooglePlayGameServiceReceiver()
    {

    }

    public void Init(GooglePlayGameServiceComponent _googlePlayGameServiceComponent)
    {
        googlePlayGameServiceComponent = _googlePlayGameServiceComponent;
    }
    /// <summary>
    /// 当google连接成功
    /// </summary>
    public void OnConnected()
    {
        // The flag is set before the event, so listeners already see the connected state.
        googlePlayGameServiceComponent.isConnected = true;
        EventDispatcher.TriggerEvent(GoogleEvent.OnGooglePlayGameServiceConnected);
    }
    /// <summary>
    /// google连接失败
    /// </summary>
    public void OnDisconnected()
    {
        googlePlayGameServiceComponent.isConnected = false;

        EventDispatcher.TriggerEvent(GoogleEvent.OnGooglePlayGameServiceDisconnected);
    }

}
