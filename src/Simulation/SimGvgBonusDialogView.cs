/*
 * Loads the bonus window and cell prefabs asynchronously, places the window on the dialog panel
 * and fills its scroll view with one cell per bonus entry from a rule list that the owner must
 * assign first. cmdCreate and cmdTabChange are phase-driven commands: each call runs the step for
 * the current phase, and returning without advancing phase leaves that step to be retried on a
 * later call. Both list builders share requests_, scrollView_ and cellList_, and each clears the
 * previous cells before adding new ones. release_ undoes the loading and instantiation and is
 * reached from both cmdRelease and OnDestroy.
 */
using System.Collections.Generic;
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
    public class SimGvgBonusDialogView : SimPanelView
    {
        /// <summary>
        /// Indexes into requests_ and ResourceNames, so the entry order here must match the path
        /// order there; Num (2) sizes the request array and bounds every loop over it.
        /// </summary>
        private enum ResourceType
        {
            SimGvgBonusWindow,
            SimGvgBonusCell,
            Num,
        }

        private string[] ResourceNames =
        {
            "Assets/Sim Assets/Interfaces/Prefabs/Guild/RewardDialog/SimGvgBonusWindow.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Guild/RewardDialog/SimGvgBonusCell.prefab",
        };

        // リソース群
        private SysResourceRequest[] requests_;

        // ボーナスダイアログ
        private GameObject goBonusDialog_;
        private SimUIGvgBonusDialogWindow bonusDialog_;
        private SimUIScrollView scrollView_;

        private SimJsonGvGRuleList jsonGvgRuleList_;

        /// <summary>
        /// Holds the cell components of the tab currently shown; each builder starts it from empty,
        /// so cellNo always equals a cell's position in the list.
        /// </summary>
        private List<SimUIGvgBonusCell> cellList_ = new List<SimUIGvgBonusCell>();


        #region properties

        public SimUIGvgBonusDialogWindow bonusDialog
        {
            get { return bonusDialog_; }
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
                    // Phase 0 starts every load at once and phase 1 polls them, so the window and
                    // cell prefabs may finish in either order.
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
                        // A load that is still pending ends this call with phase unchanged, so the
                        // check repeats until both requests report done.
                        if (!requests_[i].isDone) return;
                    }

                    goBonusDialog_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Dialog,
                                                                     SysUIAnchorType.CenterScale,
                                                                     requests_[(int)ResourceType.SimGvgBonusWindow].prefab);
                    bonusDialog_ = goBonusDialog_.GetComponent<SimUIGvgBonusDialogWindow>();
                    bonusDialog_.Setup();

                    scrollView_ = bonusDialog_.scrollView;
                    scrollView_.overrideBounds = true;
                    // Both the scroll view object and its inner scroll object go on the Dialog
                    // layer, matching the Dialog panel the window was placed in.
                    scrollView_.gameObject.layer = LayerMask.NameToLayer("Dialog");
                    scrollView_.scrollView.gameObject.layer = LayerMask.NameToLayer("Dialog");
                }
                phase++;
                break;
            case 2:
                {
                    // Tab 0 is built here, so jsonGvgRuleList must already be set by the time this
                    // phase runs.
                    cmdScrollView();
                    bonusDialog_.ChangeTab(0);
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
            // both cmdRelease and OnDestroy without unloading the requests or clearing the list a
            // second time.
            if (requests_ != null)
            {
                for (int i = 0; i < (int)ResourceType.Num; ++i)
                {
                    requests_[i].UnloadAsset();
                }
                requests_ = null;
            }

            if (goBonusDialog_ != null)
            {
                Destroy(goBonusDialog_);
                bonusDialog_ = null;
            }

            if (cellList_ != null)
            {
                cellList_.Clear();
                cellList_ = null;
            }
        }

        public void cmdTabChange()
        {
            int buttonNo = 0;
            switch (phase) {
            case 0:
                {
                    // args[0] is the tab index: 0 lists equip bonuses and 1 lists monster bonuses;
                    // any other value rebuilds nothing but is still passed to ChangeTab.
                    buttonNo = (int)args[0];
                    switch (buttonNo)
                    {
                    case 0:
                        cmdScrollView();
                        break;
                    case 1:
                        cmdPersonScrollView();
                        break;
                    }
                    bonusDialog_.ChangeTab(buttonNo);
                }
                phase++;
                break;
            case 1:
                Done();
                break;
            }
        }

        public void cmdScrollView()
        {
            // Old cells are cleared from the scroll view before the list is reset, so switching
            // tabs never stacks the new entries after the old ones.
            scrollView_.ClearCells(true);
            cellList_.Clear();
            SimUICell cell = null;

            int cellNo = 0;
            foreach(SimJsonGvGBonusData bonusData in jsonGvgRuleList_.equipBonus)
            {
                cellList_.Add(requests_[(int)ResourceType.SimGvgBonusCell].prefab.InstantiateAsChild(scrollView_.scrollView.transform).GetComponent<SimUIGvgBonusCell>());
                cellList_[cellNo].Setup(bonusData);
                // Each cell's button number is its 0-based position, e.g. the third equip bonus
                // gets 2; an empty equipBonus leaves the scroll view empty but still repositioned.
                cellList_[cellNo].button.buttonNo = cellNo;
                cell = cellList_[cellNo].GetComponent<SimUICell>();
                scrollView_.AddCell(cell);
                cellNo++;
            }

            // Repositioning and anchoring to the window's scrollRoot run only after all cells are
            // added, so they see the complete list.
            scrollView_.ResetPosition(true);
            scrollView_.SetAnchor(bonusDialog_.scrollRoot, SimUIScrollView.AnchorType.Normal);
        }
        public void cmdPersonScrollView()
        {
            scrollView_.ClearCells(true);
            cellList_.Clear();
            SimUICell cell = null;

            int cellNo = 0;
            // Same build as cmdScrollView, but the entries come from monsterBonus.
            foreach(SimJsonGvGBonusData bonusData in jsonGvgRuleList_.monsterBonus)
            {
                cellList_.Add(requests_[(int)ResourceType.SimGvgBonusCell].prefab.InstantiateAsChild(scrollView_.scrollView.transform).GetComponent<SimUIGvgBonusCell>());
                cellList_[cellNo].Setup(bonusData);
                cellList_[cellNo].button.buttonNo = cellNo;
                cell = cellList_[cellNo].GetComponent<SimUICell>();
                scrollView_.AddCell(cell);
                cellNo++;
            }

            scrollView_.ResetPosition(true);
            scrollView_.SetAnchor(bonusDialog_.scrollRoot, SimUIScrollView.AnchorType.Normal);
        }

        public void ResetScroll()
        {
            // Repeats only the final reposition and anchor steps of the builders and recreates no
            // cells; the window calls this at the start of each input round.
            scrollView_.ResetPosition(true);
            scrollView_.SetAnchor(bonusDialog_.scrollRoot, SimUIScrollView.AnchorType.Normal);
        }

        #endregion public
    }
} // namespace Simulation
