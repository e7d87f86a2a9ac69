/*
 * Loads and owns the quest map background for one world: the map prefab, a darkening overlay, and
 * the effect and guide-character prefabs used by the clear and unlock sequences. cmdCreate starts
 * one load per ResourceType entry and waits until every request reports done. It then instantiates
 * the map and the overlay, runs the map's Setup, and attaches the guide character under the map's
 * potato icon if that icon exists. The four effect commands each spawn one prefab, poll its
 * Animation until it stops, and then destroy it; they read prefabs from requests_, so cmdCreate
 * must have finished first. release_ unloads the requests and destroys the spawned objects, and it
 * runs from both cmdRelease and OnDestroy.
 */
using UnityEngine;
using DRAROTEC;
namespace Simulation
{
    public class SimQuestMapBG : SimPanelView
    {
        //-----------------------------
        // リソース定義
        //-----------------------------
        enum ResourceType
        {
            SimQuestMap,            // SimQuestMap_○○.prefab
            SimQuestMapDark,        // SimQuestMapDark.prefab
            SimQuestFog,            // SimQuestFog.prefab
            WorldClear,             // SimQuestWorldClear.prefab
            NewArea,                // SimQuestNewAreaOpen.prefab
            NewGachaFind,           // SimQuestNewGachaFind.prefab
            GachaOpen,              // SimQuestIconGachaOpen.prefab
            Potato,                 // navi_001.prefab
            /// <summary>
            /// Count of loadable resources. It sizes requests_ and bounds every loop over it, and
            /// it must equal the length of ResourceNames because the two are paired by index.
            /// </summary>
            Num,
        }
        /// <summary>
        /// One load request per ResourceType, indexed by the enum value; null before cmdCreate and
        /// after release_.
        /// </summary>
        private SysResourceRequest[] requests_;
        private GameObject goImage_;
        private GameObject goDark_;
        private SimUIQuestMap questMap_;
        private bool isCreated_ = false;
        //
        private int worldId_;
        private SimQuestMapStartType startType_;
        /// <summary>
        /// Keeps the overlay state even before goDark_ exists; cmdCreate applies the stored value
        /// when it instantiates the overlay.
        /// </summary>
        private bool dark_;
        private GameObject goEffect_;
        private Animation animeEffect_;
        /// <summary>
        /// Empty parent created under the map's potato icon. Both the guide model and the self icon
        /// hang beneath it, so ShowPotato toggles them together. It stays null when the map has no
        /// potato icon.
        /// </summary>
        private GameObject goPotatoRoot_;
        private GameObject goPotato_;
        private Animation potatoAnimation_;
        private SimUIQuestIconFriend iconSelf_;
        /// <summary>
        /// Ordered to match ResourceType. cmdCreate passes every path through FormatString with the
        /// world id, but only the first path contains the {0} placeholder, so the map prefab is the
        /// only resource that differs between worlds.
        /// </summary>
        private string[] ResourceNames = new string[]
        {
            "Assets/DLC/QuestMap/SimQuestMap_{0}.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/QuestMap/SimQuestMapDark.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Quest/SimQuestFog.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Quest/Clear/SimQuestWorldClear.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Quest/Clear/SimQuestNewAreaOpen.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Quest/Clear/SimQuestNewGachaFind.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Quest/Clear/SimQuestIconGachaOpen.prefab",
            "Assets/DLC/Talk/navi_001/navi_001.prefab",
        };
        /// <summary>
        /// Constructor.
        /// </summary>
        public SimQuestMapBG()
        {
        }
        /// <summary>
        /// クエストマップ BG
        /// </summary>
        public SimUIQuestMap questMap { get { return questMap_; } }
        public int worldId { get { return worldId_; } }
        /// <summary>
        /// 暗転
        /// </summary>
        public bool dark
        {
            get
            {
                return dark_;
            }
            set
            {
                dark_ = value;
                // Before cmdCreate builds the overlay, only the flag is stored.
                if (goDark_ != null)
                {
                    goDark_.SetActive(dark_);
                }
            }
        }
        /// <summary>
        /// じゃがいも表示切り替え
        /// </summary>
        /// <param name="show">表示するなら true</param>
        public void ShowPotato(bool show)
        {
            // With no root, either because cmdCreate has not finished or because the map lacks a
            // potato icon, the call does nothing.
            if (goPotatoRoot_ == null)
            {
                return;
            }
            goPotatoRoot_.SetActive(show);
        }
        /// <summary>
        /// じゃがいも移動
        /// </summary>
        /// <param name="duration">かかる時間[sec]</param>
        public void MovePotato(float duration)
        {
            if (goPotatoRoot_ == null)
            {
                return;
            }
            // The starting icon and the destination icon must both exist; otherwise the move is
            // skipped without any effect.
            if (questMap.potatoIcon == null)
            {
                return;
            }
            if (questMap.potatoIconTo == null)
            {
                return;
            }
            questMap.PlacePotato(goPotatoRoot_, goPotato_, questMap.potatoIcon, questMap.potatoIconTo, duration);
        }
        /// <summary>
        /// アイドルポテトアニメーション再生
        /// </summary>
        public void IdlePotato()
        {
            // Needs potatoAnimation_, which cmdCreate sets only when the map has a potato icon and
            // the guide model contains an Animation.
            potatoAnimation_.Play("navi_idle");
        }
        /// <summary>
        /// ウォークポテトアニメーション再生
        /// </summary>
        public void WalkPotato()
        {
            potatoAnimation_.Play("navi_walk_01");
        }
        /// <summary>
        /// 自分のポテト表示(マップを開いた直後相手のポテトが生成される問題を回避するために全部作ってからポテトを生成する)
        /// </summary>
        public void ShowSelfPotato()
        {
            // Creates the self icon once, so repeated calls while it exists do nothing. It is
            // parented to goPotatoRoot_, so that root must already exist.
            if (iconSelf_ == null)
            {
                iconSelf_ = SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/QuestMap/SimQuestIconFriend.prefab").InstantiateAsChild(
                    goPotatoRoot_.transform,
                    new Vector3(-60.0f, 40.0f, 150.0f)
                    ).GetComponent<SimUIQuestIconFriend>();
                iconSelf_.AddFriend(new SimJsonWorldFriendData() { name = SimParamManager.jsonHome.userParam.name });
            }
        }

        /// <summary>
        /// 自分のポテト非表示
        /// </summary>
        public void HideSelfPotato()
        {
            if (iconSelf_ != null)
            {
                // Runs only when a self icon exists, so a second call does nothing. After the
                // floating icon is removed, AddSelfIcon is called on the map.
                Destroy(iconSelf_.gameObject);
                iconSelf_ = null;

                questMap_.AddSelfIcon();
            }
        }

        /// <summary>
        /// On command create.
        /// </summary>
        public override void cmdCreate()
        {
            // Called repeatedly until Done. Phase 0 starts every load, and phase 1 returns early
            // on each call until all requests are done.
            switch (phase)
            {
                case 0:
                    {
                        SetDepth(-100); // 最背面にしておくので。
                        // args[0] is required and holds the world id. args[1] is optional and
                        // defaults to SimQuestMapStartType.Normal when absent.
                        this.worldId_ = (int)args[0];
                        this.startType_ = (args.Length >= 2) ? (SimQuestMapStartType)(int)args[1] : SimQuestMapStartType.Normal;
                        //
                        requests_ = new SysResourceRequest[(int)ResourceType.Num];
                        for (var i = 0; i < (int)ResourceType.Num; ++i)
                        {
                            requests_[i] = SysResourceLoader.Load(ResourceNames[i].FormatString(this.worldId_));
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
                        }
                        //
                        goImage_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.TopLeft, requests_[(int)ResourceType.SimQuestMap].prefab);
                        // The map is pushed back on Z. The overlay created next starts in whatever
                        // state dark held before creation.
                        goImage_.transform.SetLocalPositionZ(500);
                        goDark_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Center, requests_[(int)ResourceType.SimQuestMapDark].prefab);
                        goDark_.SetActive(dark);
                        this.questMap_ = goImage_.GetComponent<SimUIQuestMap>();
                        // Setup runs before touch is disabled and before the guide is placed,
                        // because the potato icon checked below comes from the configured map.
                        this.questMap_.Setup(SimParamManager.jsonQuestList, SimParamManager.jsonGameBaseData, startType_);
                        //
                        // マップ初期化中はマップをスクロールさせない(タップ領域位置ずれ対策)
                        questMap.pinchView.touchable = false;
                        
                        // 相手のじゃがいも生成
                        if(questMap_.potatoIcon != null)
                        {
                            goPotatoRoot_ = new GameObject("PotatoRoot");
                            goPotatoRoot_.transform.parent = questMap_.potatoIcon.transform;
                            goPotatoRoot_.transform.Initialize();

                            goPotato_ = requests_[(int)ResourceType.Potato].prefab.InstantiateAsChild(
                                goPotatoRoot_.transform
                                );
                            goPotato_.SetLayerRecursively(LayerMask.NameToLayer("2D"));



                            // Called without a destination or duration, unlike MovePotato, so the
                            // guide starts at the potato icon itself.
                            questMap_.PlacePotato(
                                goPotatoRoot_,
                                goPotato_,
                                questMap_.potatoIcon
                                );
                                
                                
                            // Searches inactive children too and keeps the first Animation found;
                            // with none, potatoAnimation_ is null and IdlePotato or WalkPotato
                            // cannot be used.
                            Animation[] Anims = goPotato_.GetComponentsInChildren<Animation>(true);
                            if (Anims.Length > 0)
                            {
                                potatoAnimation_ = Anims[0];    
                            }
                            else
                            {
                                potatoAnimation_ = null;                                
                            }
                            
                        }
                        Done();
                    }
                    break;
            }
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
            //
            base.OnDestroy();
        }
        /// <summary>
        /// Every step checks for null and then clears its field, so running it from cmdRelease and
        /// again from OnDestroy repeats no unload or destroy.
        /// </summary>
        protected void release_()
        {
            if (requests_ != null)
            {
                for (var i = 0; i < (int)ResourceType.Num; ++i)
                {
                    if (requests_[i] != null)
                    {
                        requests_[i].UnloadAsset();
                        requests_[i] = null;
                    }
                }
            }
            requests_ = null;
            //
            if (goImage_ != null)
            {
                Destroy(goImage_);
                goImage_ = null;
            }
            questMap_ = null;
            if (goDark_ != null)
            {
                Destroy(goDark_);
                goDark_ = null;
            }
            if (goEffect_ != null)
            {
                Destroy(goEffect_);
                goEffect_ = null;
            }
            animeEffect_ = null;
            
            if (goPotatoRoot_ != null)
            {
                Destroy(goPotatoRoot_);
                goPotatoRoot_ = null;
            }
            if (goPotato_ != null)
            {
                Destroy(goPotato_);
                goPotato_ = null;
            }
            potatoAnimation_ = null;

            // The self icon is only cleared, not destroyed on its own, because it was created as a
            // child of goPotatoRoot_ and is destroyed with it.
            iconSelf_ = null;
        }
        public void cmdWorldClear()
        {
            switch (phase)
            {
                case 0:
                    // Placed on the Main panel, while the gacha-find effect uses this view's own
                    // panel.
                    goEffect_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Main, SysUIAnchorType.Center, requests_[(int)ResourceType.WorldClear].prefab);
                    animeEffect_ = goEffect_.GetComponentInChildren<Animation>();
                    animeEffect_.Play();
                    SysAudioPlayer.PlaySE("se_world_clear");
                    ++phase;
                    break;
                case 1:
                    // Polled on each call. The effect is removed and the command finishes only
                    // after the animation stops, so the caller waits for the whole clear effect.
                    if (animeEffect_.isPlaying == true)
                    {
                        break;
                    }
                    Destroy(goEffect_);
                    goEffect_ = null;
                    animeEffect_ = null;
                    Done();
                    break;
            }
        }
        /// <summary>
        /// Same spawn, play, wait and destroy sequence as cmdWorldClear, using the NewArea prefab
        /// and its own sound effect.
        /// </summary>
        public void cmdNewAreaOpen()
        {
            switch (phase)
            {
                case 0:
                    goEffect_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Main, SysUIAnchorType.Center, requests_[(int)ResourceType.NewArea].prefab);
                    animeEffect_ = goEffect_.GetComponentInChildren<Animation>();
                    animeEffect_.Play();
                    SysAudioPlayer.PlaySE("se_area_clear");
                    ++phase;
                    break;
                case 1:
                    if (animeEffect_.isPlaying == true)
                    {
                        break;
                    }
                    Destroy(goEffect_);
                    goEffect_ = null;
                    animeEffect_ = null;
                    Done();
                    break;
            }
        }
        /// <summary>
        /// Same sequence again, but with no sound, and the effect is instantiated on this view's
        /// panel.
        /// </summary>
        public void cmdNewGachaFind()
        {
            switch (phase)
            {
                case 0:
                    goEffect_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Center, requests_[(int)ResourceType.NewGachaFind].prefab);
                    animeEffect_ = goEffect_.GetComponentInChildren<Animation>();
                    animeEffect_.Play();
                    ++phase;
                    break;
                case 1:
                    if (animeEffect_.isPlaying == true)
                    {
                        break;
                    }
                    Destroy(goEffect_);
                    goEffect_ = null;
                    animeEffect_ = null;
                    Done();
                    break;
            }
        }
        public void cmdGachaOpen()
        {
            switch (phase)
            {
                case 0:
                    // The effect is parented to the gacha icon, so it plays at the icon's spot.
                    // The icon is hidden while the effect runs.
                    goEffect_ = requests_[(int)ResourceType.GachaOpen].prefab.InstantiateAsChild(questMap_.gachaIcon.transform);
                    animeEffect_ = goEffect_.GetComponentInChildren<Animation>();
                    animeEffect_.Play();
                    questMap_.gachaIcon.Hide();
                    SysAudioPlayer.PlaySE("se_open_gacha");
                    ++phase;
                    break;
                case 1:
                    if (animeEffect_.isPlaying == true)
                    {
                        break;
                    }
                    Destroy(goEffect_);
                    goEffect_ = null;
                    animeEffect_ = null;
                    // The icon is flagged open and shown again only after the effect finishes, so
                    // it reappears in its opened state.
                    questMap_.gachaIcon.isOpen = true;
                    questMap_.gachaIcon.Show();
                    Done();
                    break;
            }
        }
    }
}
