/*
 * Builds and runs the home screen's top panel. cmdCreate loads eleven prefabs asynchronously and
 * then instantiates them as anchored pieces of this panel. cmdShow and cmdHide raise or lower the
 * panel depth around the base class's show and hide. Between BeginAcceptButtonPress and
 * EndAcceptButtonPress, most button presses write a SimWindowInputResult naming the next window,
 * and inputResult exposes it. Badge counts arrive through SimParamManager.onBadgeData and go to
 * the top and lead buttons. release_ runs from both cmdRelease and OnDestroy; it destroys the
 * instances and unloads the requests.
 */
using UnityEngine;
using NoahUnity;
using DRAROTEC;

namespace Simulation
{
    public class SimHomeTopView : SimPanelView
    {
        /// <summary>
        /// Depth while the panel is fully shown; it is set only after cmdShow's base show has
        /// finished.
        /// </summary>
        private const int DEPTH_HIGH = 0;
        /// <summary>
        /// Depth used during loading and from the start of hiding, so the panel stays lower until a
        /// show completes.
        /// </summary>
        private const int DEPTH_LOW = -50;

        /// <summary>
        /// Each value indexes both ResourceNames and requests_, so the enum order must match the
        /// path order; Num (11) sizes the request array and both loops.
        /// </summary>
        private enum ResourceType
        {
            SimMainAlchemy,
            SimMainFriendList,
            SimMainInfo,
            SimMainLeadButtons,
            SimMainPremium,
            SimMainTopButtons,
            SimMainBreed,
            SimMainRanking,
            SimMainWidget,
            SimScrollBanner,
            SimMainExplore,
            Num,
        }
        
        /// <summary>
        /// Result of the last navigating press. BeginAcceptButtonPress resets it to null, so null
        /// means no such press has happened since then.
        /// </summary>
        private SimWindowInputResult inputResult_;
        /// <summary>
        /// Path i is loaded for ResourceType value i. A new prefab needs a path here and an enum
        /// value before Num, both in the same position.
        /// </summary>
        private string[] ResourceNames = {
            "Assets/Sim Assets/Interfaces/Prefabs/Home/Top/SimMainAlchemy.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Home/Top/SimMainFriendList.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Home/Top/SimMainInfo.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Home/Top/SimMainLeadButtons.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Home/Top/SimMainPremium.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Home/Top/SimMainTopButtons.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Home/Top/SimMainBreed.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Home/Top/SimMainRanking.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Home/Top/SimMainWidget.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Home/Top/SimScrollBanner.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Home/Top/SimMainExplore.prefab",
        };
        /// <summary>
        /// One load request per ResourceType. It is null before cmdCreate runs and after release_,
        /// which unloads every entry.
        /// </summary>
        private SysResourceRequest[] requests_;

        /// <summary>
        /// Component references taken from the instantiated prefabs in cmdCreate phase 1; null
        /// before that and again after release_.
        /// </summary>
        private SimUIScrollBanner scrollBanner_;
        private SimUILeadButtons leadButtons_;
        private SimUITopButtons topButtons_;

        private SimUIButton infoButton_;
        private SimUIButton friendButton_;
        private SimUIButton premiumButton_;
        private SimUIButton alchemyButton_;
        private SimUIButton breedButton_;
        private SimUIButton rankingButton_;
        private SimUIButton widgetButton_;
        private SimUIExploreButtons exploreButtons_;

        /// <summary>
        /// Read-only accessors over the fields above; they return null until cmdCreate reaches its
        /// final phase, and again after release_.
        /// </summary>
        public SimUILeadButtons leadButtons
        {
            get
            {
                return leadButtons_;
            }
        }
        public SimUITopButtons topButtons
        {
            get
            {
                return topButtons_;
            }
        }
        public SimUIScrollBanner scrollBanner
        {
            get
            {
                return scrollBanner_;
            }
        }
        public SimUIButton infoButton
        {
            get
            {
                return infoButton_;
            }
        }
        public SimUIButton friendButton
        {
            get
            {
                return friendButton_;
            }
        }
        public SimUIButton premiumButton
        {
            get
            {
                return premiumButton_;
            }
        }
        public SimUIButton alchemyButton
        {
            get
            {
                return alchemyButton_;
            }
        }
        public SimUIButton breedButton
        {
            get
            {
                return breedButton_;
            }
        }
        public SimUIButton rankingButton
        {
            get
            {
                return rankingButton_;
            }
        }
        public SimUIButton widgetButton
        {
            get
            {
                return widgetButton_;
            }
        }
        public SimUIExploreButtons exploreButtons
        {
            get
            {
                return exploreButtons_;
            }
        }

        /// <summary>
        /// Call only after cmdCreate has finished, because every button reference is dereferenced
        /// here. Each += has a matching -= in EndAcceptButtonPress; calling this twice without
        /// ending in between registers every handler twice.
        /// </summary>
        public void BeginAcceptButtonPress()
        {
            inputResult_ = null;

            leadButtons.buttonSearch.onPressOn       += OnPressRoomSearch;
            leadButtons.buttonDailyMission.onPressOn += OnPressDailyMission;
            topButtons.buttonPresent.onPressOn       += OnPressPresentBox;
            topButtons.buttonMiniMenu.onPressOn      += OnPressMiniMenu;
            infoButton.onPressOn                     += OnPressInfo;
            friendButton.onPressOn                   += OnPressFriendList;
            premiumButton.onPressOn                  += OnPressPremium;
            alchemyButton.onPressOn                  += OnPressAlchemy;
            breedButton_.onPressOn                   += OnPressBreed;
            rankingButton_.onPressOn                 += OnPressRanking;
            widgetButton_.onPressOn                  += OnPressWidget;
            // All explore buttons share one handler, which ignores buttonNo, so whichever button
            // is visible opens the same window.
            foreach (SimUIButton button in exploreButtons_.button)
            {
                button.onPressOn += OnPressExplore;
            }

            // The banner gets a callback rather than a button event; the result it hands back
            // replaces inputResult_ through OnScrollBanner.
            scrollBanner.BeginAcceptButtonPress(OnScrollBanner);
        }

        /// <summary>
        /// Removes the handlers that BeginAcceptButtonPress added. inputResult_ is left as it is,
        /// so the last press can still be read afterwards.
        /// </summary>
        public void EndAcceptButtonPress()
        {
            leadButtons.buttonSearch.onPressOn       -= OnPressRoomSearch;
            leadButtons.buttonDailyMission.onPressOn -= OnPressDailyMission;
            topButtons.buttonPresent.onPressOn       -= OnPressPresentBox;
            topButtons.buttonMiniMenu.onPressOn      -= OnPressMiniMenu;
            scrollBanner.EndAcceptButtonPress();
            infoButton.onPressOn   -= OnPressInfo;
            friendButton.onPressOn -= OnPressFriendList;
            premiumButton.onPressOn -= OnPressPremium;
            alchemyButton.onPressOn -= OnPressAlchemy;
            breedButton_.onPressOn  -= OnPressBreed;
            rankingButton_.onPressOn  -= OnPressRanking;
            widgetButton_.onPressOn -= OnPressWidget;
            foreach (SimUIButton button in exploreButtons_.button)
            {
                button.onPressOn -= OnPressExplore;
            }

            scrollBanner.EndAcceptButtonPress();
        }

        public SimWindowInputResult inputResult
        {
            get
            {
                return inputResult_;
            }
        }
        /// <summary>
        /// This handler and the daily mission, present, mini menu and friend list handlers use
        /// SimWindowChangeType.Next and set no select value; every handler ignores buttonNo.
        /// </summary>
        private void OnPressRoomSearch(int buttonNo)
        {
            inputResult_ = new SimWindowInputResult
            {
                changeType = SimWindowChangeType.Next,
                nextWindow = new SimQuestRoomSearchWindow(false),
            };
        }

        private void OnPressDailyMission(int buttonNo)
        {
            inputResult_ = new SimWindowInputResult
            {
                changeType = SimWindowChangeType.Next,
                nextWindow = new SimDailyMissionWindow(MissionType.Normal),
            };
        }

        private void OnPressPresentBox(int buttonNo)
        {
            inputResult_ = new SimWindowInputResult
            {
                changeType = SimWindowChangeType.Next,
                nextWindow = new SimPresentWindow(),
            };
        }

        private void OnPressMiniMenu(int buttonNo)
        {
            inputResult_ = new SimWindowInputResult
            {
                changeType = SimWindowChangeType.Next,
                nextWindow = new SimHomeOptionListWindow(),
            };
        }

        /// <summary>
        /// Unlike the navigation handlers, this one leaves inputResult_ untouched. It builds a web
        /// view dialog from the web base data with id 1 and the 'webview_info' text as its title.
        /// </summary>
        private void OnPressInfo(int buttonNo)
        {
            SimJsonWebBaseData webInfo = SimBaseDataUtil.GetWebBaseData(1);
            // The guardTime set below is the configured wait frame count divided by 60, so 30
            // frames gives 0.5.
            SimSeqWebViewDialog dialog = new SimSeqWebViewDialog(SysTextData.GetText("webview_info"), webInfo.url, WebViewSize.Dialog, null);

            // 起動猶予時間をつくる
            dialog.guardTime = SimParamManager.jsonHome.systemInfo.webviewWaitFrame / 60.0f;
        }

        private void OnPressFriendList(int buttonNo)
        {
            inputResult_ = new SimWindowInputResult
            {
                changeType = SimWindowChangeType.Next,
                nextWindow = new SimFriendListWindow(),
            };
        }

        /// <summary>
        /// Top-type result with a menu selection: Shop here, Gacha for alchemy and Pvp for ranking.
        /// Breed and explore also use Top but leave select unset.
        /// </summary>
        private void OnPressPremium(int buttonNo)
        {
            inputResult_ = new SimWindowInputResult
            {
                changeType   = SimWindowChangeType.Top,
                nextWindow   = new SimShopWindow(false, true),
                select       = SimMenuButtonSelect.Shop,
            };
        }

        private void OnPressAlchemy(int buttonNo)
        {
            inputResult_ = new SimWindowInputResult
            {
                changeType   = SimWindowChangeType.Top,
                nextWindow   = new SimAlchemyTopWindow(),
                select       = SimMenuButtonSelect.Gacha,
            };
        }

        /// <summary>
        /// Opens the breed window for the player's own userId, passing the five flags exactly as
        /// written.
        /// </summary>
        private void OnPressBreed(int buttonNo)
        {
            inputResult_ = new SimWindowInputResult
            {
                changeType    = SimWindowChangeType.Top,
                nextWindow    = new SimBreedTopWindow(SimParamManager.jsonPlayerData.userId, true, true, false, true, true),
            };
        }

        private void OnPressRanking(int buttonNo)
        {
            inputResult_ = new SimWindowInputResult
            {
                changeType   = SimWindowChangeType.Top,
                nextWindow   = new SimPvpRankingWindow(),
                select       = SimMenuButtonSelect.Pvp,
            };
        }

        private void OnPressExplore(int buttonNo)
        {
            inputResult_ = new SimWindowInputResult
            {
                changeType = SimWindowChangeType.Top,
                nextWindow = new SimExploreSelectWindow(),
            };
        }

        /// <summary>
        /// Only calls into the Noah SDK and logs. inputResult_ stays as it is, so this press leads
        /// to no window change.
        /// </summary>
        private void OnPressWidget(int buttonNo)
        {
            Noah.Instance.SetOfferWebViewOrientation(Noah.Orientation.PORTRAIT);
            Noah.Instance.Widget(SysAccount.accountId, Noah.Orientation.PORTRAIT, delegate(System.Collections.Hashtable hashTable)
            {
                // A null table ends the callback. Otherwise 'result' must hold an integer string,
                // because int.Parse throws FormatException on anything else.
                if (hashTable == null) { return; }

                string result = hashTable["result"].ToString();
                Noah.ResultState state = Noah.ConvertResultState(int.Parse(result));

                SysDebug.Log("[Noah]WidgetCallback: {0}", state);
            });
        }

        /// <summary>
        /// Stores the banner's result unchanged, so the banner chooses the change type and the next
        /// window.
        /// </summary>
        private void OnScrollBanner(SimWindowInputResult inputResult)
        {
            inputResult_ = inputResult;
        }

        /// <summary>
        /// Runs in two phases. Phase 0 starts every load and advances. Phase 1 returns without
        /// advancing until every request reports isDone, so each later call checks them again.
        /// </summary>
        public override void cmdCreate()
        {
            switch (phase)
            {
            case 0:
                // Stays low through loading; cmdShow raises it to DEPTH_HIGH only at its end.
                SetDepth(DEPTH_LOW);

                requests_ = new SysResourceRequest[(int)ResourceType.Num];
                for (int i = 0; i < (int)ResourceType.Num; ++i)
                {
                    requests_[i] = SysResourceLoader.Load(ResourceNames[i], SysResourceLoadType.Async, false);
                }
                phase++;
                break;

            case 1:
                for (int i = 0; i < (int)ResourceType.Num; ++i)
                {
                    if (!requests_[i].isDone)
                    {
                        return;
                    }
                }

                // Each prefab goes on this panel with its own anchor: the banner at top-left, lead
                // buttons at the bottom, top buttons at top-right, and the rest at the top.
                scrollBanner_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.TopLeft, requests_[(int)ResourceType.SimScrollBanner].prefab).GetComponent<SimUIScrollBanner>();
                scrollBanner_.Setup(SimParamManager.jsonHome.banners, 0);

                leadButtons_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Bottom, requests_[(int)ResourceType.SimMainLeadButtons].prefab).GetComponent<SimUILeadButtons>();
                topButtons_  = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.TopRight, requests_[(int)ResourceType.SimMainTopButtons].prefab).GetComponent<SimUITopButtons>();
                infoButton_    = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Top, requests_[(int)ResourceType.SimMainInfo].prefab).GetComponent<SimUIButton>();
                friendButton_  = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Top, requests_[(int)ResourceType.SimMainFriendList].prefab).GetComponent<SimUIButton>();
                premiumButton_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Top, requests_[(int)ResourceType.SimMainPremium].prefab).GetComponent<SimUIButton>();
                // Visibility of the premium button follows the home data flag; the button is still
                // created and wired while hidden.
                premiumButton_.isDisplay = SimParamManager.jsonHome.premiumPackButton;
                alchemyButton_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Top, requests_[(int)ResourceType.SimMainAlchemy].prefab).GetComponent<SimUIButton>();
                breedButton_   = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Top, requests_[(int)ResourceType.SimMainBreed].prefab).GetComponent<SimUIButton>();
                rankingButton_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Top, requests_[(int)ResourceType.SimMainRanking].prefab).GetComponent<SimUIButton>();
                widgetButton_  = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Top, requests_[(int)ResourceType.SimMainWidget].prefab).GetComponent<SimUIButton>();
                exploreButtons_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Top, requests_[(int)ResourceType.SimMainExplore].prefab).GetComponent<SimUIExploreButtons>();

                // Subscribed before the first call so later badge updates reach the buttons;
                // release_ removes the subscription.
                SimParamManager.onBadgeData += OnBadgeData;
                // Applies any badge data already present; OnBadgeData returns early on null.
                OnBadgeData(SimParamManager.jsonBadgeData);

                // Depends on exploreButtons_ from the line above being set.
                UpdateExploreButtons();

                Done();
                break;

            }
        }

        /// <summary>
        /// Phase 0 refreshes the badges and runs the base show as a sub-command. Phase 1 runs after
        /// that and raises the depth, so the panel comes to the front only once it is shown.
        /// </summary>
        public override void cmdShow()
        {
            switch (phase)
            {
            case 0:
                OnBadgeData(SimParamManager.jsonBadgeData);
                SelfCommand(base.cmdShow, args);
                phase++;
                break;

            case 1:
                SetDepth(DEPTH_HIGH);
                Done();
                break;

            }
        }

        /// <summary>
        /// Reverses cmdShow's order: the depth drops before the base hide runs, and phase 1 only
        /// finishes the command.
        /// </summary>
        public override void cmdHide()
        {
            switch (phase)
            {
            case 0:
                SetDepth(DEPTH_LOW);
                SelfCommand(base.cmdHide, args);
                phase++;
                break;

            case 1:
                Done();
                break;

            }
        }

        public override void cmdRelease()
        {
            release_();
            Done();
        }

        /// <summary>
        /// Covers destruction without a prior cmdRelease. release_ can run a second time because it
        /// nulls each reference after use.
        /// </summary>
        protected override void OnDestroy()
        {
            release_();
            base.OnDestroy();
        }

        /// <summary>
        /// Destroys the GameObject of each instantiated prefab, then unloads the source assets.
        /// requests_ is set to null, so a repeated call skips the unload loop.
        /// </summary>
        protected void release_()
        {
            // Unsubscribed whether or not the top buttons are still there; removing a handler
            // that was never added does nothing.
            SimParamManager.onBadgeData -= OnBadgeData;

            if (leadButtons_ != null)
            {
                UnityEngine.Object.Destroy(leadButtons_.gameObject);
                leadButtons_ = null;
            }
            if (topButtons_ != null)
            {
                UnityEngine.Object.Destroy(topButtons_.gameObject);
                topButtons_ = null;
            }

            if (scrollBanner_ != null)
            {
                UnityEngine.Object.Destroy(scrollBanner_.gameObject);
                scrollBanner_ = null;
            }

            if (infoButton_ != null)
            {
                // infoButton_ and friendButton_ pass their gameObject to Destroy, like the other buttons.
                UnityEngine.Object.Destroy(infoButton_.gameObject);
                infoButton_ = null;
            }
            if (friendButton_ != null)
            {
                UnityEngine.Object.Destroy(friendButton_.gameObject);
                friendButton_ = null;
            }
            if (premiumButton_ != null)
            {
                UnityEngine.Object.Destroy(premiumButton_.gameObject);
                premiumButton_ = null;
            }
            if (alchemyButton_ != null)
            {
                UnityEngine.Object.Destroy(alchemyButton_.gameObject);
                alchemyButton_ = null;
            }
            if (breedButton_ != null)
            {
                UnityEngine.Object.Destroy(breedButton_.gameObject);
                breedButton_ = null;
            }
            if (rankingButton_ != null)
            {
                UnityEngine.Object.Destroy(rankingButton_.gameObject);
                rankingButton_ = null;
            }
            if (widgetButton_ != null)
            {
                UnityEngine.Object.Destroy(widgetButton_.gameObject);
                widgetButton_ = null;
            }
            if (exploreButtons_ != null)
            {
                UnityEngine.Object.Destroy(exploreButtons_.gameObject);
                exploreButtons_ = null;
            }

            // Every slot is non-null here, because cmdCreate's phase 0 fills each one before
            // requests_ can be seen.
            if (requests_ != null)
            {
                for (int i = 0; i < (int)ResourceType.Num; ++i)
                {
                    requests_[i].UnloadAsset();
                }
                requests_ = null;
            }
        }

        /// <summary>
        /// Example: gift 4 shows 4 on the present button. friendRequest 2 plus newMonster 3 shows 5
        /// on the mini menu. missionReward 1 turns the reward mark on, and 0 turns it off.
        /// </summary>
        private void OnBadgeData(SimJsonBadgeData badgeData)
        {
            if (badgeData == null) { return; }

            topButtons.numberPresent = badgeData.gift;
            topButtons.numberMiniMenu = badgeData.friendRequest + badgeData.newMonster;
            leadButtons.missionNo = badgeData.missionNo;
            leadButtons.markMissionReward = badgeData.missionReward > 0;
        }

        /// <summary>
        /// Leaves exactly one explore button visible: all are hidden, then the one at
        /// exploreIconStatus is shown, so status 1 shows button[1]. The status must be a valid
        /// index into the array. Without home data nothing changes.
        /// </summary>
        private void UpdateExploreButtons()
        {
            if (SimParamManager.jsonHome == null) { return; }

            foreach (var button in exploreButtons_.button)
            {
                button.isDisplay = false;
            }
            exploreButtons_.button[SimParamManager.jsonHome.exploreIconStatus].isDisplay = true;
        }

    } // class SimHomeTopView
} // namespace Simulation
