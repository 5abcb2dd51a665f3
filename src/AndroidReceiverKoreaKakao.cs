/*
 * Adds Kakao-only callbacks to the base receiver: an agreement-page close is forwarded to the
 * Kakao SDK, and a pay type string is stored.
 */
using UnityEngine;

public class AndroidReceiverKoreaKakao:AndroidReceiverBase{
	
	public void OnCloseAgreement(){
		PlatformSdkAndroidKoreaKakao sdk = Driver.Instance.platformSDK as PlatformSdkAndroidKoreaKakao;
		sdk.OnCloseAgreementPage();
	}
	
	public void ReceivePayType(string payType){
		PlatformSdkBase sdk = Driver.Instance.platformSDK;
		sdk.toast("payType is: "+payType);

		sdk.payType = payType;
	}
	
}
