/*
 * Bridges the platform SDK to the running Android activity. Init fetches the activity from
 * UnityPlayer, builds a persistent callback receiver, then runs the base setup. Each later
 * override calls a Java method of the same purpose on that activity. String results are stored in
 * inherited fields and logged. Init must run first because the forwarding calls use jo.
 */
using UnityEngine;
using System;

public class PlatformSdkAndroid : PlatformSdkBase{
	
	protected GameObject AndroidCBObj;
	protected AndroidJavaClass jc;
	protected AndroidJavaObject jo;
	
	/// <summary>
	/// Subclasses override this to attach their own receiver, which Init adds as a component; by
	/// default the base callbacks are added.
	/// </summary>
	protected virtual Type GetAndroidReceiverType(){
		return typeof(AndroidReceiverBase);	
	}

	public AndroidJavaObject currentJo{
		get{
			return jo;
		}
	}
	
	public override void Init (System.Action InitCompleteCallback){
		constOsName = "android";
		
		// currentActivity is UnityPlayer's static field that holds the running activity, and jo
		// keeps it for all later Java calls.
		jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		
		
		Type scriptType = GetAndroidReceiverType();
		
		AndroidCBObj = new GameObject();
		
		// Callbacks sent with UnitySendMessage find their target GameObject by name, so this name
		// must match the one the Java side uses.
		AndroidCBObj.name = "AndroidCBObj";
		
		AndroidCBObj.AddComponent(scriptType);
		
		// Keeps the receiver alive across scene loads so that callbacks still have a target.
		GameObject.DontDestroyOnLoad(AndroidCBObj);
		
		// The base setup runs only after the activity and the receiver exist.
		base.Init (InitCompleteCallback);
		
	}
	
	public override void toast(string s){
		Welrovo.Util.LoggerHelper.Debug(s);
	}
	
	public override void PopMessage(string path)
	{
		jo.Call("openEvent",path);
	}
	
	public override void OpenUrlByBrowser(string url)
	{
		jo.Call("OpenUrlByBrowser",url);
	}	
	
	public override void CustomDialog()
	{
		jo.Call("customDialog");
	}
	
	
	public override void GetDeviceID(){
		// This is a synchronous Java call, and the result stays in the inherited deviceId field
		// instead of being returned, as in the other Get methods below.
		deviceId = jo.Call<string>("getDeviceID");
		
		Welrovo.Util.LoggerHelper.Debug(deviceId);
		
	}
	
	public override void GetNetWorkType()
	{
		networkType = jo.Call<string>("getNetWorkType");
		
		Welrovo.Util.LoggerHelper.Debug(networkType);
	}
	
	public override void GetMacAddress()
	{
		macAddress = jo.Call<string>("getMacAddress");
		
		Welrovo.Util.LoggerHelper.Debug(macAddress);
	}
	
	public override void GetOSName()
	{
		osName = jo.Call<string>("getOSName");
		
		Welrovo.Util.LoggerHelper.Debug(osName);
	}
	
	public override void GetOSVersion()
	{
		osVersion = jo.Call<string>("getOSVersion");
		
		Welrovo.Util.LoggerHelper.Debug(osVersion);
	}
	
	public override void GetPhoneBrand()
	{
		phoneBrand = jo.Call<string>("getPhoneBrand");
		
		Welrovo.Util.LoggerHelper.Debug(phoneBrand);
	}
	
	public override void GetPhoneType()
	{
		phoneType = jo.Call<string>("getPhoneType");
		
		Welrovo.Util.LoggerHelper.Debug(phoneType);
	}

	public override void GetWeithAndHeight()
	{
		phoneWidthAndHeight = jo.Call<string>("getWeithAndHeight");
		
		Welrovo.Util.LoggerHelper.Debug(phoneWidthAndHeight);
	}

	public override void GetOperator()
	{
		operators = jo.Call<string>("getOperator");
		
		Welrovo.Util.LoggerHelper.Debug(operators);
	}

	public override void Restart()
	{
		jo.Call("reStart");
	}
	
	public override void StartToRecordVoice()
	{
		jo.Call("StartToRecordVoice");
	}

	public override void StopTalk()
	{
		jo.Call("stopTalk");
	}
	
	public override void PlayRecordVoice(string path)
	{
		jo.Call("PlayRecordVoice", path);
	}
	
	public override void ReleaseSoundResource()
	{
		jo.Call("ReleaseSoundResource");
	}
	
	public override void PauseSound()
	{
		jo.Call("PauseSound");
	}
	
	public override void ContinueToPlaySound()
	{
		jo.Call("ContinueToPlaySound");
	}
	
}
