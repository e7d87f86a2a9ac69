/*
 * Builds the soul menu screen: a scroll view holding one text cell per SimSoulCelltype value, each
 * labeled from text data and numbered by its index. cmdCreate runs in phases. It starts async
 * loads of both prefabs, polls until they finish and creates the cells, anchors the scroll view,
 * then resets its position. A call after creation ends at once because isCreated_ is set. release_
 * destroys the scroll view object, unloads both prefab assets and clears isCreated_ so the view
 * can be built again; both cmdRelease and OnDestroy call it.
 */
using DRAROTEC;
using UnityEngine;
using System.Collections.Generic;

namespace Simulation
{
    /// <summary>
    /// ソウル図鑑画面.
    /// </summary>
    public class SimSoulView : SimPanelView
    {
        /// <summary>
        /// Indexes into ResourceNames and requests_; the order must match the order of the paths in
        /// ResourceNames.
        /// </summary>
        enum ResourceType
        {
            ScrollView,
            Cell,
            Num,
        }

        string[] ResourceNames = new string[]
        {
            "Assets/Sim Assets/Interfaces/Prefabs/Common/SimUIScrollView.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Cell/SimCellText.prefab",
        };

        DRAROTEC.SysResourceRequest[] requests_ = null;

        /// <summary>
        /// Set as soon as creation starts; release_ clears it.
        /// </summary>
        bool isCreated_ = false;

        GameObject goScrollView_ = null;
        SimUIScrollView scrollView_ = null;

        List<SimUICellText> cells_ = new List<SimUICellText>();

        public List<SimUICellText> cells
        {
            get { return cells_; }
        }

        public SimUIScrollView scrollView
        {
            get { return scrollView_; }
        }

        /// <summary>
        /// 作成開始.
        /// </summary>
        public override void cmdCreate()
        {
            switch (phase)
            {
                case 0:
                    {
                        // Already built, so the command finishes without loading or creating
                        // anything again.
                        if (isCreated_)
                        {
                            Done();
                            return;
                        }
                        isCreated_ = true;

                        requests_ = new SysResourceRequest[(int)ResourceType.Num];
                        for (int i = 0; i < (int)ResourceType.Num; i++)
                        {
                            requests_[i] = SysResourceLoader.Load(ResourceNames[i], SysResourceLoadType.Async);
                        }
                        ++phase;
                    }
                    break;

                case 1:
                    {
                        for (int i = 0; i < (int)ResourceType.Num; i++)
                        {
                            // Returns with phase unchanged, so this phase polls again on the next
                            // call until both loads are done.
                            if (!requests_[i].isDone)
                                return;
                        }

                        // スクロールビュー.
                        goScrollView_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Center, requests_[(int)ResourceType.ScrollView].prefab);
                        scrollView_ = goScrollView_.GetComponent<SimUIScrollView>();

                        // One cell per SimSoulCelltype value from 0 to Num-1. Each cell's label
                        // key is "equip_" plus the lower-cased enum name; for example, Soul_Box
                        // gives "equip_soul_box".
                        for (int i = 0; i < (int)SimSoulCelltype.Num; ++i)
                        {
                            SimUICellText cell = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Center, requests_[(int)ResourceType.Cell].prefab).GetComponent<SimUICellText>();
                            cell.labelText.text = SysTextData.GetText("equip_" + ((SimSoulCelltype)i).ToString().ToLower());
                            cell.labelNonActiveText.text = SysTextData.GetText("equip_" + ((SimSoulCelltype)i).ToString().ToLower());
                            cell.isIconType = false;
                            // Casts the same index to SimSoulCellTextIconType, which assumes both
                            // enums list their values in the same order.
                            cell.soulIconType = (SimSoulCellTextIconType)i;

                            // The button number is the SimSoulCelltype value, which lets click
                            // handlers switch on it directly.
                            cell.button.buttonNo = i;
                            scrollView_.AddCell(cell);
                            cells_.Add(cell);
                        }

                        ++phase;
                    }
                    break;

                case 2:
                    // Anchoring happens in its own phase after every cell has been added.
                    scrollView_.SetAnchor(SysUIPanelManager.GetPanel(panelId).transform, SimUIScrollView.AnchorType.Normal);
                    ++phase;
                    break;

                case 3:
                    // Resets the scroll position once anchoring is done, as the last step of
                    // creation.
                    scrollView_.ResetPosition(true);
                    Done();
                    break;
            }
        }

        /// <summary>
        /// ShowFrip.
        /// </summary>
        public override void cmdShow()
        {
            SelfCommand(base.cmdShow, args);
            Done();
        }

        /// <summary>
        /// 解放開始.
        /// </summary>
        public override void cmdRelease()
        {
            release_();

            Done();
        }

        /// <summary>
        /// 破棄処理.
        /// </summary>
        protected override void OnDestroy()
        {
            release_();

            base.OnDestroy();
        }

        /// <summary>
        /// 解放処理.
        /// </summary>
        protected void release_()
        {
            // Checks guard each step, so calling this twice, or before creation finished, only
            // does what is still pending.
            if (goScrollView_ != null)
            {
                UnityEngine.Object.Destroy(goScrollView_);
                goScrollView_ = null;
            }

            if (requests_ != null)
            {
                for (int i = 0; i < (int)ResourceType.Num; i++)
                {
                    // Unloads each prefab asset that was loaded in phase 0; requests_ is then set
                    // to null so this is not repeated.
                    requests_[i].UnloadAsset();
                }
                requests_ = null;
            }
            
            isCreated_ = false;
        }
    }
}
