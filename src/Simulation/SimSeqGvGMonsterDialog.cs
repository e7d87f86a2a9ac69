/*
 * Shows, as a sequence, a modal dialog listing the discovery records of one GvG quest monster. It
 * raises the dialog layer's raycast priority on construction and lowers it again on destroy. It
 * loads the window and cell prefabs asynchronously, instantiates the window on the dialog panel's
 * layer and fills its scroll view with one cell per expected monster. After the open animation it
 * waits for the close button, plays the animation in reverse, and frees the instance and the
 * assets before finishing.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
    public class SimSeqGvGMonsterDialog : SysSequenceBase
    {
        enum ResourceType
        {
            Dialog, Cell,
            Num,
        };
        /// <summary>
        /// Ordered to match ResourceType: the Dialog index is the window and the Cell index is the
        /// list entry.
        /// </summary>
        string[] ResourceNames = new string[]
        {
            "Assets/Sim Assets/Interfaces/Prefabs/Guild/Quest/SimGuildMonsterDiscoveryWindow.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Guild/Quest/SimGuildMonsterDiscoveryCell.prefab",
        };

        private SysUIPanelId panelId_ = SysUIPanelId.Dialog;

        /// <summary>
        /// Set by the close button's handler and polled in phase 3.
        /// </summary>
        bool close_;

        SimJsonGvGQuestMonsterInfo jsonData_;
        SysResourceRequest[] requests_;
        GameObject goDialog_;

        SimUIGvGMonsterDiscoveryDialog dialog_;
        ActiveAnimation activeAnimation_;

        override protected void OnDestroy()
        {
            // Pairs with the push in the constructor.
            SysUIPanelManager.PopRaycastPriority(SysUILayerId.Dialog);
        }

        public SimSeqGvGMonsterDialog(SimJsonGvGQuestMonsterInfo jsonData) : base()
        {
            jsonData_ = jsonData;
            SysUIPanelManager.PushRaycastPriority(SysUILayerId.Dialog);
        }
        protected override void cmdEntry()
        {
            switch (phase)
            {
                case 0:
                    requests_ = new SysResourceRequest[(int)ResourceType.Num];
                    for (int i = 0; i < (int)ResourceType.Num; ++i)
                    {
                        requests_[i] = SysResourceLoader.Load(
                            ResourceNames[i],
                            SysResourceLoadType.Async);
                    }
                    phase++;
                    break;
                case 1:
                    for (int i = 0; i < (int)ResourceType.Num; ++i)
                    {
                        if (!requests_[i].isDone) { return; }
                    }

                    {
                        var panel = SysUIPanelManager.GetPanel(panelId_);
                        goDialog_ = SysUIPanelManager.Instantiate2d(panelId_, SysUIAnchorType.CenterScale, requests_[(int)ResourceType.Dialog].prefab);
                        // Moves the instance and its children onto the panel's layer, so it
                        // renders and takes input with that panel.
                        goDialog_.SetLayerRecursively(panel.gameObject.layer, false);
                        dialog_ = goDialog_.GetComponent<SimUIGvGMonsterDiscoveryDialog>();
                    }

                    // jsonData_.num cells are made. For example, num 5 with 2 discoveries gives 2
                    // filled cells and 3 placeholder cells set up with null.
                    for (int i = 0; i < jsonData_.num; ++i)
                    {
                        var cell = requests_[(int)ResourceType.Cell].prefab.InstantiateAsChild(dialog_.scrollView.scrollView.transform).GetComponent<SimUIGvGMonsterDiscoveryCell>();
                        if (i < jsonData_.discover.Length)
                        {
                            cell.Setup(jsonData_.discover[i]);
                        }
                        else
                        {
                            cell.Setup(null);
                        }
                        dialog_.scrollView.AddCell(cell);
                    }
                    dialog_.scrollView.ResetPosition(true);

                    activeAnimation_ = ActiveAnimation.Play(dialog_.anime, "common_window_01", AnimationOrTween.Direction.Forward);
                    phase++;
                    break;
                case 2: // ウィンドウが出る
                    if (activeAnimation_.isPlaying)
                        return;
                    close_ = false;
                    // The handler clears itself after the first press, so repeated taps can't
                    // start a second close.
                    dialog_.button.onPressOn = _ =>
                    {
                        close_ = true;
                        dialog_.button.onPressOn = null;
                    };
                    phase++;
                    break;
                case 3: // ウィンドウが閉じる
                    // break has the same effect as return here: the phase stays at 3 until a
                    // press.
                    if (!close_) { break; }
                    activeAnimation_ = ActiveAnimation.Play(dialog_.anime, "common_window_01", AnimationOrTween.Direction.Reverse);
                    phase++;
                    break;
                case 4:
                    if (activeAnimation_.isPlaying)
                        return;

                    // The window and the assets are freed only after the reverse animation has
                    // ended.
                    release_();
                    Done();
                    break;
            }
        }
        /// <summary>
        /// Null checks let this run more than once without repeating the destroy or the unload.
        /// </summary>
        void release_()
        {
            if (goDialog_ != null)
            {
                Object.Destroy(goDialog_);
                goDialog_ = null;
            }
            dialog_ = null;

            if (requests_ != null)
            {
                foreach (var r in requests_)
                {
                    r.UnloadAsset();
                }
                requests_ = null;
            }
        }
    }
}
