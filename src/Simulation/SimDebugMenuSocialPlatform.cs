/*
 * Builds a debug window for platform achievements. It can show the achievement UI, reset
 * achievements, or generate a list with one button per achievement from the game base data.
 * Pressing a list button reports that achievement's unique id to the social platform manager.
 */
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
    public class SimDebugMenuSocialPlatform : SysSingletonBase<SimDebugMenuSocialPlatform>
    {
        /// <summary>
        /// Static handle to the generated list entry, shared by every window this class creates.
        /// </summary>
        private static SysDebugMenuInfo childWindow_ = null;
        public SimDebugMenuSocialPlatform() {}

        public static SysDebugMenuWindow CreateDebugMenu()
        {
            var window = new SysDebugMenuWindow();

            window.AddButton(
                "実績画面表示",
                info => { SysSingletonBase<SocialPlatformManager>.instance.ShowAchievementUI(); });

            window.AddButton(
                "実績リセット",
                info => { SysSingletonBase<SocialPlatformManager>.instance.ResetAchievements(); });

            // Regenerates the list on each press so it reflects the current base data.
            window.AddButton(
                "実績リスト生成",
                info => { UpdateAchievementMenu(window); });

            return window;
        }

        private static void UpdateAchievementMenu(SysDebugMenuWindow window)
        {
            // Removing the previous list first stops each press from adding another duplicate
            // entry.
            if (childWindow_ != null)
            {
                window.Remove(childWindow_);
            }

            var achievementList = new SysDebugMenuWindow();
            var achivementData = SimParamManager.jsonGameBaseData.socialAchievementBaseData;

            foreach (var data in achivementData)
            {
                // Local copy captured by the button lambda, so each button reports its own
                // achievement.
                var baseData = data;
                achievementList.AddButton(
                    baseData.name,
                    info => {
                        var instance = SysSingletonBase<SocialPlatformManager>.instance as SocialPlatformManagerPotato;
                        // Reports a single-element array holding only this achievement's uniq_id.
                        instance.ReportAchievements(new []{baseData.uniq_id});
                    });
            }

            childWindow_ = window.AddChildWindow("実績解放...", achievementList);
        }
    }
}
