/*
 * Builds a debug menu window for starting a scenario by number. A text field holds the ID and a
 * button starts a scenario sequence with it. Because the ID is static, it survives between menus
 * and pre-fills the field next time.
 */
using DRAROTEC;
namespace Simulation
{
    /// <summary>
    /// シナリオ関連の機能群
    /// </summary>
    public class SimScenarioUtil
    {
        /// <summary>
        /// 選択したいシナリオのID。
        /// </summary>
        private static int dbgScenarioId_;

        /// <summary>
        /// デバッグメニューを生成
        /// </summary>
        public static SysDebugMenuWindow CreateDebugMenu()
        {
            var window = new SysDebugMenuWindow();
            // Input that doesn't parse as an int (for example "abc" or an empty field) is ignored,
            // so the last valid ID stays selected.
            window.AddText("シナリオID", info =>
            {
                int scenarioId;
                if (int.TryParse(info.stringValue, out scenarioId))
                {
                    dbgScenarioId_ = scenarioId;
                }
            }, dbgScenarioId_.ToString(), null);
            window.AddButton("シナリオ実行", info =>
            {
                // Constructing the sequence is all this button does with it; the debug display is
                // then hidden.
                new SimSeqScenario(dbgScenarioId_);
                SysDebugDisplayManager.show = false;
            }, null);
            return window;
        }
    }
}
