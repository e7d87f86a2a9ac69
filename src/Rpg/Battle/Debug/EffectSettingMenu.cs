/*
 * Debug settings for effect display. CreateDebugMenu adds two toggles, which switch the
 * isEnableEffect and isEnableFly flags read through the static properties. It also adds a text
 * field that writes straight into BattleRules.Instance.maxParticleNum. Each control starts from
 * the current value of the field it edits.
 */
using UnityEngine;
using DRAROTEC;

using Rpg.Battle;
using Rpg.Battle.Data;
using Simulation;

namespace Rpg.Battle.Debug
{
public class EffectSettingMenu : SysSingletonBase<EffectSettingMenu>
{
    /// <summary>
    /// Both flags start true, so effects and fly display are on until a toggle turns them off.
    /// </summary>
    private bool isEnableEffect = true;
    private bool isEnableFly = true;
    private SysDebugMenuWindow window;

    public static bool IsEnableEffect
    {
        get { return SysSingletonBase<EffectSettingMenu>.instance.isEnableEffect; }
    }

    public static bool IsEnableFly
    {
        get { return SysSingletonBase<EffectSettingMenu>.instance.isEnableFly; }
    }

    public static SysDebugMenuWindow Window
    {
        get { return SysSingletonBase<EffectSettingMenu>.instance.window; }
    }

    public static SysDebugMenuWindow CreateDebugMenu()
    {
        // The window is created once and reused.
        if (Window == null) {
            SysSingletonBase<EffectSettingMenu>.instance.window = new SysDebugMenuWindow();
        }

        Window.AddToggle("エフェクト表示", delegate(SysDebugMenuInfo info)
        {
            SysSingletonBase<EffectSettingMenu>.instance.isEnableEffect = info.boolValue;
        }, SysSingletonBase<EffectSettingMenu>.instance.isEnableEffect);

        Window.AddToggle("フライ表示", delegate(SysDebugMenuInfo info)
        {
            SysSingletonBase<EffectSettingMenu>.instance.isEnableFly = info.boolValue;
        }, SysSingletonBase<EffectSettingMenu>.instance.isEnableFly);

        Window.AddText("パーティクル制限", delegate(SysDebugMenuInfo info)
        {
            // Parses into the shared rules object. A non-numeric entry sets the particle limit to
            // 0.
            int.TryParse(info.stringValue, out BattleRules.Instance.maxParticleNum);
        }, BattleRules.Instance.maxParticleNum.ToString());
		
        return Window;
    }
}
}
