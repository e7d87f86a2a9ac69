/*
 * Loads a dialog window prefab and two cell prefabs asynchronously, then shows the window on the
 * Dialog panel and fills its scroll view with bonus or reward cells, depending on the type fixed
 * at construction. cmdCreate runs in phases: phase 0 takes the reward and bonus arrays from args
 * and starts every load, phase 1 returns until all requests are done and then builds the window
 * and calls cmdSetup, and phase 2 reports Done. release_ unloads the requests, destroys the window
 * and drops the cell lists, and both cmdRelease and OnDestroy run it.
 */
using System.Collections.Generic;
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
    public class SimExploreDialogView : SimPanelView
    {
        /// <summary>
        /// Each member before Num is an index into ResourceNames and requests_, so the enum order
        /// and the path order must match; Num is the count used to size and walk both.
        /// </summary>
        enum ResourceType
        {
            SimContestDialogWindow,
            SimGvgBonusCell,
            SimGvgRewardCell,
            Num,
        };

        string[] ResourceNames = new string[]
        {
            "Assets/Sim Assets/Interfaces/Prefabs/Contest/Dialog/SimContestDialogWindow.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Explore/SimExploreBonusCell.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Explore/SimExploreRewardCell.prefab",
        };

        /// <summary>
        /// Filled in phase 0 of cmdCreate with one load request per ResourceType; null before that
        /// and after release_.
        /// </summary>
        SysResourceRequest[] requests_ = null;

        private GameObject goContestDialog_ = null;
        private SimUIContestDialogWindow contestDialog_ = null;
        public SimUIContestDialogWindow contestDialog
        {
            get { return contestDialog_; }
        }

        private SimUIScrollView scrollView_ = null;

        private List<SimUIGvgScoreCell> scoreCellList_ = new List<SimUIGvgScoreCell>();
        private List<SimUIGvgBonusCell> bonusCellList_ = new List<SimUIGvgBonusCell>();
        private List<SimUIGvgRewardCell> rewardCellList_ = new List<SimUIGvgRewardCell>();
        private SimExploreDialogType dialogType_;
        public SimJsonExploreRewardData[] rewardData_;
        public SimJsonExploreBonusData[] bonusData_;

        public SimExploreDialogView(SimExploreDialogType type)
        {
            dialogType_ = type;
        }

        public override void cmdCreate()
        {
            switch (phase)
            {
                case 0:
                    {
                        // The caller must put the reward array at args[0] and the bonus array at
                        // args[1]; either may be null, in which case cmdSetup builds no cells for
                        // it.
                        rewardData_ = (SimJsonExploreRewardData[])args[0];
                        bonusData_ = (SimJsonExploreBonusData[])args[1];

                        requests_ = new SysResourceRequest[(int)ResourceType.Num];

                        for (int i = 0; i < (int)ResourceType.Num; i++)
                        {
                            requests_[i] = SysResourceLoader.Load(ResourceNames[i], SysResourceLoadType.Async, false);
                        }

                        phase++;
                    }
                    break;
                case 1:
                    {
                        for (int i = 0; i < (int)ResourceType.Num; i++)
                        {
                            // Returning here leaves phase at 1, so the whole check runs again on
                            // the next call until every request reports isDone.
                            if (requests_[i].isDone == false)
                            {
                                return;
                            }
                        }

                        // 各コンテンツに応じたダイアログを表示
                        goContestDialog_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Dialog, SysUIAnchorType.CenterScale, requests_[(int)ResourceType.SimContestDialogWindow].prefab);

                        contestDialog_ = goContestDialog_.GetComponent<SimUIContestDialogWindow>();
                        scrollView_ = contestDialog_.scrollView;
                        scrollView_.overrideBounds = true;

                        scrollView_.gameObject.layer = LayerMask.NameToLayer("Dialog");   // ScrollViewはカメラで描画しているのでレイヤー切り替え
                        scrollView_.scrollView.gameObject.layer = LayerMask.NameToLayer("Dialog"); // scrollrect用にも切り替え

                        // cmdSetup needs contestDialog_ and scrollView_ assigned above and the
                        // cell prefabs loaded, so it must stay after these assignments.
                        cmdSetup();

                        phase++;
                    }
                    break;
                case 2:
                    {
                        Done();
                    }
                    break;
            }
        }

        public override void cmdRelease()
        {
            release_();
            Done();
        }

        protected override void OnDestroy()
        {
            release_();

            base.OnDestroy();
        }

        /// <summary>
        /// requests_ and each list are set to null after use, so when cmdRelease runs this and
        /// OnDestroy runs it again, those blocks are skipped the second time.
        /// </summary>
        protected void release_()
        {
            if (requests_ != null)
            {
                for (int i = 0; i < (int)ResourceType.Num; i++)
                {
                    requests_[i].UnloadAsset();
                }
                requests_ = null;
            }

            if (goContestDialog_ != null)
            {
                Object.Destroy(goContestDialog_);
                // Clearing contestDialog_ makes the contestDialog property return null after
                // release.
                contestDialog_ = null;
            }

            if (scoreCellList_ != null)
            {
                scoreCellList_.Clear();
                scoreCellList_ = null;
            }

            if (bonusCellList_ != null)
            {
                bonusCellList_.Clear();
                bonusCellList_ = null;
            }

            if (rewardCellList_ != null)
            {
                rewardCellList_.Clear();
                rewardCellList_ = null;
            }
        }
        /// <summary>
        /// Only Bonus and Reward build cells; any other type leaves the window without setup text
        /// or cells.
        /// </summary>
        public void cmdSetup()
        {
            switch (dialogType_)
            {
                case SimExploreDialogType.Bonus:
                    cmdBonusScrollView();
                    break;
                case SimExploreDialogType.Reward:
                    cmdRewardScrollView();
                    break;
            }
        }
        public void cmdBonusScrollView()
        {
            // Old cells are removed from the scroll view and the list before rebuilding, so
            // calling this again does not stack rows; the title and body texts are set even when
            // bonusData_ is null.
            scrollView_.ClearCells(true);
            bonusCellList_.Clear();

            //ダイアログの文章.
            contestDialog_.Setup(
                DRAROTEC.SysTextData.GetText("explore_success_bonus"), 
                DRAROTEC.SysTextData.GetText("explore_bonus_dialog_detail")
            );

            if (bonusData_ == null) return;

            for (int i = 0; i < bonusData_.Length; i++)
            {
                // Each bonus entry gets one cell instantiated under scrollView_.scrollView;
                // buttonNo is set to the entry's index so a press can be traced back to
                // bonusData_[i].
                bonusCellList_.Add(requests_[(int)ResourceType.SimGvgBonusCell].prefab.InstantiateAsChild(scrollView_.scrollView.transform).GetComponent<SimUIGvgBonusCell>());
                SimJsonExploreBonusData jsonExploreBonusData = bonusData_[i];
                bonusCellList_[i].SetupExplore(jsonExploreBonusData);
                bonusCellList_[i].button.buttonNo = i;

                SimUICell cell = bonusCellList_[i].GetComponent<SimUICell>();
                scrollView_.AddCell(cell);
            }
            // Runs after the loop even with an empty array, moving the list back to its start and
            // anchoring the scroll view to the dialog's scrollRoot.
            ResetScroll();
        }

        public void cmdRewardScrollView()
        {
            // Stays null unless a cell was built; it ends up holding the SimUICellUpdater of the
            // last reward cell.
            SimUICellUpdater updater = null;

            rewardCellList_.Clear();

            //ダイアログの文章.
            contestDialog_.Setup(
                DRAROTEC.SysTextData.GetText("guild_gvg_reward"),
                DRAROTEC.SysTextData.GetText("explore_reward_dialog_detail")
            );

            if (rewardData_ == null) return;

            for (int i = 0; i < rewardData_.Length; i++)
            {
                // Reward cells are instantiated and set up here but not passed to AddCell; the
                // scroll view receives them through the updater's ResetScroll below.
                rewardCellList_.Add(requests_[(int)ResourceType.SimGvgRewardCell].prefab.InstantiateAsChild(scrollView_.scrollView.transform).GetComponent<SimUIGvgRewardCell>());
                SimJsonExploreRewardData jsonExploreRewardData = rewardData_[i];
                rewardCellList_[i].SetupExplore(jsonExploreRewardData);
                rewardCellList_[i].button.buttonNo = i;

                SimUICell cell = rewardCellList_[i].GetComponent<SimUICell>();
                updater = rewardCellList_[i].GetComponent<SimUICellUpdater>();
            }

            // With a null or empty rewardData_ no updater is found, so the scroll is not reset;
            // otherwise the updater gets the scroll view, the data, the cells and CellTypeNum.
            if (updater != null)
            {
                int CellTypeNum = 2;
                updater.ResetScroll(scrollView_, rewardData_, rewardCellList_, CellTypeNum);
            }
        }
        public void ResetScroll()
        {
            scrollView_.ResetPosition(true);
            scrollView_.SetAnchor(contestDialog_.scrollRoot, SimUIScrollView.AnchorType.Normal);
        }
    }
}
