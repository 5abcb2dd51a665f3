using UnityEngine;

/// <summary>
/// IOS SDK对接的功能类
/// </summary>
public class PlatformSdkIos : PlatformSdkBase
{
   
}
