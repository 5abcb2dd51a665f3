/*
 * iOS English assistant check: due once roleLevel parses to at least assistantLevel (15).
 * ShowAssistant only sets the flag, so it is never offered again.
 */
using System;

public class PlatformSdkIosXmtEn : PlatformSdkIos, IPlatformAssistant
{
    private bool isShowAssistant = false;
    private int assistantLevel = 15;

    public bool IsNeedShowAssitant()
    {
        int level;
        bool succeed = Int32.TryParse(roleLevel, out level);
        return succeed && level >= assistantLevel && !isShowAssistant;
    }

    public void ShowAssistant()
    {
        isShowAssistant = true;
    }
}
