/*
 * Korean Android variant that sends analytics events and payments to the activity. It passes the
 * inherited role and server fields as arguments, so those fields must be set before each call.
 */
using UnityEngine;

public class PlatformSdkAndroidKorea : PlatformSdkAndroid {

	public override void LogEnterGame(){
		jo.Call("LogEnterGame");
	}
	
	public override void LogActivate(){
		jo.Call("LogActiveBeforeLogin");
	}

	public override void LogSelectServer(){
		jo.Call("LogSelectServer", roleLevel, serverID);
	}
	
	public override void LogCreateRole(){
		jo.Call("LogCreateRole", roleName, serverID);
	}
	
	public override void LogChangeLevel(){
		jo.Call("LogRoleLevel", roleLevel, serverID);
	}
	
	public override void LogUnregister(){
		jo.Call("LogUnregister",serverID);
	}

	public override void Pay(PayData payData){
		// serverID and isGift are converted to strings, and the other payment fields are passed
		// unchanged.
		jo.Call("pay", payData.itemId, payData.appItemId, payData.price, serverID.ToString(), payData.callbackInfo, payData.targetUserId, payData.isGift.ToString());
	}
	
}
