/*
 * iOS Taiwan assistant check: due once roleLevel parses to 15 or more. ShowAssistant only marks it
 * shown and makes no native call.
 */
using System;

public class PlatformSdkIosTw : PlatformSdkIos, IPlatformAssistant
{
    private bool isShowAssistant = false;

    public bool IsNeedShowAssitant()
    {
        int level;
        bool succeed = Int32.TryParse(roleLevel, out level);
        return succeed && level >= 15 && !isShowAssistant;
    }

    public void ShowAssistant()
    {
        isShowAssistant = true;
    }
}
