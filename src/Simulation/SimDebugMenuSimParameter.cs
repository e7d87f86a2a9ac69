/*
 * Builds a debug window whose text fields tune three static timing and distance values for UI
 * animation at run time. Each field starts with the current value, and only input that parses as a
 * float is written back.
 */
using DRAROTEC;

namespace Simulation
{
    public class SimDebugMenuSimParameter : SysSingletonBase<SimDebugMenuSimParameter>
    {
        public static SysDebugMenuWindow CreateDebugMenu()
        {
            var window = new SysDebugMenuWindow();

            window.AddText("ギアアイコンのラベル切替え時間", info =>
            {
                float time;
                // Unparseable input is ignored; for example, "0.3" sets CountTime to 0.3, while
                // "x" leaves it as it was.
                if (float.TryParse(info.stringValue, out time))
                {
                    SimUIGearIcon.CountTime = time;
                }
            }, SimUIGearIcon.CountTime.ToString());

            window.AddText("画面切替え時間", info =>
            {
                float time;
                if (float.TryParse(info.stringValue, out time))
                {
                    SimSeqWindowAnimation.MoveTime = time;
                }
            }, SimSeqWindowAnimation.MoveTime.ToString());

            // Distance used by the screen-switch animation, edited the same way as the times
            // above.
            window.AddText("画面切替え距離", info =>
            {
                float position;
                if (float.TryParse(info.stringValue, out position))
                {
                    SimSeqWindowAnimation.MovePosition = position;
                }
            }, SimSeqWindowAnimation.MovePosition.ToString());

            return window;
        }
    }
}
