/*
 * Builds the event quest screen's panel objects from seven asynchronously loaded prefabs: a key
 * display, a scroll view of quest cells, region, ranking and alchemy buttons, and a tab bar.
 * cmdCreate takes the event quest list and a starting tab, waits for every load, instantiates the
 * pieces and then runs cmdSetupTab. cmdSetupTab can be re-run to rebuild the cells and tab badges
 * for another tab. The owning window attaches its handlers to the exposed cells and buttons.
 * release_ destroys the objects and unloads the prefabs, through cmdRelease or on destroy.
 */
using DRAROTEC;
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Simulation
{
    public class SimEventQuestView : SimPanelView
    {
        /// <summary>
        /// Each member's value indexes both ResourceNames and requests_, so the order here must
        /// match the path list. Num is the number of entries.
        /// </summary>
        private enum ResourceType
        {
            ScrollView,
            SimEventQuestKey,
            HasLock,
            ButtonRegion,
            ButtonRanking,
            Tab,
            MenuSubAlchemy,
            Num
        }

        /// <summary>
        /// Seven paths, one for each ResourceType member before Num, in the same order.
        /// </summary>
        private string[] ResourceNames = new[]
        {
            "Assets/Sim Assets/Interfaces/Prefabs/Common/SimUIScrollView.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/EventQuest/SimEventQuestKey.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/EventQuest/SimEventQuestEvent.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/EventQuest/SimMenuSubEventQuest.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Guild/SimMenuSubGuildRanking.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Quest/SimQuestEventTab3.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/EventQuest/SimMenuSubAlchemy.prefab"
        };

        /// <summary>
        /// Event quest list passed to cmdCreate. cmdSetupTab filters its questData by tab each time
        /// it runs.
        /// </summary>
        private SimJsonEventQuestList jsonData_;
        private GameObject goScrollView_;
        private SimUIScrollView scrollView_;
        private List<SimUIEventQuestCell> cells_ = new List<SimUIEventQuestCell>();
        private SimUIButton buttonRegion_;
        private SimUIButton buttonRanking_;
        private SimUIButton buttonAlchemy_;
        private SimUIEventQuestTab questTab_;
        private SysResourceRequest[] requests_;
        private SimUIEventQuestKey key_;
        /// <summary>
        /// Upper bound on the number of cells created for one tab.
        /// </summary>
        private int NUM_CELLS = 5;
        private int tab_;
        /// <summary>
        /// Quests of the current tab in list order. Every cell is set up against this whole array.
        /// </summary>
        private SimJsonEventQuestData[] questDatas_;

        public List<SimUIEventQuestCell> cells
        {
            get
            {
                return cells_;
            }
        }

        public SimUIEventQuestKey key
        {
            get
            {
                return key_;
            }
        }

        public SimUIButton buttonRegion
        {
            get
            {
                return buttonRegion_;
            }
        }

        public SimUIButton buttonRanking
        {
            get
            {
                return buttonRanking_;
            }
        }

        public SimUIButton buttonAlchemy
        {
            get
            {
                return buttonAlchemy_;
            }
        }

        public SimUIEventQuestTab questTab
        {
            get
            {
                return questTab_;
            }
        }

        public override void cmdCreate()
        {
            switch (phase)
            {
                case 0:
                    // The arguments are the event quest list, then the tab to show first.
                    jsonData_ = (SimJsonEventQuestList)args[0];
                    tab_ = (int)args[1];
                    requests_ = new SysResourceRequest[(int)ResourceType.Num];
                    for (int i = 0; i < (int)ResourceType.Num; ++i)
                    {
                        // All loads start at once, and case 1 only checks them.
                        requests_[i] = SysResourceLoader.Load(ResourceNames[i], SysResourceLoadType.Async, false);
                    }

                    phase++;
                    break;
                case 1:
                    for (int i = 0; i < (int)ResourceType.Num; ++i)
                    {
                        // Any unfinished load returns early, so the check repeats on the next
                        // call. Nothing is instantiated until all seven loads are done.
                        if (!requests_[i].isDone)
                        {
                            return;
                        }
                    }

                    key_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Bottom, requests_[(int)ResourceType.SimEventQuestKey].prefab).GetComponent<SimUIEventQuestKey>();
                    key_.Setup(jsonData_);

                    goScrollView_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Center, requests_[(int)ResourceType.ScrollView].prefab);
                    scrollView_ = goScrollView_.GetComponent<SimUIScrollView>();
                    scrollView_.SetAnchor(SysUIPanelManager.GetPanel(panelId).transform, SimUIScrollView.AnchorType.EventQuest);

                    buttonRegion_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.TopRight, requests_[(int)ResourceType.ButtonRegion].prefab).GetComponent<SimUIButton>();
                    buttonRegion_.isDisplay = jsonData_.regionQuest && !SimSeqGetLocation.HideLocation();

                    //現時点で絶賛バグ中のためイベントクエストでは非表示とする
                    buttonRegion_.isDisplay = false;

                    buttonRanking_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.TopRight, requests_[(int)ResourceType.ButtonRanking].prefab).GetComponent<SimUIButton>();
                    // The ranking button is shown only when the list reports regionQuest.
                    buttonRanking_.isDisplay = jsonData_.regionQuest;

                    questTab_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Top, requests_[(int)ResourceType.Tab].prefab).GetComponent<SimUIEventQuestTab>();
                    buttonAlchemy_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.TopRight, requests_[(int)ResourceType.MenuSubAlchemy].prefab).GetComponent<SimUIButton>();
                    // Tab setup needs the scroll view and the tab bar, so it runs only after both
                    // exist.
                    SelfCommand(cmdSetupTab, tab_);

                    Done();
                    break;
            }
        }

        public void cmdSetupTab()
        {
            var tab = (int)args[0];
            // Old cells are cleared from the scroll view and from cells_ first, so switching tabs
            // leaves none of the previous tab's cells.
            this.scrollView_.ClearCells(true);
            this.cells_.Clear();
            this.questDatas_ = this.jsonData_.questData.Where(p => p.tab == tab).ToArray();
            // Example: a tab with 12 quests gives numCells 5 while WrapCell receives 12. A tab
            // with 3 quests gives 3 cells.
            int numCells = Math.Min(NUM_CELLS, questDatas_.Length);
            scrollView_.WrapCell(true, questDatas_.Length);
            for (int i = 0; i < numCells; ++i)
            {
                // Every cell is instantiated from the prefab stored under the HasLock entry.
                GameObject go = requests_[(int)ResourceType.HasLock].prefab;
                SimUICell cell = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Center, go).GetComponent<SimUICell>();
                scrollView_.AddCell(cell);
                SimUIEventQuestCell qcell = cell.GetComponent<SimUIEventQuestCell>();
                // Each cell gets the whole tab array and its own index, passed twice for Setup's
                // two index arguments.
                qcell.Setup(questDatas_, i, i);
                cells_.Add(qcell);
            }

            foreach (var buttonInfo in this.questTab_.buttonInfo)
            {
                // Badges cover every tab, not only the one shown. A mark of 1 on any of a tab's
                // quests sets its red flag, and a mark of 2 sets its blue flag.
                var questData = this.jsonData_.questData.Where(p => p.tab == buttonInfo.id);
                bool redFlag = questData.Any(p => p.mark == 1);
                bool blueFlag = questData.Any(p => p.mark == 2);
                buttonInfo.badge.Setup(redFlag, blueFlag);
                // The button of the tab now shown is disabled, so it cannot rebuild the same tab.
                buttonInfo.button.isEnable = buttonInfo.id != tab;
            }

            scrollView_.ResetPosition(true);

            this.Done();
        }

        public override void cmdRelease()
        {
            release_();
            Done();
        }

        protected override void OnDestroy()
        {
            // Releasing again on destroy does no harm after cmdRelease, because release_ checks
            // and nulls each field as it goes.
            this.release_();
            base.OnDestroy();
        }

        /// <summary>
        /// Key and alchemy objects are destroyed here as well.
        /// </summary>
        protected void release_()
        {
            if (goScrollView_ != null)
            {
                GameObject.Destroy(goScrollView_);
                goScrollView_ = null;
            }
            cells_.Clear();

            if (buttonRegion_ != null)
            {
                GameObject.Destroy(buttonRegion_.gameObject);
                buttonRegion_ = null;
            }

            if (buttonRanking_ != null)
            {
                GameObject.Destroy(buttonRanking_.gameObject);
                buttonRanking_ = null;
            }

            if (questTab_ != null)
            {
                GameObject.Destroy(questTab_.gameObject);
                questTab_ = null;
            }

            if (key_ != null)
            {
                GameObject.Destroy(key_.gameObject);
                key_ = null;
            }

            if (buttonAlchemy_ != null)
            {
                GameObject.Destroy(buttonAlchemy_.gameObject);
                buttonAlchemy_ = null;
            }

            // Each of the seven requests is unloaded, then requests_ is nulled so the loop cannot
            // run a second time.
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
