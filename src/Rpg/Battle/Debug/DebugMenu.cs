/*
 * Root of the battle debug menus. Initialize hangs a "Battle" window under the global debug root,
 * but only while no window exists yet. CreateDebugMenu builds the combo, effect and monster-info
 * submenus through their own CreateDebugMenu methods and attaches them as child windows in that
 * order.
 */
using UnityEngine;
using DRAROTEC;
using Rpg.Battle;
using Rpg.Battle.Data;
using Simulation;

namespace Rpg.Battle.Debug
{
public class DebugMenu : SysSingletonBase<DebugMenu>
{
    private SysDebugMenuWindow window;

    public static SysDebugMenuWindow Window
    {
        get { return SysSingletonBase<DebugMenu>.instance.window; }
    }

    public static void Initialize()
    {
        // Window is still null here. CreateDebugMenu assigns it, so a second Initialize call does
        // nothing.
        if (Window == null) {
            SysDebugMenu.rootWindow.AddChildWindow("Battle", CreateDebugMenu());
        }
    }

    /// <summary>
    /// Child windows come from each submenu singleton and appear in the order they are added.
    /// </summary>
    public static SysDebugMenuWindow CreateDebugMenu()
    {
        if (Window == null) {
            SysSingletonBase<DebugMenu>.instance.window = new SysDebugMenuWindow();
        }

        var childWindowComboSettingMenu = ComboSettingMenu.CreateDebugMenu();
        Window.AddChildWindow("コンボ設定", childWindowComboSettingMenu);

        var childWindowEffectSettingMenu = EffectSettingMenu.CreateDebugMenu();
        Window.AddChildWindow("エフェクト設定", childWindowEffectSettingMenu);

        var childWindowMonsterInfoMenu = MonsterInfoMenu.CreateDebugMenu();
        Window.AddChildWindow("モンスター情報", childWindowMonsterInfoMenu);

        return Window;
    }
}
}
