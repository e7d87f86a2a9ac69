/*
 * Formats guild battle log entries into colored NGUI text, one string per entry, and can join them
 * with newlines. Each entry's category indexes both LOG_COLOR and LOG_CATEGORY, so it must lie in
 * 0 to 3. Category 0 has an empty label key.
 */
using System;
using System.Linq;
using DRAROTEC;

namespace Simulation {
    public class SimGvGUtil {
        private static string[] LOG_COLOR = { "[ffffff]", "[aa0000]", "[0000aa]", "[231807]" };
        private static string[] LOG_CATEGORY = { string.Empty, "guild_gvg_battle_log_attack", "guild_gvg_battle_log_defence", "guild_gvg_battle_log_system" };

        public static string GetBattleLog(SimJsonGvGLogData[] logData) {
            return string.Join("\n", GetBattleLogs(logData));
        }

        public static string[] GetBattleLogs(SimJsonGvGLogData[] logData) {
            string[] strings = new string[logData.Length];

            for (int index = 0; index < logData.Length; ++index) {
                SimJsonGvGLogData jsonLog = logData[index];
                // The unix time is converted and shown as hours and minutes only.
                string time = SysUnixTime.ConvertDateTime(jsonLog.time, DRAROTEC.SysTimeLocale.Default).ToString("HH:mm");
                // The message text is escaped so that NGUI does not read brackets in it as markup.
                string msg = NGUIText.EscapeSymbol(jsonLog.text);
                // For example, category 1 at 13:05 with text "hi" gives
                // "[aa0000](13:05)[label]:\nhi[-]", where [-] closes the color.
                strings[index] = String.Format("{0}({1})[{2}]:\n{3}[-]", LOG_COLOR[jsonLog.category], time, SysTextData.GetText(LOG_CATEGORY[jsonLog.category]), msg);
            }

            return strings;
        }
    }
}
