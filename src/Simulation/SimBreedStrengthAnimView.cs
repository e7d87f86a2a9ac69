/*
 * Builds the visual pieces of the monster training result sequence and hands them to a controlling
 * window, which plays and hides them itself. cmdCreate runs over several calls. It starts an
 * asynchronous load for every prefab and polls until all of them finish. It then instantiates the
 * panels hidden, and in a last pass instantiates one success animation, chosen by the
 * great-success flag passed to the constructor. Setup uses compositionBase_, so it must come after
 * cmdCreate has finished. release_ destroys whatever exists and is reached from both cmdRelease
 * and OnDestroy.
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
    public class SimBreedStrengthAnimView : SimPanelView
    {
        /// <summary>
        /// リソースのタイプ
        /// </summary>
        private enum ResourceType
        {
            /// <summary>
            /// Each member's numeric value is the index into ResourceNames and requests_, so
            /// members and paths must stay in the same order.
            /// </summary>
            CompositionResult,                      // 合成能力値結果アニメーション
            SimBreedStrength,                       // 能力値モニター
            EqupGearExpGauge,                       // 経験値ゲージ(Result用)
            AddAnim,                                // 素材追加アニメーション
            BaseAnim,                               // ベースアニメーション
            SuccessAnim,                            // 成功アニメーション
            GreateSuccessAnim,                      // 大成功アニメーション
            BG,                                     // 背景
            SkipButton,                             // スキップボタン

            /// <summary>
            /// Num must stay last: its value, 9, sizes requests_ and bounds both the load loop and
            /// the wait loop in cmdCreate.
            /// </summary>
            Num,
        }
        /// <summary>
        /// Paths are used by position only: entry i is the prefab for ResourceType value i, so
        /// inserting a path means inserting an enum member at the same place.
        /// </summary>
        private string[] ResourceNames = new string[]
        {
            "Assets/Sim Assets/Interfaces/Prefabs/Equip/Strength/composition_result_strengthen.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Guild/Breed/SimBreedStrength.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Equip/Strength/SimEqupGearExpGauge.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Equip/Strength/composition_add.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Equip/Strength/composition_base_3d.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Equip/Strength/conposition_success.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Equip/Strength/conposition_great_success.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Equip/Strength/SimBgComposition.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Equip/Strength/SimAnimSkipButton.prefab"
        };
        /// <summary>
        /// Holds one request per resource. It is filled in phase 0 of cmdCreate, and its prefabs
        /// are read only in phase 1, after every entry reports isDone.
        /// </summary>
        private SysResourceRequest[] requests_;

        /// <summary>
        /// アニメーションのビュー
        /// </summary>
        private SimUICompositionResult compositionResult_;
        private SimUIBreedStrength breedStrength_;
        private SimUIEquipGearExpGauge equipGearExpGauge_;
        private SimUICompositionAdd compositionAdd_;
        private SimUICompositionBase compositionBase_;
        private SimUICompositionSuccess compositionSuccess_;
        private GameObject compositionBg_;

        /// <summary>
        /// Decides in cmdCreate which success prefab is instantiated and whether the result panel's
        /// success label is shown.
        /// </summary>
        private bool isGreate_ = false;

        /// <summary>
        /// A delay in seconds, not frames, because the frame count is divided by the clip's frame
        /// rate. The window counts it down with Time.deltaTime before starting the base animation.
        /// It stays 0 when no material gear is set, so the base animation then starts at once.
        /// </summary>
        private float baseAnimStartFrame_;

        private SimUIButton skipButton_;
        /// <summary>
        /// Passed unchanged to the strength monitor's Setup in cmdCreate; the view does not read it
        /// otherwise.
        /// </summary>
        private int[] getSkillIds_ = null;

        public SimBreedStrengthAnimView(bool isGreate, int[] getSkillIds)
        {
            isGreate_ = isGreate;
            getSkillIds_ = getSkillIds;
        }


        public SimUICompositionResult compositionResult { get { return compositionResult_; } }

        public SimUIBreedStrength breedStrength { get { return breedStrength_; } }

        public SimUIEquipGearExpGauge equipGearExpGauge { get { return equipGearExpGauge_; } }

        public SimUICompositionAdd compositionAdd { get { return compositionAdd_; } }

        public SimUICompositionBase compositionBase { get { return compositionBase_; } }

        public SimUICompositionSuccess compositionSuccess { get { return compositionSuccess_; } }

        public float baseAnimStartFrame { get { return baseAnimStartFrame_; } }

        public GameObject compositionBg { get { return compositionBg_; } }
        public SimUIButton skipButton { get { return skipButton_; } }
        /// <summary>
        /// Monster設定
        /// </summary>
        public void Setup(SimJsonBreedMonsterData breedData, Int32 weaponId, Int32 gender)
        {
            // compositionBase_ is assigned only in phase 1 of cmdCreate, so Setup has nothing to
            // work on before creation has passed that phase.
            SimUIMonsterModel uiMonsterModel = compositionBase_.monsterModel;
            // The model is chosen by the monsterId found in breedData's base data, and the culling
            // layer name is requested for index 0.
            uiMonsterModel.SetupBook(SimBaseDataUtil.GetBaseData(breedData).monsterId, SimHunterUtil.GetCullingLayerName(0));
        }

        public override void cmdCreate()
        {
            switch (phase)
            {
                case 0:
                    // リソースの読み込み
                    requests_ = new SysResourceRequest[(Int32)ResourceType.Num];
                    // Every load is started in this one pass; nothing is instantiated until phase
                    // 1 sees all of them done.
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
                        // Any unfinished request ends the call early with phase still 1, so the
                        // whole check repeats on the next call.
                        if (false == requests_[index].isDone)
                        {
                            return;
                        }
                    }
                    compositionResult_ = SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.Center, requests_[(Int32)ResourceType.CompositionResult].prefab)
                                                                .GetComponent<SimUICompositionResult>();
                    // The result panel and its level-up and success parts start hidden; the window
                    // turns them on once the gauge phase begins.
                    compositionResult_.gameObject.SetActive(false);
                    compositionResult_.levelUpObject.SetActive(false);
                    compositionResult_.successLabel.gameObject.SetActive(false);

                    // 能力値モニターの生成
                    breedStrength_ = SysGameObjectExtension.InstantiateAsChild(requests_[(Int32)ResourceType.SimBreedStrength].prefab, compositionResult_.strengthRoot).GetComponent<SimUIBreedStrength>();
                    breedStrength_.gameObject.SetActive(false);
                    // The monitor is parented under the result panel's strengthRoot and moved to
                    // that root's origin.
                    breedStrength_.root.SetLocalPosition(Vector3.zero);
                    breedStrength_.Setup(SimParamManager.strengthParameter.strengthMonster, getSkillIds_, true);

                    //現在の強化限界突破
                    Int32 exceedLimit = SimParamManager.strengthParameter.strengthGear.exceedLimit;
                    //今回限界突破で上昇する値を含めたデータを作成
                    SimJsonBreedMonsterData breedData =
                            SimBreedLevelUtil.CreateBreedData(SimParamManager.strengthParameter.strengthMonster.id,
                                                                                SimParamManager.strengthParameter.strengthMonster.level + 1);
                    // The preview data is built for level + 1 but carries the monster's current
                    // skills. The monitor can then show next-level values with the skills it
                    // already has, against the current limit-break count read above.
                    breedData.skill = SimParamManager.strengthParameter.strengthMonster.skill;
                    breedStrength_.SetupStrength(breedData, true, exceedLimit, 0, null, false);
                    // ゲージを設置
                    equipGearExpGauge_ = SysGameObjectExtension.InstantiateAsChild(requests_[(Int32)ResourceType.EqupGearExpGauge].prefab, compositionResult_.gaugeRoot).GetComponent<SimUIEquipGearExpGauge>();
                    equipGearExpGauge_.gameObject.SetActive(false);
                    // The gauge is placed the same way under gaugeRoot and stays hidden until the
                    // result panel is shown.
                    equipGearExpGauge_.root.SetLocalPosition(Vector3.zero);
                    // 装備追加アニメビューの生成
                    compositionAdd_ = SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.Center, requests_[(Int32)ResourceType.AddAnim].prefab)
                                                                .GetComponent<SimUICompositionAdd>();
                    compositionAdd_.gameObject.SetActive(false);
                    // 初期設定
                    for (Int32 index = 0; index < 10; ++index)
                    {
                        // Only the first ten materialGear entries are read. Each non-null entry
                        // overwrites baseAnimStartFrame_, so the last filled slot decides the
                        // delay. With baseAdjustFrame 10, addAdjustFrame 5, a 30 fps clip and the
                        // last material in slot 3, the delay is (10 + 3 × 5) / 30 ≈ 0.83 s.
                        if (null != SimParamManager.strengthParameter.materialGear[index])
                        {
                            baseAnimStartFrame_ = (compositionAdd_.baseAdjustFrame + index * compositionAdd_.addAdjustFrame)
                                                                    / compositionAdd_.addAnimation.clip.frameRate;
                        }

                        if (null != SimParamManager.strengthParameter.materialGear[index])
                        {
                            // Every slot gets a Setup call: filled slots pass their gear, and
                            // empty slots use the overload without it.
                            compositionAdd_.Setup(index, SimParamManager.strengthParameter.materialGear[index]);
                        }
                        else
                        {
                            compositionAdd_.Setup(index);
                        }
                    }

                    // ベースビューの生成
                    compositionBase_ = SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.Center, requests_[(Int32)ResourceType.BaseAnim].prefab)
                                                                 .GetComponent<SimUICompositionBase>();

                    // The background is kept as a bare GameObject, with no component fetched; the
                    // window hides it when the result panel appears.
                    compositionBg_ = SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.Center, requests_[(Int32)ResourceType.BG].prefab);
                    skipButton_ = SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.TopRight, requests_[(Int32)ResourceType.SkipButton].prefab)
                                                                 .GetComponent<SimUIButton>();
                    // Both success prefabs were loaded, but only the one matching isGreate_ is
                    // instantiated, by the phase chosen here.
                    if (!isGreate_)
                    {
                        phase = 2;
                    }
                    else
                    {
                        phase = 3;
                    }
                    break;
                case 2:
                    compositionSuccess_ = SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.Center, requests_[(Int32)ResourceType.SuccessAnim].prefab)
                                                                .GetComponent<SimUICompositionSuccess>();
                    // The success animation is stopped and hidden so it cannot play before the
                    // window activates it after the base animation.
                    compositionSuccess_.successAnimation.Stop();
                    compositionSuccess_.gameObject.SetActive(false);
                    Done();
                    break;
                case 3:
                    compositionSuccess_ = SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.Center, requests_[(Int32)ResourceType.GreateSuccessAnim].prefab)
                                                                .GetComponent<SimUICompositionSuccess>();
                    compositionSuccess_.successAnimation.Stop();
                    compositionSuccess_.gameObject.SetActive(false);
                    // Only the great-success path turns the result panel's success label on; phase
                    // 1 left it off.
                    compositionResult_.successLabel.gameObject.SetActive(true);
                    Done();

                    break;
            }
        }
        #region releaseに必要、削除不可

        /// <summary>
        /// リソースの解放
        /// </summary>
        public override void cmdRelease()
        {
            // Frees everything first, then reports the release command finished.
            release_();
            Done();
        }

        // 解放
        protected override void OnDestroy()
        {
            // OnDestroy also calls release_, so it can run a second time after cmdRelease. Each
            // reference is tested for null before Destroy.
            release_();
            base.OnDestroy();
        }
        #endregion
        /// <summary>
        /// 解放に必要、削除不可
        /// </summary>
        protected void release_()
        {
            // 育成用
            if (null != breedStrength_)
            {
                // The monitor and the gauge sit under the result panel, yet each is destroyed on
                // its own before the panel itself.
                GameObject.Destroy(breedStrength_.gameObject);

                breedStrength_ = null;
            }

            if (null != equipGearExpGauge_)
            {
                GameObject.Destroy(equipGearExpGauge_.gameObject);
                equipGearExpGauge_ = null;
            }
            if (null != compositionAdd_)
            {
                GameObject.Destroy(compositionAdd_.gameObject);
                compositionAdd_ = null;
            }
            if (null != compositionBase_)
            {
                GameObject.Destroy(compositionBase_.gameObject);
                compositionBase_ = null;
            }
            if (null != compositionSuccess_)
            {
                GameObject.Destroy(compositionSuccess_.gameObject);
                compositionSuccess_ = null;
            }
            if (null != compositionResult_)
            {
                GameObject.Destroy(compositionResult_.gameObject);
                compositionResult_ = null;
            }

            if (null != compositionBg_)
            {
                GameObject.Destroy(compositionBg_);
            }



            if (null != skipButton_)
            {
                GameObject.Destroy(skipButton_.gameObject);

                skipButton_ = null;
            }
        }
    }
}
