/*
 * Builds a scroll list of six tutorial battle entries. cmdCreate loads the scroll view and text
 * cell prefabs together and instantiates the scroll view on this view's panel. It then makes six
 * cells labelled from the text keys option_battle_tutorial01 to 06, numbers their buttons 0 to 5,
 * and registers each cell with the scroll view and the cells list. The last phase resets the
 * scroll position once the anchor has been set. release_ destroys the scroll view object and
 * unloads both requests.
 */
using System.Collections.Generic;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    public class SimTutorialListView : SimPanelView
    {
        private enum ResourceType
        {
            ScrollView,
            Cell,
            Num
        }
        
        private DRAROTEC.SysResourceRequest[]        requests_;
        private GameObject                      goScrollView_;
        private SimUIScrollView                 scrollView_;

        /// <summary>
        /// Filled in creation order, so cells[i] has button number i.
        /// </summary>
        private List<SimUICellText> cells_ = new List<SimUICellText>();
        private string[] ResourceNames = new string[(int)ResourceType.Num]
        {
            "Assets/Sim Assets/Interfaces/Prefabs/Common/SimUIScrollView.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Cell/SimCellText.prefab"
        };

        public List<SimUICellText> cells
        {
            get
            {
                return cells_;
            }
        }

        ////////////////////////////////
        // コマンド
        ////////////////////////////////
        public override void cmdCreate()
        {
            switch (phase)
            {
            case 0:
                requests_ = new DRAROTEC.SysResourceRequest[(int)ResourceType.Num];
                for (int i = 0; i < (int)ResourceType.Num; ++i)
                {
                    requests_[i] = DRAROTEC.SysResourceLoader.Load(this.ResourceNames[i], DRAROTEC.SysResourceLoadType.Async);
                }
                ++phase;
                break;

            case 1:
                for (int i = 0; i < (int)ResourceType.Num; ++i)
                {
                    if (requests_[i].isDone == false)
                    {
                        // Returns until both requests are done, so phase 1 repeats.
                        return;
                    }
                }

                goScrollView_ = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.Center, requests_[(int)ResourceType.ScrollView].prefab);
                scrollView_   = goScrollView_.GetComponent<SimUIScrollView>();

                // Cell作成
                for (int i = 0; i < 6; ++i )
                {
                    SimUICellText tutorialCell = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.Center, requests_[(int)ResourceType.Cell].prefab).GetComponent<SimUICellText>();
                    // {0:D2} pads i + 1 to two digits, e.g. i = 0 reads option_battle_tutorial01.
                    tutorialCell.labelText.text = SysTextData.GetText(string.Format("option_battle_tutorial{0:D2}", i + 1));
                    // ボタン番号を保持
                    tutorialCell.button.buttonNo = i;

                    // スクロールビューにセルを登録
                    scrollView_.AddCell(tutorialCell);

                    cells_.Add(tutorialCell);
                }

                // The anchor is set after all cells are added; the position reset waits for the
                // next call, in phase 2.
                scrollView_.SetAnchor(DRAROTEC.SysUIPanelManager.GetPanel(panelId).transform, SimUIScrollView.AnchorType.Normal);
                ++phase;
                break;

            case 2:
                scrollView_.ResetPosition(true);
                Done();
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

        protected void release_()
        {
            if (goScrollView_ != null)
            {
                Object.Destroy(goScrollView_);
                goScrollView_ = null;
            }

            if (requests_ != null)
            {
                // Both slots are unloaded, since cmdCreate filled all Num entries.
                for (int i = 0; i < (int)ResourceType.Num; ++i)
                {
                    requests_[i].UnloadAsset();
                }
                requests_ = null;
            }
        }
    }
}
