/*
 * Receives callbacks from the Android side and writes each result into the shared platform SDK on
 * Driver.Instance instead of returning it. Every method takes no argument or one string, the shape
 * that Unity's native-to-script messages can call.
 */
using UnityEngine;

public class AndroidReceiverBase:MonoBehaviour{
	
	public void SDKLoginCancel(){
		Driver.Instance.platformSDK.loginState = PlatformSDKLoginState.Login_Cancel;
	}
	
	public void SDKLoginFailed(){
		Driver.Instance.platformSDK.loginState = PlatformSDKLoginState.Login_Failed;
	}
	
	public void SDKLoginError(){
		Driver.Instance.platformSDK.loginState = PlatformSDKLoginState.Login_Error;
	}
	
	/// <summary>
	/// extraData is stored before OnLoginSuccess runs so that the handler can read the login
	/// payload.
	/// </summary>
	public void SDKLoginSuccess(string s){
		Driver.Instance.platformSDK.toast("on sdk login success. "+s);
		Driver.Instance.platformSDK.extraData = s;
		Driver.Instance.platformSDK.OnLoginSuccess();
	}
	
	public void SetAccount(string account){
		Driver.Instance.platformSDK.platformAccount = account;
	}
	
	public void SetUid(string uid){
		Driver.Instance.platformSDK.uid = uid;
	}
	
	public void WriteLog(string s){
		Welrovo.Util.LoggerHelper.Debug("Logcat:" + s);
	}
	
}
