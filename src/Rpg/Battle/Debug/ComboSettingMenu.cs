/*
 * Debug menu entry that holds a fixed combo count. CreateDebugMenu makes the singleton's window on
 * first use and adds a text field, which writes the parsed value into comboFixCount. ComboFixCount
 * exposes that value to other code.
 */
using UnityEngine;
using DRAROTEC;

using Rpg.Battle;
using Rpg.Battle.Data;
using Simulation;

namespace Rpg.Battle.Debug
{
public class ComboSettingMenu : SysSingletonBase<ComboSettingMenu>
{
    private int comboFixCount;
    private SysDebugMenuWindow window;

    public static int ComboFixCount
    {
        get { return SysSingletonBase<ComboSettingMenu>.instance.comboFixCount; }
    }

    public static SysDebugMenuWindow Window
    {
        get { return SysSingletonBase<ComboSettingMenu>.instance.window; }
    }

    public static SysDebugMenuWindow CreateDebugMenu()
    {
        // The existing window is reused across calls.
        if (Window == null) {
            SysSingletonBase<ComboSettingMenu>.instance.window = new SysDebugMenuWindow();
        }

        Window.AddText("コンボ固定値", delegate(SysDebugMenuInfo info)
        {
            // On a failed parse, TryParse writes 0, so "abc" sets the count to 0.
            int.TryParse(info.stringValue, out SysSingletonBase<ComboSettingMenu>.instance.comboFixCount);
        }, SysSingletonBase<ComboSettingMenu>.instance.comboFixCount.ToString());

        return Window;
    }
}
}
