/*
 * Builds a menu panel holding a scroll view with two text cells. cmdCreate starts two asynchronous
 * prefab loads, waits for both, instantiates the scroll view and the cells, and then anchors and
 * resets the scroll view over later calls. The owning window reads cells to wire clicks and lock
 * entries. cmdRelease and OnDestroy share release_, which destroys the scroll view, unloads the
 * prefabs and allows creation again.
 */
using System.Collections.Generic;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    public class SimOrbStrengthMenuView : SimPanelView
    {
        #region Private Variables
        // 読込リソース
        private SysResourceRequest[] requests_;
        /// <summary>
        /// Each ResourceType value indexes both requests_ and ResourceNames, and Num sizes both
        /// arrays at 2.
        /// </summary>
        private enum ResourceType
        {
            ScrollView,
            Cell,
            Num,
        };
        string[] ResourceNames = new string[(int)ResourceType.Num]
        {
            "Assets/Sim Assets/Interfaces/Prefabs/Common/SimUIScrollView.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Cell/SimCellText.prefab",
        };

        // 生成済みか
        private bool isCreated_ = false;
        
        // スクロールビュー
        private GameObject                  goScrollView_ = null;
        private SimUIScrollView             scrollView_ = null;

        // セル
        private List<SimUICellText>         cells_ = new List<SimUICellText>();

        #endregion

        #region Public Functions

        /// <summary>
        /// The window uses cells to attach click handlers and to mark cells as locked.
        /// </summary>
        public List<SimUICellText> cells { get { return cells_; } }
        public SimUIScrollView scrollView { get { return scrollView_; } }

        /// <summary>
        /// View する情報の生成
        /// </summary>
        public override void cmdCreate()
        {
            switch (this.phase)
            {
            case 0:         // 生成済みか
                // A second cmdCreate without a release in between finishes at once; release_
                // clears this flag.
                if (isCreated_)
                {
                    this.Done();
                    return;
                }
                isCreated_ = true;

                // リソース読込
                requests_ = new SysResourceRequest[(int)ResourceType.Num];
                for (int i = 0; i < (int)ResourceType.Num; ++i)
                {
                    requests_[i] = SysResourceLoader.Load(ResourceNames[i], SysResourceLoadType.Async);
                }
                phase++;
                break;

            case 1:         // リソース待ち
                // If any load is unfinished the method returns, and the next call checks again
                // from phase 1.
                for (int i = 0; i < (int)ResourceType.Num; ++i)
                {
                    if (!requests_[i].isDone)
                    {
                        return;
                    }
                }

                // ScrollView生成
                goScrollView_ = SysUIPanelManager.Instantiate2d(this.panelId, SysUIAnchorType.Center, requests_[(int)ResourceType.ScrollView].prefab);
                scrollView_ = goScrollView_.GetComponent<SimUIScrollView>();


                // セル生成
                for (int i = 0; i < 2; ++i )
                {
                    SimUICellText cell = SysUIPanelManager.Instantiate2d(this.panelId, SysUIAnchorType.Center, requests_[(int)ResourceType.Cell].prefab).GetComponent<SimUICellText>();
                    
                    // 表示
                    cell.labelText.text = SysTextData.GetText("equip_" + ((SimOrbStrCellType)i).ToString().ToLower());
                    cell.labelNonActiveText.text = SysTextData.GetText("equip_" + ((SimOrbStrCellType)i).ToString().ToLower());

                    // アイコン表示
                    cell.isIconType = false;
                    cell.orbStrengthIconType = (SimOrbStrengthCellTextIconType)i;

                    // ボタン番号
                    cell.button.buttonNo = i;
                    
                    // 登録
                    scrollView_.AddCell(cell);
                    cells_.Add(cell);
                }
                phase++;
                break;

            case 2:
                // The anchor and the reset position are each done on a later call, after all the
                // cells have been added.
                scrollView_.SetAnchor(SysUIPanelManager.GetPanel(this.panelId).transform, SimUIScrollView.AnchorType.Normal);
                phase++;
                break;

            case 3:
                scrollView_.ResetPosition(true);
                this.Done();
                break;
            }
        }

        /// <summary>
        /// View 表示サイクル生成
        /// </summary>
        public override void cmdShow()
        {
            this.SelfCommand(base.cmdShow, this.args);
            this.Done();
        }

        /// <summary>
        /// リソース解放
        /// </summary>
        public override void cmdRelease()
        {
            this.release_();
            this.Done();
        }


        #endregion


        #region Private Function
        protected override void OnDestroy()
        {
            this.release_();
            base.OnDestroy();
        }

        /// <summary>
        /// Both fields are set to null after use, so calling this from OnDestroy after cmdRelease
        /// does nothing more than clear isCreated_.
        /// </summary>
        protected void release_()
        {
            // アンロード
            if (goScrollView_ != null)
            {
                Object.Destroy(goScrollView_);
                goScrollView_ = null;
            }

            // リソース解放
            if (requests_ != null)
            {
                for (int i = 0; i < (int)ResourceType.Num; ++i)
                {
                    requests_[i].UnloadAsset();
                }
                requests_ = null;
            }
            isCreated_ = false;
        }
        #endregion
    }
}
