/*
 * Builds the quest screen's UI layer over the map: the quest top bar, the world name selector, an
 * optional mission cut-in and an optional banner scroller. cmdCreate loads the prefabs, waits for
 * all of them, and instantiates them. It also subscribes OnBadgeData so the event badge follows
 * badge updates, and cmdShow refreshes the badge before showing. release_ destroys what was
 * created, unsubscribes, and unloads the cut-in request. It runs from both cmdRelease and
 * OnDestroy.
 */
using UnityEngine;
using DRAROTEC;
namespace Simulation
{
    public class SimQuestMapView : SimPanelView
    {
        //-----------------------------
        // リソース定義
        //-----------------------------
        enum ResourceType
        {
            // 通常ロード
            SimQuestTop,                    // SimQuestTop.prefab
            SimQuestMapNameSelect,          // SimQuestMapNameSelect.prefab
            ScrollBanner,                   // SimQuestBannerScroll.prefab
            /// <summary>
            /// Sizes requests_ and must equal the length of ResourceNames, since entries are paired
            /// by index.
            /// </summary>
            Num,
        }
        private SysResourceRequest[] requests_;
        /// <summary>
        /// Loaded only when eventMissionOpenScenario has entries; otherwise it stays null and no
        /// cut-in is created.
        /// </summary>
        private SysResourceRequest requestsCutIn_;
        private SimUIQuestTop questTop_;
        private SimUIQuestMapNameSelect questMapNameSelect_;
        private bool isCreated_ = false;
        //
        private int worldId_;
        private SimUIMissionCutIn missionCutIn_;
        /// <summary>
        /// Set only when the quest list has banners; it is taken from the SimUIQuestBannerScroll
        /// component of the instantiated prefab.
        /// </summary>
        private SimUIScrollBanner scrollBanner_;
        private string[] ResourceNames = new string[]
        {
            "Assets/Sim Assets/Interfaces/Prefabs/Quest/SimQuestTop.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Quest/SimQuestMapNameSelect.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Quest/SimQuestBannerScroll.prefab",
        };

        /// <summary>
        /// Constructor.
        /// </summary>
        public SimQuestMapView()
        {
        }
        /// <summary>
        /// クエストトップ情報
        /// </summary>
        public SimUIQuestTop questTop { get { return questTop_; } }
        /// <summary>
        /// ワールド選択情報
        /// </summary>
        public SimUIQuestMapNameSelect questMapNameSelect { get { return questMapNameSelect_; } }
        /// <summary>
        /// イベント(討伐)解除演出
        /// </summary>
        public SimUIMissionCutIn missionCutIn { get { return missionCutIn_; } }
        public SimUIScrollBanner scrollBanner { get { return scrollBanner_; } }

        /// <summary>
        /// Create.
        /// </summary>
        public override void cmdCreate()
        {
            switch (phase)
            {
                case 0:
                    {
                        // args[0] holds the world id. It is passed to FormatString for every path,
                        // but none of these paths contains a placeholder; it is also passed to the
                        // name selector's Setup.
                        this.worldId_ = (int)args[0];
                        //
                        requests_ = new SysResourceRequest[(int)ResourceType.Num];
                        for (var i = 0; i < (int)ResourceType.Num; ++i)
                        {
                            requests_[i] = SysResourceLoader.Load(ResourceNames[i].FormatString(this.worldId_));
                        }
                        if (SimParamManager.eventMissionOpenScenario.Count > 0)
                        {
                            requestsCutIn_ = SysResourceLoader.Load("Assets/Sim Assets/Interfaces/Prefabs/DailyMission/SimMissionCutIn.prefab", SysResourceLoadType.Async, false);
                        }
                        ++phase;
                    }
                    break;
                case 1:
                    {
                        for (var i = 0; i < (int)ResourceType.Num; ++i)
                        {
                            if (!requests_[i].isDone)
                            {
                                return;
                            }
                            // While the cut-in is still loading, each pass returns early, just as
                            // it does for an unfinished main request.
                            if (requestsCutIn_ != null && !requestsCutIn_.isDone)
                            {
                                return;
                            }
                        }
                        //
                        questTop_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.TopRight, requests_[(int)ResourceType.SimQuestTop].prefab).GetComponent<SimUIQuestTop>();
                        questMapNameSelect_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Bottom, requests_[(int)ResourceType.SimQuestMapNameSelect].prefab).GetComponent<SimUIQuestMapNameSelect>();
                        questMapNameSelect_.Setup(this.worldId_);
                        // Subscribes and then applies the current badge data at once, so the mark
                        // is correct before the first update arrives.
                        SimParamManager.onBadgeData += OnBadgeData;
                        OnBadgeData(SimParamManager.jsonBadgeData);
                        //
                        if (requestsCutIn_ != null)
                        {
                            missionCutIn_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Dialog, SysUIAnchorType.Center, requestsCutIn_.prefab).GetComponent<SimUIMissionCutIn>();
                            // Created on the Dialog panel but kept inactive with its animation
                            // stopped, so it stays out of view until something activates it.
                            missionCutIn_.gameObject.SetActive(false);
                            missionCutIn_.cutInAnimation.Stop();
                        }
                        if(SimParamManager.jsonQuestList.banners.Length > 0){
                            scrollBanner_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.TopLeft, requests_[(int)ResourceType.ScrollBanner].prefab).GetComponent<SimUIQuestBannerScroll>().scrollBanner;
                            scrollBanner_.Setup(SimParamManager.jsonQuestList.banners, 2);
                        }
                        
                        Done();
                    }
                    break;
            }
        }
        /// <summary>
        /// On command show.
        /// </summary>
        public override void cmdShow()
        {
            // Badge data may have changed while the screen was hidden, so it is applied again
            // before the base show runs.
            OnBadgeData(SimParamManager.jsonBadgeData);
            SelfCommand(base.cmdShow, args);
            Done();
        }
        /// <summary>
        /// On command release.
        /// </summary>
        public override void cmdRelease()
        {
            release_();
            Done();
        }
        /// <summary>
        /// On destroy.
        /// </summary>
        protected override void OnDestroy()
        {
            release_();
            base.OnDestroy();
        }
        protected void release_()
        {
            if (questTop_ != null)
            {
                Destroy(questTop_.gameObject);
                questTop_ = null;
                // The unsubscribe depends on questTop_ being set, because the subscription is made
                // right after questTop_ is created.
                SimParamManager.onBadgeData -= OnBadgeData;
            }
            if (questMapNameSelect_ != null)
            {
                Destroy(questMapNameSelect_.gameObject);
                questMapNameSelect_ = null;
            }
            if (missionCutIn_ != null)
            {
                Destroy(missionCutIn_.gameObject);
                missionCutIn_ = null;
            }
            if (requestsCutIn_ != null)
            {
                requestsCutIn_.UnloadAsset();
                requestsCutIn_ = null;
            }
            if(scrollBanner_ != null){
                Destroy(scrollBanner_.gameObject);
                scrollBanner_ = null;
            }
        }
        /// <summary>
        /// バッジ通知
        /// </summary>
        private void OnBadgeData(SimJsonBadgeData badgeData)
        {
            // Null data leaves the current mark unchanged. Otherwise the event badge mirrors
            // badgeData.eventQuest, which requires questTop_ to exist.
            if (badgeData == null)
            {
                return;
            }
            questTop_.markEvent = badgeData.eventQuest;
        }
    }
}
