/*
 * Builds the scrolling helper list. cmdCreate loads a scroll view prefab, a cell prefab and a
 * reload-button prefab, waits for all three, instantiates the scroll view and reload button on
 * this panel and fills at most NUM_CELLS cells from SimParamManager.jsonQuestHelper.helper, which
 * must already be set. The scroll view wraps those cells over the full helper count. cmdCreateCell
 * rebuilds the cells from the same global after a reload and reuses the loaded cell prefab, so it
 * needs cmdCreate to have run first. release_ is called from both cmdRelease and OnDestroy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using DRAROTEC;

namespace Simulation
{
    /// <summary>
    /// ヘルパー一覧 ビュー
    /// </summary>
    public class SimQuestHelperListView : SimPanelView
    {
        /// <summary>
        /// リソースタイプ
        /// </summary>
        private enum ResourceType
        {
            /// <summary>スクロールビュー</summary>
            ScrollView,
            /// <summary>セル</summary>
            Cell,
            /// <summary>リロードボタン</summary>
            Reload,
            /// <summary>最大数</summary>
            Num,
        }

        /// <summary>リソースリクエスト</summary>
        private SysResourceRequest[] requests_;

        /// <summary>リソース名</summary>
        private string[] ResourceNames = new string[]
        {
            "Assets/Sim Assets/Interfaces/Prefabs/Common/SimUIScrollView.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Cell/SimCellFriend.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Quest/SimMenuSubReload.prefab",
        };

        /// <summary>フレンド一覧セル</summary>
        private List<SimUICellFriend> cellFriends_ = new List<SimUICellFriend>();

        /// <summary>スクロールビュー</summary>
        private GameObject goScrollView_;
        /// <summary>スクロールビュー</summary>
        private SimUIScrollView scrollView_;
        /// <summary>リロードボタン</summary>
        private SimUIButton buttonReload_;

        /// <summary>ラップ</summary>
        private int NUM_CELLS = 5;

        /// <summary>
        /// フレンド一覧セル
        /// </summary>
        public List<SimUICellFriend> cellFriends
        {
            get { return cellFriends_; }
        }

        /// <summary>
        /// リロードボタン
        /// </summary>
        public SimUIButton buttonReload
        {
            get { return buttonReload_; }
        }

        /// <summary>
        /// 生成時の処理
        /// </summary>
        public override void cmdCreate()
        {
            switch (phase)
            {
                case 0:
                    // The request array is indexed by ResourceType, so ResourceNames must list its
                    // paths in enum order with Num entries.
                    requests_ = new SysResourceRequest[(int)ResourceType.Num];
                    for (int i = 0; i < (int)ResourceType.Num; ++i)
                    {
                        requests_[i] = SysResourceLoader.Load(ResourceNames[i]);
                    }
                    phase++;
                    break;

                case 1:
                    // ロード完了待ち
                    for (int i = 0; i < (int)ResourceType.Num; ++i)
                    {
                        // Returning without Done keeps phase 1, so every request is checked again
                        // on the next pass.
                        if (!requests_[i].isDone)
                        {
                            return;
                        }
                    }

                    // ウインドウの生成
                    goScrollView_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Center, requests_[(int)ResourceType.ScrollView].prefab);
                    scrollView_ = goScrollView_.GetComponent<SimUIScrollView>();

                    SimJsonPlayerData[] helpers = SimParamManager.jsonQuestHelper.helper;
                    // The scroll view is given the full helper count while only up to NUM_CELLS
                    // cells exist. With 12 helpers, 5 cells are created and wrapped over 12
                    // entries; with 3 helpers, 3 cells are created.
                    scrollView_.WrapCell(true, helpers.Length);
                    for (int i = 0, count = Math.Min(NUM_CELLS, helpers.Length); i < count; i++)
                    {
                        var cellFriend = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Center, requests_[(int)ResourceType.Cell].prefab).GetComponent<SimUICellFriend>();
                        scrollView_.AddCell(cellFriend);
                        cellFriends_.Add(cellFriend);

                        cellFriend.showMessage = true;
                        // Cell i starts on helper i. Only this path turns showMessage on.
                        cellFriend.Setup(helpers, i, i, SimUICellFriend.CellType.Helper);
                    }

                    buttonReload_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.TopRight, requests_[(int)ResourceType.Reload].prefab).GetComponent<SimUIButton>();
                    phase++;
                    break;

                case 2:
                    // Anchoring happens one pass after instantiation and the position reset one
                    // pass after that, always anchor first.
                    scrollView_.SetAnchor(SysUIPanelManager.GetPanel(panelId).transform, SimUIScrollView.AnchorType.Normal);
                    phase++;
                    break;

                case 3:
                    scrollView_.ResetPosition();
                    Done(null);
                    break;
            }
        }

        /// <summary>解放コマンド</summary>
        public override void cmdRelease()
        {
            release_();
            Done(null);
        }

        /// <summary>
        /// 破棄時
        /// </summary>
        protected override void OnDestroy()
        {
            release_();
            base.OnDestroy();
        }

        /// <summary>
        /// 解放
        /// </summary>
        protected void release_()
        {
            cellFriends_.Clear();

            if (goScrollView_ != null)
            {
                UnityEngine.Object.Destroy(goScrollView_);
                goScrollView_ = null;
                scrollView_ = null;
            }

            if (requests_ != null)
            {
                for (int i = 0; i < (int)ResourceType.Num; ++i)
                {
                    // Every slot is unloaded, which relies on cmdCreate case 0 having filled all
                    // Num requests in a single pass.
                    requests_[i].UnloadAsset();
                }
                // Nulling the array and the objects above lets a second call, from OnDestroy after
                // cmdRelease, skip the work.
                requests_ = null;
            }

            if (buttonReload_ != null)
            {
                UnityEngine.Object.Destroy(buttonReload_.gameObject);
                buttonReload_ = null;
            }
        }

        /// <summary>
        /// セルの再作成
        /// </summary>
        public void cmdCreateCell()
        {
            switch(phase)
            {
                case 0:
                    // Old cells leave both the scroll view and the list before new ones are made.
                    // The cell prefab request must still be loaded.
                    scrollView_.ClearCells();
                    cellFriends_.Clear();

                    SimJsonPlayerData[] helpers = SimParamManager.jsonQuestHelper.helper;
                    scrollView_.WrapCell(true, helpers.Length);

                    for (int i = 0, count = Math.Min(NUM_CELLS, helpers.Length); i < count; i++)
                    {
                        var cellFriend = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Center, requests_[(int)ResourceType.Cell].prefab).GetComponent<SimUICellFriend>();
                        scrollView_.AddCell(cellFriend);
                        cellFriends_.Add(cellFriend);

                        cellFriend.Setup(helpers, i, i, SimUICellFriend.CellType.Helper);
                    }
                    phase++;
                    break;

                case 1:
                    scrollView_.ResetPosition();

                    Done(null);
                    break;
            }
        }
    }
}
