/*
 * Turns a banner's numeric jump code into the navigation the banner should trigger. GetJumpResult
 * switches on the code as a SimBannerJumpType. Most cases build a SimWindowInputResult that names
 * the next window, how it replaces or overlays the current one (Next, Open or Top) and which menu
 * button to highlight. A few cases act at once instead, by opening an external URL or calling
 * Offer on a facade singleton, and then return null. Null is also returned for PremiumShop, for
 * unmatched codes and for Advent or CreateGear while blocked, so callers must read null as no
 * window change.
 */
using UnityEngine;
using System.Linq;

namespace Simulation {
    /// <summary>
    /// バナーユーティリティ
    /// </summary>
    public class SimBannerUtil {

        /// <summary>
        /// The url argument is used only by the Url, UrlWindow, PackShop and ExternalUrl cases;
        /// every other case ignores it.
        /// </summary>
        public static SimWindowInputResult GetJumpResult (int jumpType, string url = null) {
            // The int code is narrowed to short before the enum cast; a value that matches no case
            // falls through to the null return at the end.
            switch ((SimBannerJumpType) (short) jumpType) {
                // URLの読み込み
                case SimBannerJumpType.Url:
                    // Url replaces the current window (Next) with a full-window web view;
                    // guardTime is webviewWaitFrame divided by 60f, so a setting of 30 gives 0.5.
                    return new SimWindowInputResult {
                        changeType = SimWindowChangeType.Next,
                            nextWindow =
                            new SimWebViewWindow (
                                DRAROTEC.SysTextData.GetText ("webview_info"), url,
                                WebViewSize.Window) {
                                guardTime =
                                    SimParamManager.jsonHome.systemInfo
                                    .webviewWaitFrame / 60f
                            }
                    };
                // UrlWindow builds the same web view and guard time as Url, but in Dialog size and
                // with Open, so it is shown over the current window rather than replacing it.
                case SimBannerJumpType.UrlWindow:
                    return new SimWindowInputResult {
                        changeType = SimWindowChangeType.Open,
                            nextWindow =
                            new SimWebViewWindow (
                                DRAROTEC.SysTextData.GetText ("webview_info"), url,
                                WebViewSize.Dialog) {
                                guardTime =
                                    SimParamManager.jsonHome.systemInfo
                                    .webviewWaitFrame / 60f
                            }
                    };
                // Top changes open the target as a top-level screen and select the matching footer
                // button; gacha opens its top window with argument 1.
                case SimBannerJumpType.Gacha:
                    return new SimWindowInputResult {
                        changeType = SimWindowChangeType.Top,
                            nextWindow = new SimGachaTopWindow (1),
                            select = SimMenuButtonSelect.Gacha
                    };
                // The three event quest cases open the same window and differ only in the
                // SimEventQuestWindowType passed; all of them select Home.
                case SimBannerJumpType.event_quest_event:
                    return new SimWindowInputResult {
                        changeType = SimWindowChangeType.Top,
                            nextWindow = new SimEventQuestWindow (SimEventQuestWindowType.Story),
                            select = SimMenuButtonSelect.Home
                    };
                case SimBannerJumpType.event_quest_battle:
                    return new SimWindowInputResult {
                        changeType = SimWindowChangeType.Top,
                            nextWindow = new SimEventQuestWindow (SimEventQuestWindowType.Battle),
                            select = SimMenuButtonSelect.Home
                    };
                case SimBannerJumpType.event_quest_high:
                    return new SimWindowInputResult {
                        changeType = SimWindowChangeType.Top,
                            nextWindow = new SimEventQuestWindow (SimEventQuestWindowType.High),
                            select = SimMenuButtonSelect.Home
                    };
                // The single false argument is the shop's plain entry; the Ticket case below
                // passes a second true flag to the same window.
                case SimBannerJumpType.Shop:
                    return new SimWindowInputResult {
                        changeType = SimWindowChangeType.Top,
                            nextWindow = new SimShopWindow (false),
                            select = SimMenuButtonSelect.Shop
                    };
                // Medal exchange counts as part of the gacha area, so it selects the Gacha button
                // rather than Shop.
                case SimBannerJumpType.GachaMedalShop:
                    return new SimWindowInputResult {
                        changeType = SimWindowChangeType.Top,
                            nextWindow = new SimGachaMedalExchangeWindow (0),
                            select = SimMenuButtonSelect.Gacha
                    };
                // PremiumShop has no navigation or side effect; it returns null directly.
                case SimBannerJumpType.PremiumShop:
                    return null;

                case SimBannerJumpType.PackShop:
                    // PackShop hands the url to the system browser and then breaks to the null
                    // return, so the current window stays as it is.
                    Application.OpenURL (url);
                    break;
                case SimBannerJumpType.EventShop:
                    // EventShop triggers Offer on the facade singleton and produces no window
                    // change.
                    SysSingletonBase<DRAROTEC.SysNoahFacade>.instance.Offer();
                    break;
                case SimBannerJumpType.Advent:
                    {
                        {
                            // If any menuLimit entry has menuId 14, a closeable "not open" dialog
                            // is shown and the method returns null; only with no such entry does
                            // it navigate to the advent top window.
                            if (SimParamManager.jsonHome.menuLimit.Any(p => p.menuId == 14))
                            {
                                // 開催されていません
                                SimSeqMessageDialog.CreateClose(
                                    DRAROTEC.SysTextData.GetText("advent_not_open_title"),
                                    DRAROTEC.SysTextData.GetText("advent_not_open_advent_detail"),
                                    DRAROTEC.SysUIPanelId.Dialog);
                            }
                            else  // 活動限界がなければ実行
                            {
                                return new SimWindowInputResult
                                {
                                    changeType = SimWindowChangeType.Top,
                                    nextWindow = new SimAdventTopWindow(),
                                    select = SimMenuButtonSelect.Home
                                };
                            }
                        }
                        // Reached only after the not-open dialog has been shown, leading to the
                        // null return.
                        break;
                    }
                case SimBannerJumpType.CreateGear:
                    {
                        // CreateGear is gated by the same menuId 14 check as Advent and shows the
                        // same title with the alchemy detail text; when it is not blocked, it
                        // opens alchemy with argument 1.
                        if (SimParamManager.jsonHome.menuLimit.Any(p => p.menuId == 14))
                        {
                            // 開催されていません
                            SimSeqMessageDialog.CreateClose(
                                DRAROTEC.SysTextData.GetText("advent_not_open_title"),
                                DRAROTEC.SysTextData.GetText("advent_not_open_alchemy_detail"),
                                DRAROTEC.SysUIPanelId.Dialog);
                        }
                        else  // 活動限界がなければ実行
                        {
                            return new SimWindowInputResult
                            {
                                changeType = SimWindowChangeType.Top,
                                nextWindow = new SimAlchemyTopWindow(1),
                                select = SimMenuButtonSelect.Gacha
                            };
                        }
                        break;
                    }
                // EvolveGear, ChangeGear and CreateEvolveOrb open the same alchemy top window with
                // arguments 0, 3 and 2, all under the Gacha button.
                case SimBannerJumpType.EvolveGear:
                    return new SimWindowInputResult
                    {
                        changeType = SimWindowChangeType.Top,
                        nextWindow = new SimAlchemyTopWindow(0),
                        select = SimMenuButtonSelect.Gacha
                    };
                case SimBannerJumpType.ChangeGear:
                    return new SimWindowInputResult
                    {
                        changeType = SimWindowChangeType.Top,
                        nextWindow = new SimAlchemyTopWindow(3),
                        select = SimMenuButtonSelect.Gacha
                    };
                case SimBannerJumpType.CreateEvolveOrb:
                    return new SimWindowInputResult
                    {
                        changeType = SimWindowChangeType.Top,
                        nextWindow = new SimAlchemyTopWindow(2),
                        select = SimMenuButtonSelect.Gacha
                    };
                // Ticket reuses the shop window with the second flag set to true.
                case SimBannerJumpType.Ticket:
                    return new SimWindowInputResult
                    {
                        changeType = SimWindowChangeType.Top,
                        nextWindow = new SimShopWindow(false, true),
                        select = SimMenuButtonSelect.Shop
                    };
                case SimBannerJumpType.ExternalUrl:
                    // ExternalUrl behaves like PackShop: it opens the url in the browser and
                    // returns null.
                    Application.OpenURL(url);
                    break;
                case SimBannerJumpType.GvgWindow:
                    // The guild window is given null as its first argument and starts on the Home
                    // view.
                    return new SimWindowInputResult
                    {
                        changeType = SimWindowChangeType.Top,
                        nextWindow = new SimGuildWindow(null, SimGuildWinodwType.Home),
                        select = SimMenuButtonSelect.Guild
                    };
                case SimBannerJumpType.event_quest_tower:
                    // The tower quest window takes false and sits under Home like the other event
                    // quests.
                    return new SimWindowInputResult
                    {
                        changeType = SimWindowChangeType.Top,
                        nextWindow = new SimTowerQuestWindow(false),
                        select = SimMenuButtonSelect.Home
                    };
                case SimBannerJumpType.PvpWindow:
                    return new SimWindowInputResult
                    {
                        changeType = SimWindowChangeType.Top,
                        nextWindow = new SimPvpWindow(),
                        select = SimMenuButtonSelect.Pvp
                    };
                case SimBannerJumpType.ContestWindow:
                    // Contest shares the Pvp footer button with the Pvp window.
                    return new SimWindowInputResult
                    {
                        changeType = SimWindowChangeType.Top,
                        nextWindow = new SimContestHomeWindow(),
                        select = SimMenuButtonSelect.Pvp
                    };
            }
            // This covers codes with no matching case and the cases that break out after acting on
            // their own.
            return null;
        }
    }
}
