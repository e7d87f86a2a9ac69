/*
 * Builds a soul list panel from three prefabs that load asynchronously: an icon gallery, a tab
 * strip and a sort button. The gallery is filled from a soul data array, filtered by the selected
 * tab. cmdCreate works in two phases. Phase 0 starts every load, and phase 1 polls until all of
 * them are done, then instantiates the three parts under this panel. Sort may only run after
 * creation, because it dereferences the sort button and the gallery. Sort stores its array in
 * soulList_, which onSetupIcon_ later indexes by icon number. release_ destroys whichever
 * instances exist and clears their fields; both cmdRelease and OnDestroy call it.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
    public class SimSoulSelectViewFast : SimPanelView
    {
        /// <summary>
        /// Indexes into both ResourceNames and requests_. Num is the count and sizes requests_, so
        /// the order here must match the order of the paths in ResourceNames.
        /// </summary>
        enum ResourceType
        {
            IconGallery,
            SoulTab,
            MenuSubSort,
            Num,
        }

        /// <summary>
        /// One load request per ResourceType entry, filled in phase 0 of cmdCreate and polled in
        /// phase 1.
        /// </summary>
        DRAROTEC.SysResourceRequest[] requests_ = null;

        SimUISortButton buttonSort_ = null;
        SimUIIconGallerySoul iconGallery_ = null;
        SimUISoulSimTab3 tabSoul_ = null;
        string[] ResourceNames = new string[]
        {
           "Assets/Sim Assets/Interfaces/Prefabs/Icon/SimIconGallerySoul.prefab",
           "Assets/Sim Assets/Interfaces/Prefabs/Equip/Soul/SimTab3_Soul.prefab",
           "Assets/Sim Assets/Interfaces/Prefabs/GachaQuest/SimMenuSubSort.prefab",
        };

        /// <summary>
        /// The array last passed to Sort. onSetupIcon_ reads entries from it by icon number, so it
        /// has to stay the same array the gallery was set up with.
        /// </summary>
        SimJsonSoulData[] soulList_ = null;

        public SimUISortButton buttonSort
        {
            get { return buttonSort_; }
        }

        public SimUIIconGallerySoul iconGallery
        {
            get { return iconGallery_; }
        }

        public SimUISoulSimTab3 tabSoul
        {
            get { return tabSoul_; }
        }

        public void Sort(SimSortRule sortRule, SimSortAttribute sortAttributes, SimSortOrder sortOrder, int selectedTab, bool isActive = false)
        {
            Sort(SimParamManager.jsonEquipDatas.soul, sortRule, sortAttributes, sortOrder, selectedTab, isActive);
        }

        /// <summary>
        /// Re-sorts without moving the list. It saves the scroll view's local position and the
        /// panel's clip offset, runs Sort, then restores both. This keeps the list where the user
        /// left it instead of wherever Sort leaves it.
        /// </summary>
        public void SortNoneMove(SimSortRule sortRule, SimSortAttribute sortAttributes, SimSortOrder sortOrder, int selectedTab, bool isActive = false)
        {
            Vector3 pos = iconGallery_.simScrollView.scrollView.transform.localPosition;
            Vector2 iva = iconGallery_.simScrollView.scrollView.panel.clipOffset;
            Sort(SimParamManager.jsonEquipDatas.soul, sortRule, sortAttributes, sortOrder, selectedTab, isActive);
            iconGallery_.simScrollView.scrollView.transform.localPosition = pos;
            iconGallery_.simScrollView.scrollView.panel.clipOffset = iva;
        }

        /// <summary>
        /// Takes the array to display; the overload without an array passes
        /// SimParamManager.jsonEquipDatas.soul.
        /// </summary>
        public void Sort(SimJsonSoulData[] soulList, SimSortRule sortRule, SimSortAttribute sortAttributes, SimSortOrder sortOrder, int selectedTab, bool isActive = false)
        {
            soulList_ = soulList;

            buttonSort.Setup(sortRule, sortAttributes, false, string.Empty);
            iconGallery.Setup(
                soulList_, sortRule, sortAttributes, sortOrder, 
                (SimJsonSoulData soulData) =>
                {
                    // Filter for the gallery: a soul is shown when its base data type equals
                    // selectedTab, or when selectedTab is 0, which shows every soul. For example,
                    // with selectedTab 2, a soul of type 2 is shown and one of type 1 is hidden.
                    int type = SimBaseDataUtil.GetBaseData(soulData).type;
                    return selectedTab == type || selectedTab == 0;
                });

            // tabSoul_ is null before cmdCreate phase 1 has run and after release_, so the tab
            // setup is skipped then.
            if (tabSoul_ != null)
            {
                tabSoul_.Setup(selectedTab, isActive);
            }
        }

        public override void cmdCreate()
        {
            switch (phase)
            {
                case 0:
                    {
                        requests_ = new SysResourceRequest[(int)ResourceType.Num];
                        // Every load starts in the same call, so the three prefabs load side by
                        // side.
                        for (int i = 0; i < (int)ResourceType.Num; i++)
                        {
                            requests_[i] = SysResourceLoader.Load(ResourceNames[i], SysResourceLoadType.Async);
                        }
                        ++phase;
                    }
                    break;
                case 1:
                    {
                        // Returning without advancing phase means phase 1 runs again on the next
                        // call, until every request reports done.
                        for (int i = 0; i < (int)ResourceType.Num; i++)
                        {
                            if (!requests_[i].isDone)
                                return;
                        }
                        iconGallery_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Center, requests_[(int)ResourceType.IconGallery].prefab).GetComponent<SimUIIconGallerySoul>();
                        iconGallery_.Initialize(SysUIPanelManager.GetPanel(panelId), SimUIScrollView.AnchorType.Select);
                        iconGallery_.emptyType = SimEmptyMessageType.soul_list;
                        // Per-icon setup goes through onSetupIcon_, which reads soulList_. Icons
                        // are therefore only valid after Sort has stored an array.
                        iconGallery_.onSetupIcon = onSetupIcon_;
                        
                        tabSoul_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Top, requests_[(int)ResourceType.SoulTab].prefab).GetComponent<SimUISoulSimTab3>();
                        buttonSort_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.TopRight, requests_[(int)ResourceType.MenuSubSort].prefab).GetComponent<SimUISortButton>();
                        Done();
                    }
                    break;
            }
        }

        public override void cmdShow()
        {
            switch (phase)
            {
                case 0:
                    {
                        // Phase 0 runs the base show step; phase 1 runs on a later call, after the
                        // base step.
                        SelfCommand(base.cmdShow, args);
                        ++phase;
                    }
                    break;
                case 1:
                    {
                        // Gives the gallery's scroll panel the same depth as this view's panel, so
                        // the list draws at the panel's level.
                        iconGallery.simScrollView.scrollView.panel.depth = SysUIPanelManager.GetPanel(panelId).panel.depth;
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
        /// Each field is checked before it is destroyed and then set to null. A second call, such
        /// as OnDestroy after cmdRelease, therefore does nothing.
        /// </summary>
        protected void release_()
        {
            if (buttonSort_ != null)
            {
                UnityEngine.Object.Destroy(buttonSort_.gameObject);
                buttonSort_ = null;
            }
            if (iconGallery_ != null)
            {
                UnityEngine.Object.Destroy(iconGallery_.gameObject);
                iconGallery_ = null;
            }
            if (tabSoul_ != null)
            {
                UnityEngine.Object.Destroy(tabSoul_.gameObject);
                tabSoul_ = null;
            }     
        }

        void onSetupIcon_(int num, SimUICommonIcon icon)
        {
            // num is both the index into soulList_ and the button number. A click on the icon
            // reports the same index that was used to fill it.
            SimUISoulIcon soulIcon = icon.CreateSoulIcon();
            soulIcon.Setup(soulList_[num]);
               soulIcon.isNew = soulList_[num].isNew;
            icon.button.buttonNo = num;
        }
    }
}
