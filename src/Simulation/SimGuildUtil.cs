/*
 * Turns guild setting ids into display text from the guild master data, and picks the guild screen
 * background from badge data. Each text getter searches its category array for a matching id; when
 * none matches, it falls back to a placeholder text holding the id. GetActivity is an instance
 * method, unlike the other members, so it needs an instance of the class.
 */
using DRAROTEC;

namespace Simulation {
    public class SimGuildUtil {
        public string GetActivity(int id) {
            // The first entry with a matching id wins; with no match, the id is formatted into the
            // placeholder so the screen still shows something.
            SimJsonGuildCategoryBaseData data = GetActivities().Find(p => p.id == id);
            return data != null ? data.text : "不明:{0}".FormatString(id);
        }

        public static string GetAdmission(int id) {
            SimJsonGuildCategoryBaseData data = GetAdmissions().Find(p => p.id == id);
            return data != null ? data.text : "不明:{0}".FormatString(id);
        }

        public static string GetActiveTime(int id) {
            SimJsonGuildCategoryBaseData data = GetActiveTimes().Find(p => p.id == id);
            return data != null ? data.text : "不明:{0}".FormatString(id);
        }

        public static string GetScale(int id) {
            SimJsonGuildCategoryBaseData data = GetScales().Find(p => p.id == id);
            return data != null ? data.text : "不明:{0}".FormatString(id);
        }

        public static string GetLevel(int id) {
            SimJsonGuildCategoryBaseData data = GetLevels().Find(p => p.id == id);
            return data != null ? data.text : "不明:{0}".FormatString(id);
        }

        public static string GetRank(int id) {
            SimJsonGuildCategoryBaseData data = GetRanks().Find(p => p.id == id);
            return data != null ? data.text : "不明:{0}".FormatString(id);
        }

        public static string GetPosition(int id) {
            SimJsonGuildCategoryBaseData data = GetPositions().Find(p => p.id == id);
            return data != null ? data.text : "不明:{0}".FormatString(id);
        }

        /// <summary>
        /// The array getters hand back the master data arrays that the text getters search.
        /// </summary>
        public static SimJsonGuildCategoryBaseData[] GetActivities() {
            return SimParamManager.jsonGameBaseData.guildBase.activity;
        }

        public static SimJsonGuildCategoryBaseData[] GetAdmissions() {
            return SimParamManager.jsonGameBaseData.guildBase.admission;
        }

        public static SimJsonGuildCategoryBaseData[] GetActiveTimes() {
            return SimParamManager.jsonGameBaseData.guildBase.activeTime;
        }

        public static SimJsonGuildCategoryBaseData[] GetScales() {
            return SimParamManager.jsonGameBaseData.guildBase.scale;
        }

        public static SimJsonGuildCategoryBaseData[] GetLevels() {
            return SimParamManager.jsonGameBaseData.guildBase.level;
        }

        public static SimJsonGuildCategoryBaseData[] GetRanks() {
            return SimParamManager.jsonGameBaseData.guildBase.gvgRank;
        }

        public static SimJsonGuildCategoryBaseData[] GetPositions() {
            return SimParamManager.jsonGameBaseData.guildBase.position;
        }

        /// <summary>
        /// gvgStatus 2 selects the guild battle background; every other value the guild one.
        /// </summary>
        public static SimBGType GetBGType() {
            return SimParamManager.jsonBadgeData.gvgStatus == 2 ? SimBGType.BgGVGQuest : SimBGType.BgGuild;
        }
    }
}
