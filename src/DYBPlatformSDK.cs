/*
 * Declares a platform SDK class that adds nothing to PlatformSdkBase.
 */
using UnityEngine;


public class DYBPlatformSDK : PlatformSdkBase
{
}
