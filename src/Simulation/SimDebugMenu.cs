/*
 * Builds a "Simulation" submenu under the global debug menu root, once per singleton lifetime. The
 * submenu is filled with the child windows that each feature's own CreateDebugMenu returns. On
 * singleton destroy the submenu is detached from the global root, and the root handles and the
 * initialized flag are cleared, so a later Initialize builds everything again.
 */
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
    public class SimDebugMenu : SysSingletonBase<SimDebugMenu>
    {
        /// <summary>
        /// Handle returned when the Simulation window is attached to the global root;
        /// OnSingletonDestroy needs it to remove that entry again.
        /// </summary>
        private SysDebugMenuInfo rootInfo_ = null;
        private SysDebugMenuWindow rootWindow_ = null;

        /// <summary>シミュレーション用デバッグメニュー</summary>
        private SysDebugMenuWindow simWindow_ = null;

        /// <summary>位置情報サービス用デバッグメニュー</summary>
        private SysDebugMenuWindow locationWindow_ = null;

        /// <summary>会話テスト用デバッグメニュー</summary>
        private SysDebugMenuWindow talkWindow_ = null;

        /// <summary>Lobi REC用デバッグメニュー</summary>
        private SysDebugMenuWindow lobirecWindow_ = null;

        /// <summary>ソーシャルプラットフォーム実績デバッグメニュー</summary>
        private SysDebugMenuWindow socialPlatformWindow_ = null;

        /// <summary>URLマルチデバッグメニュー</summary>
        private SysDebugMenuWindow urlMultiWindow_ = null;

        /// <summary>サウンドプレイヤーデバッグメニュー</summary>
        private SysDebugMenuWindow audioWindow_ = null;

        /// <summary>
        /// Guards initDebugMenu_ so repeated Initialize calls don't attach the child windows a
        /// second time.
        /// </summary>
        private bool isInitialized_ = false;

        /// <summary>
        /// Exposes the Simulation submenu window; it is null until Initialize has run.
        /// </summary>
        public static SysDebugMenuWindow rootWindow => instance.rootWindow_;

        public static void Initialize()
        {
            instance.initDebugMenu_();
        }

        /// <summary>
        /// デバッグメニューを初期化する
        /// </summary>
        private void initDebugMenu_()
        {
            if (isInitialized_)
            {
                return;
            }

            // Set before building, so a call that re-enters during construction returns at once
            // instead of building twice.
            isInitialized_ = true;

            // The Simulation window is created and attached only when none exists, which keeps the
            // global root from gaining a second "Simulation" entry.
            if (rootWindow_ == null)
            {
                rootWindow_ = new SysDebugMenuWindow();

                // Simulationメニューを登録
                rootInfo_ = SysDebugMenu.rootWindow.AddChildWindow("Simulation", rootWindow_);
            }

            // Simulation用デバッグメニューを登録
            simWindow_ = SimDebugMenuSimParameter.CreateDebugMenu();
            // Each feature window is created fresh here and attached in this order, which is also
            // the order the entries appear in the submenu.
            rootWindow_.AddChildWindow("各種パラメータ", simWindow_);

            // lobirecデバッグメニューを登録
            lobirecWindow_ = SimDebugMenuLobiRec.CreateDebugMenu();
            rootWindow_.AddChildWindow("Lobi Rec", lobirecWindow_);

            // 位置情報サービスメニューを登録
            locationWindow_ = SysLocationManager.CreateDebugMenu();
            rootWindow_.AddChildWindow("位置情報サービス", locationWindow_);

            // 会話テスト用メニューを登録
            talkWindow_ = SimScenarioUtil.CreateDebugMenu();
            rootWindow_.AddChildWindow("会話テスト", talkWindow_);

            // ソーシャルプラットフォームメニューを登録
            socialPlatformWindow_ = SimDebugMenuSocialPlatform.CreateDebugMenu();
            rootWindow_.AddChildWindow("ソーシャルプラットフォーム", socialPlatformWindow_);

            // URLマルチメニューを登録
            urlMultiWindow_ = SimSNSHandler.CreateDebugMenu();
            rootWindow_.AddChildWindow("URLマルチ", urlMultiWindow_);

            // サウンドプレイヤーメニューを登録
            audioWindow_ = SimDebugMenuAudioPlayer.CreateDebugMenu();
            rootWindow_.AddChildWindow("サウンド", audioWindow_);
        }

        protected override void OnSingletonDestroy()
        {
            // The global root may already be gone during teardown, so removal is skipped when
            // either handle is null.
            if (rootInfo_ != null && SysDebugMenu.rootWindow != null)
            {
                SysDebugMenu.rootWindow.Remove(rootInfo_);
            }

            rootWindow_ = null;
            rootInfo_ = null;
            simWindow_ = null;

            // 位置情報サービスメニューを削除
            locationWindow_ = null;

            // 会話テストメニューを削除
            talkWindow_ = null;

            // ソーシャルプラットフォームメニューを削除
            socialPlatformWindow_ = null;

            // URLマルチメニューを削除
            urlMultiWindow_ = null;

            // サウンドメニューを削除
            audioWindow_ = null;

            // Resetting the flag lets Initialize rebuild the whole menu after the singleton is
            // destroyed.
            isInitialized_ = false;

            OnDestroy();
        }
    }
}
