/// <summary>
/// Korean iOS platform that adds nothing to PlatformSdkIos.
/// </summary>
public class PlatformSdkIosKor : PlatformSdkIos
{
    
}
