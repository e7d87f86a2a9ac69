/*
 * Builds the blacklist top menu panel, with one text cell per value of SimBlackListTopCellType.
 * cmdCreate first starts async loads of the scroll view and cell prefabs and polls them. Once both
 * are loaded it creates the scroll view, adds labeled cells with their enum index as the button
 * number, and then anchors and resets the view on later calls. release_ clears the scroll view
 * object and the load requests, and both cmdRelease and OnDestroy call it.
 */
using System.Collections.Generic;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    public class SimBlackListTopView : SimPanelView
    {
        enum ResourceType
        {
            ScrollView,
            Cell,
            Num,
        }

        /// <summary>
        /// Paths in ResourceType order. Load and unload loop up to ResourceType.Num, so the two
        /// must stay aligned.
        /// </summary>
        string[] ResourceNames = new string[]
        {
            "Assets/Sim Assets/Interfaces/Prefabs/Common/SimUIScrollView.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Cell/SimCellText.prefab"
        };

        SysResourceRequest[] requests_;

        GameObject goScrollView_;
        SimUIScrollView scrollView_;

        List<SimUICellText> cells_ = new List<SimUICellText>();

        public List<SimUICellText> cells { get { return cells_; } }

        /// <summary>
        /// Indexing by enum value works because cells_ is filled in enum order during cmdCreate.
        /// </summary>
        public SimUICellText GetCell(SimBlackListTopCellType type)
        {
            return cells[(int)type];
        }

        public override void cmdCreate()
        {
            switch (phase)
            {
                case 0:
                    requests_ = new SysResourceRequest[(int)ResourceType.Num];
                    for (int i = 0; i < (int)ResourceType.Num; ++i)
                    {
                        requests_[i] = SysResourceLoader.Load(ResourceNames[i],
                            SysResourceLoadType.Async);
                    }
                    phase++;
                    break;

                case 1:
                    for (int i = 0; i < (int)ResourceType.Num; ++i)
                    {
                        // Returning keeps phase 1, so each call checks all requests again until
                        // every one is done.
                        if (!requests_[i].isDone) { return; }
                    }
                    goScrollView_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Center,
                        requests_[(int)ResourceType.ScrollView].prefab);
                    scrollView_ = goScrollView_.GetComponent<SimUIScrollView>();
                    scrollView_.autoCentering = true;

                    for (int i = 0; i < (int)SimBlackListTopCellType.Num; ++i)
                    {
                       
                        var cell = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Center,
                            requests_[(int)ResourceType.Cell].prefab)
                            .GetComponent<SimUICellText>();

                          // Example: a value named Add gives the text key "blacklist_top_add". Its
                          // index becomes the button number that a handler can cast back to the
                          // cell type.
                          cell.labelText.text = SysTextData.GetText("blacklist_top_" + ((SimBlackListTopCellType)i).ToString().ToLower());
                          cell.button.buttonNo = i;
                          scrollView_.AddCell(cell);
                          cells_.Add(cell);
                    }

                    phase++;
                    break;

                case 2:
                    // The scroll view is anchored first and its position reset on the following
                    // call.
                    scrollView_.SetAnchor(SysUIPanelManager.GetPanel(panelId).transform,
                        SimUIScrollView.AnchorType.Normal);
                    phase++;
                    break;

                case 3:
                    scrollView_.ResetPosition();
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

        /// <summary>
        /// Null checks and the field resets let both cmdRelease and OnDestroy call this without
        /// repeating the destroy or the unload.
        /// </summary>
        protected void release_()
        {
            if (goScrollView_ != null)
            {
                GameObject.Destroy(goScrollView_);
                goScrollView_ = null;
            }

            if (requests_ != null)
            {
                for (int i = 0; i < (int)ResourceType.Num; ++i)
                {
                    requests_[i].UnloadAsset();
                }
                requests_ = null;
            }
        }
    }
}
