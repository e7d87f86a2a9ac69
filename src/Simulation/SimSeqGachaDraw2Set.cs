/*
 * Plays the effect that reveals a full gear set drawn from the gacha, as a phase sequence run by
 * repeated cmdEntry calls. If the capsule color is 0 and the first set member's gear category is 1
 * or lower, the sequence jumps straight to its finish step. Otherwise it fades to black and loads
 * four prefabs. Once they are loaded it builds the main effect, the light effect, the background
 * and one cube per set member. It then hides the main panel and base panels, waits for the
 * background textures, fades in and plays the start animation. After a fixed time, or at once when
 * skipping, it fades out, releases everything and restores the hidden panels. OnDestroy repeats
 * that restore, so the panels are also re-enabled if the sequence is destroyed part way.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
    /// <summary>
    /// 1セット揃え演出
    /// </summary>
    public class SimSeqGachaDraw2Set : SysSequenceBase
    {
        //---------------------------------------------------------
        private const string STATE_START = "Base Layer.start_set";
        /// <summary>
        /// This state is played only for UR1 or UR3 effect rates with a capsule color of 1 or
        /// higher.
        /// </summary>
        private const string STATE_START_HIGH_RARE = "Base Layer.start_set_new";
        // フェーズ (0..3 は番号のまま使われる)
        private enum Phase
        {
            /// <summary>
            /// Phases 0 to 3 are written as plain numbers in cmdEntry, and these two continue the
            /// count as 4 and 5.
            /// </summary>
            FinishHide = 4,
            Finish,
        }
        /// <summary>
        /// Indexes ResourceNames and requests_, and Num sizes both arrays.
        /// </summary>
        private enum ResourceType
        {
            BgSet = 0,        // 背景
            Gacha,            // ガチャ本体
            LightEffectSet,  // ライトエフェクトセット
            Cube,            // キューブ
            Num,
        }
        private string[] ResourceNames = new string[(int)ResourceType.Num]
        {
              // 背景
              "Assets/Sim Assets/Interfaces/Prefabs/Gacha/Draw2/SimGachaBgSet.prefab"
              // ガチャ本体
            , "Assets/Sim Assets/Interfaces/Prefabs/Gacha/Draw2/SimGachaMain2_Set.prefab"
                // ライトエフェクトセット
            , "Assets/Sim Assets/Interfaces/Prefabs/Gacha/Draw2/SimGachaLightEffectSet.prefab"
                // キューブ
            , "Assets/Sim Assets/Interfaces/Prefabs/Gacha/Draw/SimGachaCube.prefab"
        };

        // 待ち時間
        private float counter_ = 0.0f;

        // SE再生用
        private bool seSw_ = false;

        // ロードしたリソース
        private SysResourceRequest[] requests_ = null;

        /// <summary>
        /// The sequence's own panel, created in the constructor and destroyed in OnDestroy. All of
        /// the effect's objects are built inside it.
        /// </summary>
        private SysUIPanelId panelId_;
        private UIPanel panel_;

        // ガチャデータ
        private SimJsonGachaData gachaData_;
        /// <summary>
        /// Its set array gives one cube per member, and its capsuleColor, rarity and effectRate
        /// choose the sprites, the light effect and the start animation.
        /// </summary>
        private SimJsonGachaCapsuleData capsuleData_;

        private SimUIGachaMain2 gachaMain_;
        private SimUIGachaBgSet bgSet_;

        /// <summary>
        /// One cube per entry in capsuleData_.set, in the same order, each parented to the root
        /// with the same index.
        /// </summary>
        private SimUIGachaCube[] cubes_;

        /// <summary>
        /// Creates its own panel with depth 500. The base panels passed in are the ones disabled
        /// while the effect is shown.
        /// </summary>
        public SimSeqGachaDraw2Set(SimJsonGachaData gachaData, SimJsonGachaCapsuleData jsonData, UIPanel[] basePanels) : base()
        {
            this.capsuleData_ = jsonData;
            this.gachaData_ = gachaData;
            this.basePanels_ = basePanels;
            panelId_ = SysUIPanelManager.CreatePanel(true, GetType().Name);
            panel_ = SysUIPanelManager.GetPanel(panelId_).panel;
            // Depth 500 sets this panel's draw order against the other UI panels.
            panel_.depth = 500;
        }

        SimLoadingAccess loading_ = new SimLoadingAccess( false );

        private SysCommandRequest cmdRequest_;

        // スキップ
        private bool skip_;

        public bool skip {
            set { skip_ = value; }
            get { return skip_; }
        }

        private UIPanel[] basePanels_ = null;

        /// <summary>
        /// Restores the same state that the Finish phase restores, so leaving the sequence early
        /// still re-enables the main panel and base panels and unlocks loading.
        /// </summary>
        protected override void OnDestroy() {
            release_();
            SysUIPanelManager.DestroyPanel( panelId_ );
            panelId_ = SysUIPanelId.None;
            panel_ = null;
            SysUIPanelManager.GetPanel( SysUIPanelId.Main ).panel.gameObject.SetActive( true );
            foreach( var panel in basePanels_ ) {
                panel.enabled = true;
            }
            loading_.Unlock();
            loading_.download = false;
            base.OnDestroy();
        }

        protected override void cmdEntry()
        {
            switch( phase ) {
                case 0: {
                        // For a capsule color of 0, the first set member's gear category decides
                        // the path. A category of 1 or lower skips the whole effect, with nothing
                        // loaded and no panels hidden.
                        if( capsuleData_.capsuleColor == 0 ) {
                            var gearBaseData = SimParamManager.jsonGameBaseData.GetGearBaseData( capsuleData_.set[0].id );
                            if( gearBaseData.categoryId <= 1 ) {
                                // Jumps to Finish in the same call. There release_ finds nothing
                                // to free and the panels it re-enables were never disabled.
                                goto case (int)Phase.Finish;
                            }
                        }

                        {
                            WaitSequence( new SysSeqFadeBlack( 0.2f ) );
                            // 様々なリソースを読み込む
                            requests_ = new SysResourceRequest[(int)ResourceType.Num];
                            for( int i = 0; i < (int)ResourceType.Num; ++i ) {
                                requests_[i] = SysResourceLoader.Load( ResourceNames[i] );
                            }
                            // The fade is started before the loads, and the phase moves on so the
                            // next call begins waiting for the loads.
                            phase++;
                        }
                        break;
                    }

                case 1:
                    for( int i = 0; i < (int)ResourceType.Num; ++i ) {
                        // Stays in phase 1 until every request is done and checks again on the
                        // next call.
                        if( requests_[i].isDone == false ) {
                            return;
                        }
                    }

                    gachaMain_ = SysUIPanelManager.Instantiate2d(panelId_, SysUIAnchorType.Center, requests_[(int)ResourceType.Gacha].prefab).GetComponent<SimUIGachaMain2>();
                    // The sprites are numbered from 1, so the +1 maps capsule color 0 to the first
                    // top and bottom sprites.
                    gachaMain_.SetRaritySprite(capsuleData_.capsuleColor + 1);

                    SimUIGachaLightEffectSet lightEffectSset_ = requests_[(int)ResourceType.LightEffectSet].prefab.InstantiateAsChild( gachaMain_.rootLightEffect ).GetComponent<SimUIGachaLightEffectSet>();
                    lightEffectSset_.Setup(capsuleData_.rarity);

                    bgSet_ = requests_[(int)ResourceType.BgSet].prefab.InstantiateAsChild( gachaMain_.rootBgSets[0] ).GetComponent<SimUIGachaBgSet>();
                    // Normal gachas use fixed background and stand textures. Other gachas build
                    // the file names from body in two digits, so body 7 gives bg_07.png and
                    // stand_07.png.
                    if( gachaData_.gachaType == GameDef.GACHA_TYPE_NORMAL ) {
                        bgSet_.texGachaBg.filename = "Assets/DLC/2DTextures/Gacha/bg_normal.png";
                        bgSet_.texGachaStand.filename = "Assets/DLC/2DTextures/Gacha/stand_normal.png";
                    } else {
                        bgSet_.texGachaBg.filename = string.Format( "Assets/DLC/2DTextures/Gacha/bg_{0:D2}.png", gachaData_.body );
                        bgSet_.texGachaStand.filename = string.Format( "Assets/DLC/2DTextures/Gacha/stand_{0:D2}.png", gachaData_.body );
                    }

                    // Each cube goes under rootGearSetCapsules[i], so that array needs at least as
                    // many entries as the set has members.
                    cubes_ = new SimUIGachaCube[capsuleData_.set.Length];
                    for( int i = 0; i < capsuleData_.set.Length; ++i ) {
                        cubes_[i] = requests_[(int)ResourceType.Cube].prefab.InstantiateAsChild( gachaMain_.rootGearSetCapsules[i].transform ).GetComponent<SimUIGachaCube>();
                        cubes_[i].Setup( capsuleData_.set[i] );
                        cubes_[i].Show();
                    }

                    // The main panel and base panels are hidden only after everything is built,
                    // and Finish and OnDestroy restore both.
                    SysUIPanelManager.GetPanel( SysUIPanelId.Main ).panel.gameObject.SetActive( false );
                    foreach( var panel in basePanels_ ) {
                        panel.enabled = false;
                    }
                    // Loading stays locked and marked as downloading until both background
                    // textures finish in phase 2.
                    loading_.Lock( false );
                    loading_.download = true;
                    phase++;
                    break;

                case 2:
                    // Waits while either texture loader reports busy, so the fade-in never shows a
                    // background without its textures.
                    if( bgSet_.texGachaBg.isBusy ) {
                        return;
                    }
                    if( bgSet_.texGachaStand.isBusy ) {
                        return;
                    }
                    loading_.Unlock();
                    loading_.download = false;
                    // フリース解除
                    if( skip_ ) {
                        WaitSequence( new SysSeqFadeClearImmediate() );
                    } else {
                        WaitSequence( new SysSeqFadeClear( 0.2f ) );
                    }

                    // The high-rare start, along with the sound effect armed by seSw_, needs both
                    // conditions: an effect rate of UR1 or UR3 and a capsule color of at least 1.
                    // Every other case plays the normal start.
                    if( capsuleData_.effectRate == (int)SimGachaConst.RarityRate.UR1
                     || capsuleData_.effectRate == (int)SimGachaConst.RarityRate.UR3 ) {
                        if( capsuleData_.capsuleColor >= 1 ) {
                            gachaMain_.anime.Play( STATE_START_HIGH_RARE );
                            seSw_ = true;
                        } else {
                            gachaMain_.anime.Play( STATE_START );
                        }
                    } else {
                        gachaMain_.anime.Play( STATE_START );
                    }
                    // The timer restarts here, so the times checked in phase 3 count from the
                    // start animation.
                    counter_ = 0.0f;

                    phase++;
                    break;

                case 3:
                    counter_ += UnityEngine.Time.deltaTime;
                    // SE再生
                    if( counter_ >= 1.70f && seSw_ ){
                        SysAudioPlayer.PlaySE( "se_synthesis_effect01" );
                        seSw_ = false;
                    }

                    // 演出が終わる
                    if( ( skip_ == false ) && ( counter_ < 3.670f ) ) {
                        return;
                    }
                    phase = (int)Phase.FinishHide;
                    // Sets phase to FinishHide and jumps there in the same call, which starts the
                    // fade-out without an extra frame.
                    goto case (int)Phase.FinishHide;

                case (int)Phase.FinishHide:
                    WaitSequence( new SysSeqFadeBlack( 0.2f ) );
                    phase++;
                    break;

                // Runs after the fade-out to black, then releases the objects, restores the panels
                // and reports completion with Done.
                case (int)Phase.Finish:
                    release_();
                    SysUIPanelManager.GetPanel( SysUIPanelId.Main ).panel.gameObject.SetActive( true );
                    foreach( var panel in basePanels_ ) {
                        panel.enabled = true;
                    }
                    Done( null );
                    break;
            }
        }

        /// <summary>
        /// Unloads every prefab request and destroys the main effect object with all the children
        /// built under it. Each step checks for null and clears its field, so a second call from
        /// OnDestroy after Finish does nothing.
        /// </summary>
        private void release_()
        {
            if( requests_ != null )
            {
                foreach( var request in requests_ ) {
                    request.UnloadAsset();
                }
                requests_ = null;
            }
            if( gachaMain_ != null ) {
                GameObject.Destroy( gachaMain_.gameObject );
                gachaMain_ = null;
            }
        }

    }
} // namespace
