/*
 * Builds the top screen of monster training. It loads six prefabs asynchronously, instantiates
 * each one, anchored to a screen edge or the center, once every load is done, and exposes them
 * through read-only properties to the controlling window. cmdCreate and cmdTabChange advance one
 * phase per call and finish with Done. release_ destroys the instances and unloads every requested
 * asset; it runs from both cmdRelease and OnDestroy.
 */
using System;
using UnityEngine;
using DRAROTEC;
using Simulation;

namespace Simulation
{
    /// <summary>
    /// 育成画面のビュー
    /// </summary>
    public class SimBreedTopView : SimPanelView
    {
        /// <summary>
        /// リソースのタイプ
        /// </summary>
        private enum ResourceType
        {
            /// <summary>
            /// Each member's value indexes ResourceNames and requests_, so members and paths must
            /// stay in the same order.
            /// </summary>
            SimMonsterProfileTitle,
            SimMainMonsterSelect,
            SimMonsterSkillMatch,
            SimMonsterProfileBreed,
            SimMainMonsterPvpPosition,
            SimMenuSubMonster,
            /// <summary>
            /// Num must stay last; its value, 6, sizes requests_ and bounds the load, wait and
            /// unload loops.
            /// </summary>
            Num,
        }

        private string[] ResourceNames = new string[]
        {
            "Assets/Sim Assets/Interfaces/Prefabs/Reference/SimMonsterProfileTitle.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Guild/Breed/SimMainMonsterSelect.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Guild/Breed/SimMonsterSkillMatch.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Guild/Breed/SimMonsterProfileBreed.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Guild/Breed/SimMainMonsterPvpPosition.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Guild/Breed/SimMenuSubMonster.prefab",

        };

        /// <summary>
        /// The requests are kept after instantiation so that release_ can unload their assets.
        /// </summary>
        private SysResourceRequest[] requests_;

        SimUIMonsterProfileTitle monsterTitle_;
        SimUIMainDeckSelect mainSelect_;
        SimUIButton buttonSkillMatch_;
        SimUIMonsterProfileBreed profileBreed_;
        SimUIMonserPvpPosition pvpPosition_;
        SimUIButton buttonPvpPosition_;
        #region

        public SimUIMonsterProfileTitle monsterTitle { get { return monsterTitle_; } }
        public SimUIMainDeckSelect mainSelect { get { return mainSelect_; } }
        public SimUIButton buttonSkillMatch { get { return buttonSkillMatch_; } }
        public SimUIMonsterProfileBreed profileBreed { get { return profileBreed_; } }
        public SimUIMonserPvpPosition pvpPosition { get { return pvpPosition_; } }
        public SimUIButton buttonPvpPosition { get { return buttonPvpPosition_; } }
        #endregion 
        public override void cmdCreate()
        {
            switch (phase)
            {
                case 0:
                    // リソースの読み込み
                    requests_ = new SysResourceRequest[(Int32)ResourceType.Num];
                    for (Int32 index = 0; index < (Int32)ResourceType.Num; ++index)
                    {
                        requests_[index] = SysResourceLoader.Load(ResourceNames[index]);
                    }

                    phase++;
                    break;

                case 1:
                    // リソースが準備できるまで待つ
                    for (Int32 index = 0; index < (Int32)ResourceType.Num; ++index)
                    {
                        // Any unfinished request ends the call with phase still 1, so the check
                        // repeats on the next call.
                        if (false == requests_[index].isDone)
                        {
                            return;
                        }
                    }
                    // Anchors: the title is top-left; the select list, skill match button and PvP
                    // position are top; the profile is center-scale; the sub-menu button is
                    // top-right.
                    monsterTitle_ = SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.TopLeft, requests_[(Int32)ResourceType.SimMonsterProfileTitle].prefab)
                                                                    .GetComponent<SimUIMonsterProfileTitle>();
                    mainSelect_ = SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.Top, requests_[(Int32)ResourceType.SimMainMonsterSelect].prefab)
                                                        .GetComponent<SimUIMainDeckSelect>();
                    buttonSkillMatch_ = SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.Top, requests_[(Int32)ResourceType.SimMonsterSkillMatch].prefab)
                                                                .GetComponent<SimUIButton>();
                    profileBreed_ = SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.CenterScale, requests_[(Int32)ResourceType.SimMonsterProfileBreed].prefab)
                                                            .GetComponent<SimUIMonsterProfileBreed>();
                    pvpPosition_ = SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.Top, requests_[(Int32)ResourceType.SimMainMonsterPvpPosition].prefab)
                                                                    .GetComponent<SimUIMonserPvpPosition>();
                    buttonPvpPosition_ = SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.TopRight, requests_[(Int32)ResourceType.SimMenuSubMonster].prefab)
                                                                    .GetComponent<SimUIButton>();
                    phase++;
                    break;
                // Phases 2 and 3 only advance and finish, so Done comes two calls after the
                // objects are created.
                case 2:
                    phase++;
                    break;
                case 3:
                    Done();
                    break;
            }
        }
        #region // village_carrerとほぼ同じ

        /// <summary>
        /// 表示のコマンド処理
        /// </summary>
        public override void cmdShow()
        {
            // InitRotation is called on the profile before the base show runs, so every show
            // starts from the profile's initial rotation.
            profileBreed_.InitRotation();
            SelfCommand(() => base.cmdShow(), args);
            Done();
        }

        #endregion
        #region guild画面から頂いてきた
        #region releaseに必要削除不可

        /// <summary>
        /// リソースの解放
        /// </summary>
        public override void cmdRelease()
        {
            release_();
            Done();
        }

        // 解放
        protected override void OnDestroy()
        {
            release_();
            base.OnDestroy();
        }
        #endregion
        /// <summary>
        /// 解放の処理に必要、削除不可
        /// </summary>
        protected void release_()
        {
            if (null != monsterTitle_)
            {
                GameObject.Destroy(monsterTitle_.gameObject);
                monsterTitle_ = null;
            }
            if (null != mainSelect_)
            {
                GameObject.Destroy(mainSelect_.gameObject);
                mainSelect_ = null;
            }
            if (null != buttonSkillMatch_)
            {
                GameObject.Destroy(buttonSkillMatch_.gameObject);
                buttonSkillMatch_ = null;
            }
            if (null != profileBreed_)
            {
                GameObject.Destroy(profileBreed_.gameObject);
                profileBreed_ = null;
            }

            if (null != pvpPosition_)
            {
                GameObject.Destroy(pvpPosition_.gameObject);
                pvpPosition_ = null;
            }
            if (null != buttonPvpPosition_)
            {
                GameObject.Destroy(buttonPvpPosition_.gameObject);
                buttonPvpPosition_ = null;
            }
            // Unloading reads every entry, and phase 0 sets all of them. requests_ is then nulled
            // so a second call from OnDestroy skips the loop.
            if (null != requests_)
            {
                for (Int32 index = 0; index < (Int32)ResourceType.Num; ++index)
                {
                    requests_[index].UnloadAsset();
                }
                requests_ = null;
            }
        }
        #endregion 
        /// <summary>
        /// タブ操作された時の処理 
        /// </summary>
        public void cmdTabChange()
        {
            // A tab change takes two calls: the first only advances the phase and the second
            // finishes; nothing in the view changes.
            switch (phase)
            {
                case 0:
                    phase++;
                    break;


                case 1:
                    Done();
                    break;
            }
        }
    }
}
