/*
 * Debug setting for the kind of monster information to display. The value is entered as an integer
 * in a text field, stored in infoType, and read through NowInfoType as an InfoType.
 */
using UnityEngine;
using DRAROTEC;

using Rpg.Battle.Data;
using Simulation;

namespace Rpg.Battle.Debug
{
public class MonsterInfoMenu : SysSingletonBase<MonsterInfoMenu>
{
    public enum InfoType
    {
        None,
        AI,
        Action,
        Position,
    }

    private int infoType;
    private SysDebugMenuWindow window;

    public static InfoType NowInfoType
    {
        // The stored integer maps by position: 0 None, 1 AI, 2 Action, 3 Position. Other numbers
        // give unnamed enum values.
        get { return (InfoType)SysSingletonBase<MonsterInfoMenu>.instance.infoType; }
    }

    public static SysDebugMenuWindow Window
    {
        get { return SysSingletonBase<MonsterInfoMenu>.instance.window; }
    }

    public static SysDebugMenuWindow CreateDebugMenu()
    {
        if (Window == null) {
            SysSingletonBase<MonsterInfoMenu>.instance.window = new SysDebugMenuWindow();
        }

        Window.AddText("表示情報", delegate(SysDebugMenuInfo info)
        {
            // A failed parse stores 0, which reads back as None.
            int.TryParse(info.stringValue, out SysSingletonBase<MonsterInfoMenu>.instance.infoType);
        }, SysSingletonBase<MonsterInfoMenu>.instance.infoType.ToString());

        return Window;
    }
}
}
