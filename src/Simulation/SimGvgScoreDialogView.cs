/*
 * Loads the score window and cell prefabs asynchronously, places the window on the dialog panel
 * and lists one cell per regulation entry of a rule list that the owner must assign first.
 * cmdCreate is a phase-driven command: each call runs the current phase, and returning early
 * without advancing retries that step on a later call. There is a single list with no tabs, and
 * release_ undoes the loading and instantiation from either cmdRelease or OnDestroy.
 */
using System.Collections.Generic;
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
    public class SimGvgScoreDialogView : SimPanelView
    {
        /// <summary>
        /// Indexes into requests_ and ResourceNames, so this order must match the path order; Num
        /// (2) sizes the request array and bounds the loops.
        /// </summary>
        private enum ResourceType
        {
            SimGvgScoreWindow,
            SimGvgScoreCell,
            Num,
        }

        private string[] ResourceNames =
        {
            "Assets/Sim Assets/Interfaces/Prefabs/Guild/RewardDialog/SimGvgScoreWindow.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Guild/RewardDialog/SimGvgScoreCell.prefab",
        };

        // リソース群
        private SysResourceRequest[] requests_;

        // スコアダイアログ
        private GameObject goScoreDialog_;
        private SimUIGvgScoreDialogWindow scoreDialog_;
        private SimUIScrollView scrollView_;

        private SimJsonGvGRuleList jsonGvgRuleList_;

        private List<SimUIGvgScoreCell> cellList_ = new List<SimUIGvgScoreCell>();


        #region properties

        public SimUIGvgScoreDialogWindow scoreDialog
        {
            get { return scoreDialog_; }
        }

        public SimJsonGvGRuleList jsonGvgRuleList
        {
            get { return jsonGvgRuleList_; }
            set { jsonGvgRuleList_ = value; }
        }

        #endregion properties

        #region public

        // Commands-----------------------------------------
        override public void cmdCreate()
        {
            switch (phase) {
            case 0:
                {
                    // Both loads are started together here and awaited together in phase 1.
                    requests_ = new SysResourceRequest[(int)ResourceType.Num];
                    for (int i = 0; i < (int)ResourceType.Num; i++) {
                        requests_[i] = SysResourceLoader.Load(ResourceNames[i], SysResourceLoadType.Async, false);
                    }
                }
                phase++;
                break;
            case 1:
                {
                    for (int i = 0; i < (int)ResourceType.Num; i++) {
                        // A pending load ends this call with phase unchanged, so the wait repeats
                        // until both requests are done.
                        if (!requests_[i].isDone) return;
                    }

                    goScoreDialog_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Dialog, 
                                                                     SysUIAnchorType.CenterScale,
                                                                     requests_[(int)ResourceType.SimGvgScoreWindow].prefab);
                    scoreDialog_ = goScoreDialog_.GetComponent<SimUIGvgScoreDialogWindow>();

                    scrollView_ = scoreDialog_.scrollView;
                    scrollView_.overrideBounds = true;
                    scrollView_.gameObject.layer = LayerMask.NameToLayer("Dialog");
                    // Both the scroll view object and its inner scroll object go on the Dialog
                    // layer, matching the Dialog panel used above.
                    scrollView_.scrollView.gameObject.layer = LayerMask.NameToLayer("Dialog");
                }
                phase++;
                break;
            case 2:
                {
                    // Builds the list from regulation, so jsonGvgRuleList must already be set when
                    // this phase runs.
                    cmdScrollView();
                }
                phase++;
                break;
            // 終了
            case 3:
                Done();
                break;
            }
        }

        override public void cmdRelease()
        {
            release_();
            Done();
        }

        protected override void OnDestroy()
        {
            release_();
            base.OnDestroy();
        }

        protected void release_()
        {
            // The null checks, together with nulling requests_ and cellList_, let this run from
            // both cmdRelease and OnDestroy without repeating the unload or the clear.
            if (requests_ != null)
            {
                for (int i = 0; i < (int)ResourceType.Num; ++i)
                {
                    requests_[i].UnloadAsset();
                }
                requests_ = null;
            }

            if (goScoreDialog_ != null)
            {
                Destroy(goScoreDialog_);
                scoreDialog_ = null;
            }
            
            if (cellList_ != null)
            {
                cellList_.Clear();
                cellList_ = null;
            }
        }

        public void cmdScrollView()
        {
            // Existing cells are cleared first, so calling this again replaces the list rather
            // than appending to it.
            scrollView_.ClearCells(true);
            cellList_.Clear();
            SimUICell cell = null;

            int cellNo = 0;
            foreach(SimJsonGvGRegulationData regulation in jsonGvgRuleList_.regulation)
            {
                cellList_.Add(requests_[(int)ResourceType.SimGvgScoreCell].prefab.InstantiateAsChild(scrollView_.scrollView.transform).GetComponent<SimUIGvgScoreCell>());
                // Unlike the bonus and reward cells, these cells are given no button number; each
                // is only set up from its regulation entry.
                cellList_[cellNo].Setup(regulation);
                cell = cellList_[cellNo].GetComponent<SimUICell>();
                scrollView_.AddCell(cell);
                cellNo++;
            }

            // Repositioning and anchoring to scrollRoot run after all cells exist; an empty
            // regulation list leaves an empty but repositioned view.
            scrollView_.ResetPosition(true);
            scrollView_.SetAnchor(scoreDialog_.scrollRoot, SimUIScrollView.AnchorType.Normal);
        }

        public void ResetScroll()
        {
            // Repeats only the final reposition and anchor steps without rebuilding the cells.
            scrollView_.ResetPosition(true);
            scrollView_.SetAnchor(scoreDialog_.scrollRoot, SimUIScrollView.AnchorType.Normal);
        }

        #endregion Public
    }
} // namespace Simulation
