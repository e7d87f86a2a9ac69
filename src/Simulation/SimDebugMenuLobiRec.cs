/*
 * Drives the Lobi REC recording bridge from a debug window. The buttons call the bridge's prepare,
 * capture, present and post operations directly. Text fields edit the post parameters and a shared
 * wait value, and the singleton instance keeps the post values between presses. A toggle registers
 * an on-screen status panel that shows the bridge's state flags.
 */
using Kayac.Lobi.SDK;
using System;
using DRAROTEC;

namespace Simulation
{
    public class SimDebugMenuLobiRec : SysSingletonBase<SimDebugMenuLobiRec>
    {
        /// <summary>
        /// Mirrors the toggle state so debugDisp_ can ignore repeated requests for the same state.
        /// </summary>
        private bool isDebugDisplay_ = false;
        /// <summary>
        /// Id returned by AddDebugDisplay; it is needed to remove that same panel later.
        /// </summary>
        private int displayId_ = 0;
        /// <summary>
        /// Default post values, sent by PresentLobiPost until they are edited in the child window.
        /// </summary>
        private string title_ = "ポテトテストムービー";
        private string description_ = "ポテトテストコメント";
        private int score_ = 12345;
        private string category_ = "クエスト１";
        public SimDebugMenuLobiRec() { }
        /// <summary>
        /// Static, so the value is shared regardless of the singleton instance; it is exposed
        /// through WaitCounter.
        /// </summary>
        private static float waitCounter_ = 0.5f;

        public static SysDebugMenuWindow CreateDebugMenu()
        {
            var window = new SysDebugMenuWindow();

            window.AddToggle("デバッグ表示", info => instance.debugDisp_(info.boolValue), false);
            window.AddButton("Prepare", info => LobiRecBridge.Prepare());
            window.AddButton("Reset", info => LobiRecBridge.Reset());
            window.AddButton("StartCapturing", info => LobiRecBridge.StartCapturing());
            window.AddButton("StopCapturing", info => LobiRecBridge.StopCapturing());
            window.AddButton("PresentLobiPlay", info => LobiRecBridge.PresentLobiPlay());
            // Reads the instance fields at press time, so edits made in the child window take
            // effect on the next post.
            window.AddButton("PresentLobiPost", info => LobiRecBridge.PresentLobiPost(instance.title_, instance.description_, instance.score_, instance.category_));
            window.AddText("WaitCounter", info =>
            {
                float result;
                // Text that doesn't parse as a float leaves WaitCounter unchanged; for example,
                // "abc" keeps 0.5.
                if (Single.TryParse(info.stringValue, out result))
                {
                    WaitCounter = result;
                }
            }, WaitCounter.ToString());

            // Child window holding the post parameters; each field starts with the current value.
            var childwindow = new SysDebugMenuWindow();
            childwindow.AddText("title", info => instance.title_ = info.stringValue, instance.title_.ToString());
            childwindow.AddText("description", info => instance.description_ = info.stringValue, instance.description_.ToString());

            childwindow.AddText("score", info =>
            {
                int result;
                // Only a valid integer replaces the score; for example, "12a" keeps the previous
                // value.
                if (Int32.TryParse(info.stringValue, out result))
                {
                    instance.score_ = result;
                }
            }, instance.score_.ToString());

            childwindow.AddText("category", info => instance.category_ = info.stringValue, instance.category_.ToString());

            window.AddChildWindow("ムービー投稿設定...", childwindow);
            return window;
        }

        public static float WaitCounter
        {
            get
            {
                return waitCounter_;
            }
            set
            {
                waitCounter_ = value;
            }
        }

        private void debugDisp_(bool isDebugDisplay)
        {

            // Skipping an unchanged state avoids adding a second panel, or removing by a stale id.
            if (this.isDebugDisplay_ == isDebugDisplay)
            {
                return;
            }
            this.isDebugDisplay_ = isDebugDisplay;
            if (this.isDebugDisplay_ == true)
            {
                displayId_ = SysDebugDisplayManager.AddDebugDisplay("LobiREC状態", onGUI_);
            }
            else
            {
                SysDebugDisplayManager.RemobeDebugDisplay(displayId_);
            }
        }

        /// <summary>
        /// Draw callback for the status panel; it queries the bridge afresh on each call.
        /// </summary>
        private void onGUI_()
        {
            UnityEngine.GUILayout.BeginVertical();
            UnityEngine.GUILayout.Label("IsSupported             : " + LobiRecBridge.IsSupported().ToString());
            UnityEngine.GUILayout.Label("HasMovie                : " + LobiRecBridge.HasMovie().ToString());
            UnityEngine.GUILayout.Label("IsPrepareRecording      : " + LobiRecBridge.IsPrepareRecording().ToString());
            UnityEngine.GUILayout.Label("IsCapturing             : " + LobiRecBridge.IsCapturing().ToString());
            UnityEngine.GUILayout.Label("IsPaused                : " + LobiRecBridge.IsPaused().ToString());
            UnityEngine.GUILayout.Label("ShouldUseRecAfterNougat : " + LobiRecBridge.ShouldUseRecAfterNougat().ToString());
            UnityEngine.GUILayout.EndVertical();
        }
    }
}
