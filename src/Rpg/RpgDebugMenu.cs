/*
 * Adds an "RPG" window under the system debug menu and sets up the debug subsystems in order. It
 * also flips the debug display on a touch with three or more fingers or a middle mouse click.
 */
using UnityEngine;
using DRAROTEC;

namespace Rpg
{
    /// <summary>
    /// デバッグメニュー.
    /// </summary>
    public class RpgDebugMenu : SysSingletonBase<RpgDebugMenu>
    {
        /// <summary>
        /// ルートウィンドウ.
        /// </summary>
        public static SysDebugMenuWindow rootWindow
        {
            get
            {
                // Null until Start has run initializeRpgDebugMenu_.
                return instance.window_;
            }
        }


        private SysDebugMenuWindow window_;

        private bool isOn_;


        /// <summary>
        /// 開始.
        /// </summary>
        public void Start()
        {
            // SysDebugMenu機能を使用する場合は必ずコール
            SysDebugMenu.Initialize();

            // Must follow SysDebugMenu.Initialize, which supplies the root window, and precede
            // RpgDebugFlag.Initialize, which hangs its window under window_.
            initializeRpgDebugMenu_();

            // デバッグフラグ初期化.
            SysDebugFlag.Initialize();

            // スクリーンに出すデバッグログ初期化.
            SysDebugLog.Initialize();

            // 戦闘系のデバッグフラグ.
            RpgDebugFlag.Initialize();
        }


        /// <summary>
        /// 更新.
        /// </summary>
        private void Update()
        {
            // タッチ数が3本以上 or 中央ボタン押下.
            if (Input.touchCount >= 3 || Input.GetMouseButtonDown(2))
            {
                // 複数回の切り替わりに反応しないように、
                // 押して離すまでは 1回しか反応しないようにする.
                if (!isOn_)
                {
                    // デバッグ表示の切り替え.
                    SysDebugDisplayManager.show = !SysDebugDisplayManager.show;

                    // Latched until every trigger is released, so holding three fingers flips the
                    // display once rather than every frame.
                    isOn_ = true;
                }
            }
            else
            {
                isOn_ = false;
            }
        }


        /// <summary>
        /// RPG用のデバッグメニューを初期化.
        /// </summary>
        private void initializeRpgDebugMenu_()
        {
            window_ = new SysDebugMenuWindow();

            SysDebugMenu.rootWindow.AddChildWindow("RPG", window_);

            SysDebugMenu.rootWindow.AddButton("ログ保存（Androidのみ）",
                                                (p) => { SysNativePlugin.SaveLogs(); });
        }
    }
}
