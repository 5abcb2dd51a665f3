/*
 * Declares a Kakao iOS platform that adds nothing to the Korean iOS class.
 */
using UnityEngine;

public class PlatformSdkIosKorKakao : PlatformSdkIosKor
{
}
