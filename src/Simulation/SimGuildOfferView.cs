/*
 * Shows guild scout offers and the user's own join applications as two scroll lists switched by a
 * tab. Each list has a bulk button (reject for offers, cancel for applications) and an empty-list
 * message. cmdCreate loads four prefabs asynchronously, then builds the tab, both lists and both
 * buttons, anchors the lists and shows the offer list first. cmdCreateCell and cmdCreateJoinCell
 * each rebuild one list from its data array and make it the visible one. Badge changes are
 * followed through a SimParamManager event from creation until release or destruction.
 */
using UnityEngine;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation {
    public class SimGuildOfferView : SimPanelView {
        //--------------------------------------------------
        private enum ResourceType {
            ScrollView,
            Cell,
            SimGuildOfferTab,
            SimGuildAll,

            Num,
        }
        private string[] ResourceNames = new string[] {
            @"Assets/Sim Assets/Interfaces/Prefabs/Common/SimUIScrollView.prefab",
            @"Assets/Sim Assets/Interfaces/Prefabs/Guild/Information/SimGuildCell.prefab",
            @"Assets/Sim Assets/Interfaces/Prefabs/Guild/Information/SimGuildOfferTab.prefab",
            @"Assets/Sim Assets/Interfaces/Prefabs/Guild/Information/SimGuildAll.prefab",

        };
        //　変数
        private SysResourceRequest[]    requests_;
        /// <summary>
        /// Holds only the instantiated cells, at most NUM_CELLS per list.
        /// </summary>
        private List<SimUIGuildCell>    cellGuilds_ = new List<SimUIGuildCell>();
        private List<SimUIGuildCell>    cellJoinGuilds_ = new List<SimUIGuildCell>();
        private GameObject              goScrollView_;
        private SimUIScrollView         scrollView_;
        private GameObject              goJoinScrollView_;
        private SimUIScrollView         joinScrollView_;
        private SimUIGuildTab2          guildTab_;
        private SimJsonGuildData[]      scoutGuildDatas_;
        private SimJsonGuildData[]      joinGuildDatas_;
        private SimUIGuildInfoButton    allRejectButton_;
        private SimUIGuildInfoButton    allCancelButton_;
        private SimUIEmptyMessage        emptyMessage_;
        private SimUIEmptyMessage        emptyJoinMessage_;
        //----------------------------------------------
        private int NUM_CELLS = 8;
        //--------------------------------------------------
        //　プロパティ
        public List<SimUIGuildCell> cellGuilds {
            get { return cellGuilds_; }
        }
        public List<SimUIGuildCell> cellJoinGuilds {
            get { return cellJoinGuilds_; }
        }
        public SimUIGuildTab2 guildTab {
            get { return guildTab_; }
        }
        /// <summary>
        /// Must be assigned before cmdCreate or cmdCreateCell, because both read its Length
        /// directly. An empty array yields no cells, a disabled reject button and the empty
        /// message.
        /// </summary>
        public SimJsonGuildData[] scoutGuildDatas {
            get { return scoutGuildDatas_; }
            set { scoutGuildDatas_ = value; }
        }
        /// <summary>
        /// Has the same requirement for the application list, which is used by cmdCreate and
        /// cmdCreateJoinCell.
        /// </summary>
        public SimJsonGuildData[] joinGuildDatas {
            get { return joinGuildDatas_; }
            set { joinGuildDatas_ = value; }
        }
        public SimUIScrollView scoutScrollView {
            get { return scrollView_; }
            set { scrollView_ = value; }
        }
        public SimUIScrollView joinScrollView {
            get { return joinScrollView_; }
            set { joinScrollView_ = value; }
        }
        public SimUIGuildInfoButton allRejectButton {
            get { return allRejectButton_; }
        }
        public SimUIGuildInfoButton allCancelButton {
            get { return allCancelButton_; }
        }
        //-------------------------------------------------------------------------
        //　生成
        //-------------------------------------------------------------------------
        public override void cmdCreate() {
            switch(phase) {
            case 0:
                // All four loads start in the same step. Phase 1 returns early until every one is
                // done, so no prefab is used before it has loaded.
                requests_ = new SysResourceRequest[(int)ResourceType.Num];
                for (int i = 0; i < (int)ResourceType.Num; i++) {
                    requests_[i] = SysResourceLoader.Load(
                        ResourceNames[i],SysResourceLoadType.Async
                    );
                }
                phase++;
                break;

            case 1:
                for (int i = 0; i < (int)ResourceType.Num; i++) {
                    if (!requests_[i].isDone) {
                        return;
                    }
                }

                guildTab_ = SysUIPanelManager.Instantiate2d(
                    panelId,
                    SysUIAnchorType.Top,
                    requests_[(int)ResourceType.SimGuildOfferTab].prefab
                ).GetComponent<SimUIGuildTab2>();
                // Tab buttons are numbered 0, 1, 2 and so on in the order of tabButton; this is
                // the buttonNo their presses report.
                int btnid = 0;
                foreach(var button in guildTab_.tabButton){
                	button.button.buttonNo = btnid;
                	btnid++;
                }
                goScrollView_ = SysUIPanelManager.Instantiate2d(
                    panelId, SysUIAnchorType.Center,
                    requests_[(int)ResourceType.ScrollView].prefab
                );
                scrollView_ = goScrollView_.GetComponent<SimUIScrollView>();
                // WrapCell is given the full data length, while only numCells cells are created
                // below.
                scrollView_.WrapCell(true, scoutGuildDatas_.Length);

                // セルを作成
                int numCells = Mathf.Min(NUM_CELLS, scoutGuildDatas_.Length);
                for (int i = 0; i < numCells; i++) {
                    SimUIGuildCell guildCell = SysUIPanelManager.Instantiate2d(
                        panelId,
                        SysUIAnchorType.Center,
                        requests_[(int)ResourceType.Cell].prefab
                    ).GetComponent<SimUIGuildCell>();

                    scrollView_.AddCell(guildCell);
                    cellGuilds_.Add(guildCell);

                    // Each cell gets the whole array, with i passed as both the data index and the
                    // cell index at the start.
                    guildCell.Setup(scoutGuildDatas_, i, i, SimUIGuildCell.CellType.Recruit);
                }

                goJoinScrollView_ = SysUIPanelManager.Instantiate2d(
                    panelId, SysUIAnchorType.Center,
                    requests_[(int)ResourceType.ScrollView].prefab
                );
                joinScrollView_ = goJoinScrollView_.GetComponent<SimUIScrollView>();
                joinScrollView_.WrapCell(true, joinGuildDatas_.Length);

                // セルを作成
                numCells = Mathf.Min(NUM_CELLS, joinGuildDatas_.Length);
                for (int i = 0; i < numCells; i++) {
                    SimUIGuildCell guildCell = SysUIPanelManager.Instantiate2d(
                        panelId,
                        SysUIAnchorType.Center,
                        requests_[(int)ResourceType.Cell].prefab
                    ).GetComponent<SimUIGuildCell>();

                    joinScrollView_.AddCell(guildCell);
                    cellJoinGuilds_.Add(guildCell);

                    // Application cells use CellType.Cancel and offer cells use CellType.Recruit;
                    // apart from that, both lists are built the same way from the same cell
                    // prefab.
                    guildCell.Setup(joinGuildDatas_, i, i, SimUIGuildCell.CellType.Cancel);
                }

                // 一括拒否ボタン
                allRejectButton_ = SysUIPanelManager.Instantiate2d(
                    panelId,
                    SysUIAnchorType.TopRight,
                    requests_[(int)ResourceType.SimGuildAll].prefab
                ).GetComponent<SimUIGuildInfoButton>();
                allRejectButton_.nameLabel.text = SysTextData.GetText("guild_all_reject");
                // The reject button starts visible and the cancel button hidden, because the offer
                // list is shown first. Each button is disabled only when its list is empty.
                allRejectButton_.allButton.isDisplay = true;
                if (scoutGuildDatas_.Length == 0) {
                    allRejectButton_.allButton.isEnable = false;
                }
                // 一括取消
                allCancelButton_ = SysUIPanelManager.Instantiate2d(
                    panelId,
                    SysUIAnchorType.TopRight,
                    requests_[(int)ResourceType.SimGuildAll].prefab
                ).GetComponent<SimUIGuildInfoButton>();
                allCancelButton_.nameLabel.text = SysTextData.GetText("guild_all_cancel");
                allCancelButton_.allButton.isDisplay = false;
                if (joinGuildDatas_.Length == 0) {
                    allCancelButton_.allButton.isEnable = false;
                }

                phase++;
                break;

            case 2:
                // Anchoring happens one step after instantiation, and ResetPosition one step after
                // that.
                scrollView_.SetAnchor(
                    SysUIPanelManager.GetPanel(panelId).transform,
                    SimUIScrollView.AnchorType.Select
                );
                joinScrollView_.SetAnchor(
                    SysUIPanelManager.GetPanel(panelId).transform,
                    SimUIScrollView.AnchorType.Select
                );
                phase++;
                break;

            case 3:
                scrollView_.ResetPosition(true);
                joinScrollView_.ResetPosition(true);
                goScrollView_.SetActive(true);
                // The offer list starts visible and the application list hidden, matching the bulk
                // button visibility set above.
                goJoinScrollView_.SetActive(false);

                // メッセージ
                SetupEmptyMessage();
                SetupEmptyJoinMessage();

                // バッジ
                SimParamManager.onBadgeData += OnBadgeData;
                // Called once directly so the tab badge reflects the current data without waiting
                // for an event.
                OnBadgeData(SimParamManager.jsonBadgeData);

                Done();
                break;
            }
        }
        //-------------------------------------------------------------------------
        //　リリース
        //-------------------------------------------------------------------------
        public override void cmdRelease() {
            // バッジ
            SimParamManager.onBadgeData -= OnBadgeData;
            // Leaving the view clears the scout badge flag and notifies listeners. This view has
            // already unsubscribed, so its own handler does not run on its tab.
            SimParamManager.jsonBadgeData.guildScout = false;
            SimParamManager.OnBadgeData();

            release_();
            Done();
        }
        //------------------
        // 破棄前処理
        protected override void OnDestroy() {
            // OnDestroy repeats the unsubscribe and the release. release_ nulls each field after
            // destroying it, so running both paths destroys nothing twice.
            SimParamManager.onBadgeData -= OnBadgeData;
            release_();
            base.OnDestroy();
        }
        //------------------
        protected void release_() {
            // The cell lists only drop their references here; this method does not destroy the
            // cells themselves.
            cellGuilds_.Clear();
            cellJoinGuilds_.Clear();
            if (goScrollView_ != null) {
                Destroy(goScrollView_);
                goScrollView_ = null;
                scrollView_ = null;
            }
            if (goJoinScrollView_ != null) {
                Destroy(goJoinScrollView_);
                goJoinScrollView_ = null;
                joinScrollView_ = null;
            }
            if (allRejectButton_ != null) {
                Destroy(allRejectButton_.gameObject);
                allRejectButton_ = null;
            }
            if (allCancelButton_ != null) {
                Destroy(allCancelButton_.gameObject);
                allCancelButton_ = null;
            }
            if (guildTab_ != null) {
                Destroy(guildTab_.gameObject);
                guildTab_ = null;
            }
            if (emptyMessage_ != null) {
                Destroy(emptyMessage_.gameObject);
                emptyMessage_ = null;
            }
            if (emptyJoinMessage_ != null) {
                Destroy(emptyJoinMessage_.gameObject);
                emptyJoinMessage_ = null;
            }
            // The prefab assets are unloaded after the instances are destroyed. requests_ becomes
            // null, so a second call skips this block.
            if (requests_ != null) {
                for (int i = 0; i < (int)ResourceType.Num; i++) {
                    requests_[i].UnloadAsset();
                }
                requests_ = null;
            }
        }

        //-------------------------------------------------------------------------
        //　Cell生成
        //-------------------------------------------------------------------------
        public void cmdCreateCell() {
            // Rebuilds the offer list after scoutGuildDatas has been replaced. Phase 0 clears and
            // recreates the cells and the empty message, phase 1 anchors, and phase 2 resets the
            // position and switches the visible list and bulk buttons to the offer side.
            switch(phase) {
                case 0:
                // Clearing first keeps the cell count in line with the new array; shrinking from
                // 10 offers to 2 leaves 2 cells.
                scrollView_.ClearCells(true);
                cellGuilds_.Clear();
                scrollView_.WrapCell(true, scoutGuildDatas_.Length);

                // セルを作成
                int numCells = Mathf.Min(NUM_CELLS, scoutGuildDatas_.Length);
                for (int i = 0; i < numCells; i++) {
                    SimUIGuildCell guildCell = SysUIPanelManager.Instantiate2d(
                        panelId,
                        SysUIAnchorType.Center,
                        requests_[(int)ResourceType.Cell].prefab
                    ).GetComponent<SimUIGuildCell>();

                    scrollView_.AddCell(guildCell);
                    cellGuilds_.Add(guildCell);

                    guildCell.Setup(scoutGuildDatas_, i, i, SimUIGuildCell.CellType.Recruit);
                }

                // Only an empty list changes isEnable here, and it sets it to false.
                if (scoutGuildDatas_.Length == 0) {
                    allRejectButton_.allButton.isEnable = false;
                }

                SetupEmptyMessage();

                phase++;
                break;

            case 1:
                scrollView_.SetAnchor(
                    SysUIPanelManager.GetPanel(panelId).transform,
                    SimUIScrollView.AnchorType.Select
                );

                phase++;
                break;

            case 2:
                scrollView_.ResetPosition(true);
                // Showing the offer list and hiding the other, together with swapping which bulk
                // button is displayed, switches the visible tab content.
                goJoinScrollView_.SetActive(false);
                goScrollView_.SetActive(true);
                allRejectButton_.allButton.isDisplay = true;
                allCancelButton_.allButton.isDisplay = false;

                Done();
                break;
            }
        }
        /// <summary>
        /// Keeps at most one empty message on the offer list. It is added only if the list is empty
        /// and none exists, and destroyed once the list has entries, so repeated rebuilds neither
        /// duplicate it nor leave it behind.
        /// </summary>
        private void SetupEmptyMessage() {
            if (scoutGuildDatas_.Length == 0) {
                if (emptyMessage_ == null) {
                    emptyMessage_ = SimUIEmptyMessage.AddMessage(scrollView_,SimEmptyMessageType.guild_offer);
                }
            } else {
                if (emptyMessage_ != null) {
                    Destroy(emptyMessage_.gameObject);
                    emptyMessage_ = null;
                }
            }
        }

        //-------------------------------------------------------------------------
        //　Cell生成
        //-------------------------------------------------------------------------
        public void cmdCreateJoinCell() {
            // Runs the same three-phase rebuild as cmdCreateCell for the application list. It
            // recreates Cancel-type cells from joinGuildDatas, then makes this list and the cancel
            // button the visible ones.
            switch (phase) {
                case 0:
                    joinScrollView_.ClearCells(true);
                    cellJoinGuilds_.Clear();
                    joinScrollView_.WrapCell(true, joinGuildDatas_.Length);
                    // セルを作成
                    int numCells = Mathf.Min(NUM_CELLS, joinGuildDatas_.Length);
                    for (int i = 0; i < numCells; i++) {
                        SimUIGuildCell guildCell = SysUIPanelManager.Instantiate2d(
                            panelId,
                            SysUIAnchorType.Center,
                            requests_[(int)ResourceType.Cell].prefab
                        ).GetComponent<SimUIGuildCell>();

                        joinScrollView_.AddCell(guildCell);
                        cellJoinGuilds_.Add(guildCell);

                        guildCell.Setup(joinGuildDatas_, i, i, SimUIGuildCell.CellType.Cancel);
                    }

                    if (joinGuildDatas_.Length == 0) {
                        allCancelButton_.allButton.isEnable = false;
                    }

                    SetupEmptyJoinMessage();

                    phase++;
                    break;

                case 1:
                    joinScrollView_.SetAnchor(
                        SysUIPanelManager.GetPanel(panelId).transform,
                        SimUIScrollView.AnchorType.Select
                    );

                    phase++;
                    break;

                case 2:
                    joinScrollView_.ResetPosition(true);
                    goJoinScrollView_.SetActive(true);
                    goScrollView_.SetActive(false);
                    allRejectButton_.allButton.isDisplay = false;
                    allCancelButton_.allButton.isDisplay = true;

                    Done();
                    break;
            }
        }
        /// <summary>
        /// Applies the same add-once, remove-when-filled rule as SetupEmptyMessage, using the
        /// application list's message type.
        /// </summary>
        private void SetupEmptyJoinMessage() {
            if (joinGuildDatas_.Length == 0) {
                if (emptyJoinMessage_ == null) {
                    emptyJoinMessage_ = SimUIEmptyMessage.AddMessage(joinScrollView_,SimEmptyMessageType.guild_my_apply);
                }
            } else {
                if (emptyJoinMessage_ != null) {
                    Destroy(emptyJoinMessage_.gameObject);
                    emptyJoinMessage_ = null;
                }
            }
        }

        //-------------------------------------------------------------------------
        //　バッジの表示に変更があった時
        //-------------------------------------------------------------------------
        private void OnBadgeData(SimJsonBadgeData badgeData) {
            // A null badge payload is ignored and the tab badge stays as it was. Otherwise the
            // offer tab badge follows guildScout.
            if (badgeData == null) {
                return;
            }
            guildTab_.isGoBadgeOffer = badgeData.guildScout;
        }
    }
}
