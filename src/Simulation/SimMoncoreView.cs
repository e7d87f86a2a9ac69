/*
 * Builds a scrollable text menu with one cell per SimMoncoreCelltype value for SimMoncoreWindow.
 * cmdCreate loads the scroll view and cell prefabs asynchronously, polls until both are done,
 * creates the scroll view and the cells, and on later ticks anchors it and resets its position.
 * The cells list is exposed so the window can hook each cell's button, whose buttonNo is the cell
 * type index. release_ destroys the scroll view, unloads both assets and lets cmdCreate build
 * again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    public class SimMoncoreView : SimPanelView
    {
        private enum ResourceType
        {
            ScrollView = 0,
            Cell = 1,

            Num
        }

        /// <summary>
        /// Indexed by ResourceType, so the order of the paths must match its values.
        /// </summary>
        private string[] ResourceNames = new string[]
        {
            "Assets/Sim Assets/Interfaces/Prefabs/Common/SimUIScrollView.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Cell/SimCellText.prefab"
        };

        private SysResourceRequest[] requests_;
        private bool isCreated_ = false;

        private GameObject goScrollView_;
        private SimUIScrollView scrollView_;
        private List<SimUICellText> cells_ = new List<SimUICellText>();

        public List<SimUICellText> cells
        {
            get { return cells_; }
        }

        public SimUIScrollView scrollView
        {
            get { return scrollView_; }
        }

        public override void cmdCreate()
        {
            switch (phase)
            {
                case 0:
                    {
                        // Once built, a further cmdCreate finishes at once; release_ clears the
                        // flag.
                        if( isCreated_ )
                        {
                            Done( null );
                            return;
                        }
                        isCreated_ = true;

                        requests_ = new SysResourceRequest[(int)ResourceType.Num];

                        for(int i=0;i<requests_.Length;i++)
                        {
                            requests_[ i ] = SysResourceLoader.Load(ResourceNames[i], SysResourceLoadType.Async, false);
                        }

                        phase++;
                    }
                    break;
                case 1:
                    {
                        // Returns each tick until every load is done, so nothing is instantiated
                        // from an unfinished request.
                        for (int i = 0; i < requests_.Length; i++)
                        {
                            if (!requests_[i].isDone)
                            {
                                return;
                            }
                        }

                        goScrollView_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Center, requests_[(int)ResourceType.ScrollView].prefab);
                        scrollView_ = goScrollView_.GetComponent<SimUIScrollView>();

                        // One cell per SimMoncoreCelltype; the text key is equip_ plus the
                        // lower-cased enum name, so Gem_Box reads equip_gem_box. buttonNo and the
                        // icon type are both the enum index.
                        for( int i=0; i<(int)SimMoncoreCelltype.Num; i++ )
                        {
                            GameObject prefab = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Center, requests_[ (int)ResourceType.Cell ].prefab);

                            SimUICellText linkTexts = prefab.GetComponent<SimUICellText>();

                            linkTexts.labelText.text				= SysTextData.GetText( "equip_" + ( (SimMoncoreCelltype)i ).ToString().ToLower() );
                            linkTexts.labelNonActiveText.text		= SysTextData.GetText( "equip_" + ( (SimMoncoreCelltype)i ).ToString().ToLower() );
                            linkTexts.isIconType					= false;
                            linkTexts.moncoreIconType				= (SimMoncoreCellTextIconType)i;
                            linkTexts.button.buttonNo               = i;

                            scrollView_.AddCell( linkTexts );

                            cells_.Add( linkTexts );
                        }

                        phase++;
                    }
                    break;
                case 2:
                    {
                        scrollView_.SetAnchor(SysUIPanelManager.GetPanel(panelId).transform, SimUIScrollView.AnchorType.Normal);

                        phase++;
                    }
                    break;
                case 3:
                    {
                        scrollView_.ResetPosition(true);
                        Done(null);
                    }
                    break;
            }
        }

        public override void cmdShow()
        {
            SelfCommand(base.cmdShow, args);
            Done(null);
        }

        public override void cmdRelease()
        {
            release_();
            Done(null);
        }

        /// <summary>
        /// cmdRelease and OnDestroy both call release_; after the first call the null checks leave
        /// only the list clear and the flag reset.
        /// </summary>
        protected override void OnDestroy()
        {
            release_();
            base.OnDestroy();
        }

        protected void release_()
        {
            if (goScrollView_ != null)
            {
                UnityEngine.GameObject.Destroy(goScrollView_);
                goScrollView_ = null;
            }

            if (requests_ != null)
            {
                // Loops to ResourceType.Num, the same length requests_ was created with.
                for (int i = 0; i < (int)ResourceType.Num; i++)
                {
                    requests_[i].UnloadAsset();
                }
                requests_ = null;
            }

            cells_.Clear();

            isCreated_ = false;
        }
    }
}
