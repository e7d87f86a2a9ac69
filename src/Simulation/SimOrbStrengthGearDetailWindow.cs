/*
 * Shows the detail screen for one gear item in the orb flow, in one of two modes chosen at
 * construction. In strengthen mode, each filled orb slot gets strengthen and detail buttons. In
 * evolve mode, only slots whose orb has an evolution target and enough level get evolve and detail
 * buttons. OnInitialize creates the view, cmdCreate builds and fills it one phase per call, and
 * cmdShow reloads the gear data when the window is returned to. cmdInput registers the button
 * handlers and waits until a handler or SimUIManager supplies a SimWindowInputResult, then removes
 * the handlers and ends with that result.
 */
using UnityEngine;
using DRAROTEC;

/// <summary>
/// 装備詳細ウインドウ
/// </summary>
namespace Simulation
{
    /// <summary>
    /// 装備詳細.
    /// </summary>
	public class SimOrbStrengthGearDetailWindow : SimWindowBase
	{
        /// <summary>
        /// 装備詳細ビュー
        /// </summary>
        private SimGearDetailView view_ = null;

        /// <summary>
        /// ウインドウの入力結果
        /// </summary>
        private SimWindowInputResult inputResult_ = null;

        /// <summary>
        /// レスポンス待ちコマンド
        /// </summary>
		private DRAROTEC.SysCommandRequest cmdRequest_ = null;

        /// <summary>
        /// 装備情報
        /// </summary>
        private SimJsonGearData gearData_;

        /// <summary>
        /// 変形元武器装備率
        /// </summary>
        private SimJsonGearData initGearData_;

        /// <summary>
        /// 装備リクエスト
        /// </summary>
        private SimSeqHttpRequestOrbTryEquip requestTryEquip_ = null;

        /// <summary>
        /// 装備解除リクエスト
        /// </summary>
        private SimSeqHttpRequestOrbRemove requestRemove_ = null;

        /// <summary>
        /// 性別
        /// </summary>
        private int gender_;

        /// <summary>
        /// ギアNo
        /// </summary>
        private int gearNo_;

        /// <summary>
        /// 武器Id
        /// </summary>
        private int weaponId_;

        /// <summary>
        /// 進化状態か
        /// </summary>
        private bool isEvolve_;

        /// <summary>
        /// ユニークIｄ保管用
        /// </summary>
        long gearUniqueId_;

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		/// <param name="gearData">装備データ</param>
		/// <param name="weaponId">武器ID.</param>
		/// <param name="gender">性別.</param>
        /// <param name="isEvolve">進化状態か</param>
		public SimOrbStrengthGearDetailWindow (
            SimJsonGearData          gearData,
			int			             weaponId,
			int			             gender,
            bool                     isEvolve = false
			)
        {
            // The gear data passed in is used only for the first setup; cmdShow replaces it with a
            // fresh copy from SimParamManager when coming back from another window.
            this.gearData_ = gearData;
			this.weaponId_ = weaponId;
			this.gender_ = gender;
			// Clears the shared SimParamManager.isOrbEquip flag each time this window is
			// constructed.
			SimParamManager.isOrbEquip = false;
            // isEvolve_ decides which of OrbButtonSetup and OrbEvolveButtonSetup does any work,
            // and which ticker message cmdShow sets up.
            isEvolve_ = isEvolve;
		}

        /// <summary>
        /// 初期化.
        /// </summary>
        public override SimViewBase OnInitialize()
        {
            // The base data's type picks the title key: a type of 110 or more uses
            // "title_detail_weapon", so a type of 109 gets "title_detail_guard".
            SimJsonGearBaseData baseData = SimBaseDataUtil.GetBaseData(this.gearData_);

            // Menu title
            this.menuTitle = DRAROTEC.SysTextData.GetText(baseData.type >= 110 ? "title_detail_weapon" : "title_detail_guard");

            // create view
            this.view_ = new SimGearDetailView();

            // The view is only constructed here; its parts such as gearProfile and gearTitle are
            // used from cmdCreate phase 2 onward.
            return this.view_;
        }

        /// <summary>
        /// View する情報の生成
        /// </summary>
        public override void cmdCreate ()
		{
			// Each call handles the current phase and then advances it; phase 0 does nothing but
			// advance.
			switch (phase) {
			case 0:				// 初期化
				++phase;
				break;

			case 1:				// View の生成
				// The view's own cmdCreate is handed to WaitCommand before phase 2, because phase
				// 2 reads gearTitle, gearProfile and the orb plates that the view builds.
				this.WaitCommand (this.view_, this.view_.cmdCreate);
				++phase;
				break;

			case 2:
                this.view_.Setup(this.gearData_, this.weaponId_, this.gender_, -1);
                // The unique id is stored so that cmdShow can find this same gear in
                // SimParamManager.jsonEquipDatas after another window has changed it.
                this.gearUniqueId_ = this.gearData_.uniqueId;
				this.goMenuTitle = this.view_.gearTitle.gameObject;

				// 不要なパーツ非表示
                this.view_.gearProfile.buttonFavorite.isDisplay = false;
				this.view_.gearProfile.buttonAwake.isDisplay = false;
                this.view_.gearProfile.buttonStrengthen.isDisplay = false;
                this.view_.gearProfile.buttonEvolve.isDisplay = false;
                this.view_.gearProfile.buttonOrbOk.isDisplay = false;
                this.view_.gearProfile.buttonSkillMatch.isDisplay = false;
                this.view_.gearProfile.buttonOrbEquip.isDisplay = false;
                this.view_.gearProfile.buttonOrbSlotStrength.isDisplay = false;

                //護石の装備、解除、強化ボタンのセットアップ
                this.OrbButtonSetup();

                //護石の封穴解放ボタンのセットアップ
                this.OrbEvolveButtonSetup();

                //SlotInfoの表示
                this.view_.gearProfile.SwitchDisplyOrbSlot(true);

				// Both setup calls above run in either mode. Each returns at once unless isEvolve_
				// matches its own mode, so exactly one of them configures the orb plate buttons.
				this.Done ();
				break;
			}
		}

        /// <summary>
        /// View 表示サイクル生成
        /// </summary>
        public override void cmdShow ()
		{
			// args[0] holds the change type as a boxed int and is cast through int. Only Back
			// reloads the data; other change types reuse what cmdCreate set up.
			SimWindowChangeType type = (SimWindowChangeType)(int)( this.args[0] );
			if (type == SimWindowChangeType.Back)
            {
                //遷移先から戻ってきた場合データを再取得
                this.gearData_ = SimParamManager.jsonEquipDatas.gear.Find(p => p.uniqueId == this.gearUniqueId_);
                this.view_.Setup(this.gearData_, this.weaponId_, this.gender_, -1);
                //ボタン生成
                this.OrbButtonSetup();
                // Both setups run again because orb levels may have changed. A strengthen button
                // becomes disabled at max level, and an evolve button can appear once the level
                // reaches needLevel.
                this.OrbEvolveButtonSetup();

                // テクスト表示
                this.view_.gearProfile.SwitchDisplyOrbSlot(true);
            }
            if (isEvolve_)
            {
                SimUIManager.ticker.Setup(10125);
            }
            else
            {
                SimUIManager.ticker.Setup(10073);
            }
			// The base show command runs with the same change type argument before this command
			// completes.
			this.SelfCommand (base.cmdShow, this.args[0]);
			this.Done();
		}

		/// <summary>
		/// ユーザからの入力待ち（Update 関数から呼ばれる）
		/// </summary>
		public override void cmdInput ()
		{
			// Phase 0 prepares one input cycle and phase 1 polls for a result on every call.
			switch (phase) {
			case 0:				// 初期化
				// inputResult_ must be cleared here because phase 1 finishes as soon as it is
				// non-null. A result left from the previous cycle, for example before opening a
				// dialog, would end the wait at once.
				this.phase = 0;
				this.inputResult_ = null;
				this.cmdRequest_ = null;

				// Handlers are added once per cycle and removed in phase 1 before Done. Adding
				// them again without removing them would make each press fire the C# event handler
				// twice.
				this.addCallback_ ();
				SimUIManager.BeginAcceptButtonPress ();


                // モデル位置設定
                view_.gearModel.SetDisplayHunterModel(! view_.modelSubSwitch.isSelectGear);
                // The hunter model is shown when the sub switch is not on gear. The monster model,
                // which may be absent, is shown in the opposite case, the same rule that
                // OnPressModelSwitch applies.
                if (view_.monsterModel != null)
                {
                    view_.monsterModel.gameObject.SetActive(view_.modelSubSwitch.isSelectGear);
                }
				++phase;
				break;

			case 1:			// ユーザからの入力待ち
				// ユーザからの入力が無い場合
				if (this.inputResult_ == null) {
					// A result comes either from a handler in this class, which sets inputResult_
					// directly, or from SimUIManager.inputResult. While both are null the method
					// returns and is polled again.
					this.inputResult_ = SimUIManager.inputResult;

					// 入力待ち
					if (this.inputResult_ == null) {
						return;
					}
				}
				
				// ボタン入力を受け付けない
				this.removeCallback_ ();
				// Handlers are removed and button acceptance ends before Done, so a late press
				// cannot replace the result that has already been handed on.
				SimUIManager.EndAcceptButtonPress ();

				// Input done
				this.Done (this.inputResult_);
				break;
			}
		}

        #region 

        /// <summary>
        /// 開始時イベント登録
        /// </summary>
        private void addCallback_()
        {
            //操作系イベント
            view_.gearProfile.buttonZoom.onPressOn += OnPressZoom;

            // モデル切替え
            view_.modelSubSwitch.switchButton.onPressOn += OnPressModelSwitch;

            // 潜在能力画面表示
            view_.gearProfile.potentialButton.button.onPressOn += this.OnPressPotential;

            // 詳細画面表示
            view_.gearProfile.buttonDetailAbility.onPressOn += OnPressDetailAbility;
            view_.gearProfile.buttonDetailBurst.onPressOn += OnPressDetailBurst;

            // スキル発動可能性ボタン
            view_.buttonSkillMatch.onPressOn += OnPressSkillMatch;

            // 刃磨き状態表示
            view_.gearProfile.buttonRod.onPressOn += OnPressRodInfo;

            // 補正追加情報表示
            view_.gearProfile.buttonAffect.onPressOn += OnPressAffectExInfo;

            // 護石状態表示
            view_.gearProfile.buttonOrbSlot.onPressOn += OnPressOrbSlot;
            view_.gearProfile.buttonOrbSlotClose.onPressOn += OnPressOrbSlotClose;

            // 護石選択ボタンとイベント結びつけ
            for (int i = 0; i < gearData_.orb.Length; i++)
            {
                // buttonNo is set to the slot index. The handlers then use it to index
                // gearData_.orb and orbPlates, so the view must have at least orb.Length plates.
                view_.gearProfile.orbPlates.orbPlates[i].buttonDetail.buttonNo = i;
                view_.gearProfile.orbPlates.orbPlates[i].buttonDetail.onLongTap += OnPressDetail;

                // Strengthen, evolve and mini-plate handlers are attached only to plates that have
                // an orbIcon. removeCallback_ checks the same condition, so every add has a
                // matching removal.
                if (view_.gearProfile.orbPlates.orbPlates[i].orbIcon != null)
                {
                    view_.gearProfile.orbPlates.orbPlates[i].orbIcon.button.buttonNo = i;
                    view_.gearProfile.orbPlates.orbPlates[i].orbIcon.button.onLongTap += OnPressDetail;

                    view_.gearProfile.orbPlates.orbPlates[i].buttonStrength.buttonNo = i;
                    view_.gearProfile.orbPlates.orbPlates[i].buttonStrength.onPressOn += OnPressStrength;

                    view_.gearProfile.orbPlates.orbPlates[i].buttonEvolve.buttonNo = i;
                    view_.gearProfile.orbPlates.orbPlates[i].buttonEvolve.onPressOn += OnPressEvolve;

                    view_.gearProfile.miniOrbPlates.orbPlates[i].orbIcon.button.buttonNo = i;
                    view_.gearProfile.miniOrbPlates.orbPlates[i].orbIcon.button.onLongTap += OnPressDetail;
                }
            }

            // 潜在能力開放部
            foreach (SimUIPotentialPlate.PotentialInfo info in view_.gearProfile.potentialPlate.potentialInfos)
            {
                // OnPressPotentialDetail uses the buttonNo it receives as an index into this same
                // potentialInfos list. The rod and affect handlers below do the same with their
                // lists.
                info._button.onPressOn += OnPressPotentialDetail;
            }

            // 刃磨き情報開放部
            foreach (SimUIRodPlate.RodInfo info in view_.gearProfile.rodPlate.rodInfos)
            {
                info._button.onPressOn += OnPressRodDetail;
            }

            // 補正追加情報開放部
            foreach (SimUIAffectExPlate.AffectExInfo info in view_.gearProfile.affectPlate.affectInfos)
            {
                info._button.onPressOn += OnPressAffectExDetail;
            }
        }

        /// <summary>
        /// 終了時イベント削除
        /// </summary>
        private void removeCallback_()
        {
            //操作系イベント
            view_.gearProfile.buttonZoom.onPressOn -= OnPressZoom;

            //モデル切替え
            view_.modelSubSwitch.switchButton.onPressOn -= OnPressModelSwitch;

            // 潜在能力表示
            view_.gearProfile.potentialButton.button.onPressOn -= this.OnPressPotential;

            // 詳細画面表示
            view_.gearProfile.buttonDetailAbility.onPressOn -= OnPressDetailAbility;
            view_.gearProfile.buttonDetailBurst.onPressOn -= OnPressDetailBurst;

            // スキル発動可能性ボタン
            view_.buttonSkillMatch.onPressOn -= OnPressSkillMatch;

            // 刃磨き状態表示
            view_.gearProfile.buttonRod.onPressOn -= OnPressRodInfo;

            // 補正追加情報表示
            view_.gearProfile.buttonAffect.onPressOn -= OnPressAffectExInfo;

        	// 護石状態表示
			view_.gearProfile.buttonOrbSlot.onPressOn -= OnPressOrbSlot;
			view_.gearProfile.buttonOrbSlotClose.onPressOn -= OnPressOrbSlotClose;
        	
        	//護石開放部解除
			for (int i = 0; i < gearData_.orb.Length; i++) {
                // This loop mirrors the add loop, including the orbIcon check. Removing a delegate
                // that is not subscribed leaves a C# event unchanged.
                view_.gearProfile.orbPlates.orbPlates[i].buttonDetail.onLongTap -= OnPressDetail;

        		if (view_.gearProfile.orbPlates.orbPlates[i].orbIcon != null)
        		{
        			view_.gearProfile.orbPlates.orbPlates[i].orbIcon.button.onLongTap -= OnPressDetail;

                    view_.gearProfile.orbPlates.orbPlates[i].buttonStrength.onPressOn -= OnPressStrength;

                    view_.gearProfile.orbPlates.orbPlates[i].buttonEvolve.onPressOn -= OnPressEvolve;


                    view_.gearProfile.miniOrbPlates.orbPlates[i].orbIcon.button.onLongTap -= OnPressDetail;
        		}
        	}
        	
        	// 潜在能力開放部
        	foreach(SimUIPotentialPlate.PotentialInfo info in view_.gearProfile.potentialPlate.potentialInfos)
        	{
        		info._button.onPressOn -= OnPressPotentialDetail;
        	}
        	
        	// 刃磨き情報開放部
        	foreach(SimUIRodPlate.RodInfo info in view_.gearProfile.rodPlate.rodInfos)
        	{
        		info._button.onPressOn -= OnPressRodDetail;
        	}

        	// 補正追加情報開放部
        	foreach(SimUIAffectExPlate.AffectExInfo info in view_.gearProfile.affectPlate.affectInfos)
        	{
        		info._button.onPressOn -= OnPressAffectExDetail;
        	}
        }

        /// <summary>
        /// 護石ボタンクリック
        /// </summary>
        private void OnPressDetail(int buttonNo)
        {
        	// Long taps on the slot's detail button, its orb icon and the matching mini-plate icon
        	// all arrive here with the slot index. They open a dialog for the orb held by that
        	// full-size plate's icon.
        	inputResult_ = new SimWindowInputResult(){
        		changeType = SimWindowChangeType.Open,
        		nextWindow = new SimOrbProfileDialogWindow(view_.gearProfile.orbPlates.orbPlates[buttonNo].orbIcon.orbData)

        	};
        }

        /// <summary>
        /// ズームボタンクリック
        /// </summary>
        private void OnPressZoom(int buttonNo)
        {
            // Taps are ignored while the zoom animation plays, so an opposite play cannot start
            // partway through.
            if (view_.gearProfile.zoomAnimation.isPlaying)
            {
                return;
            }

            // タッチしたエリアより拡縮方向を決定する
            if (buttonNo == 0)
            {
                //ズームパネル設定
                view_.gearProfile.SetupZoom(false);

                // 正再生
                view_.gearProfile.zoomAnimation.PlayForward();
                // Button 0 plays forward and any other number plays in reverse. The profile and
                // model animations always start together, so they stay in step.
                view_.gearModel.zoomAnimation.PlayForward();

				// 回転方向を変更
				view_.gearModel.ChangeFlip(false);
            }
            else
            {
                //ズームパネル設定
                view_.gearProfile.SetupZoom(true);

                // 逆再生
                view_.gearProfile.zoomAnimation.PlayReverse();
                view_.gearModel.zoomAnimation.PlayReverse();

				// 回転方向を変更
				view_.gearModel.ChangeFlip(true);
            }
        }

        /// <summary>
        /// 護石ボタンの装備解除設定
        /// </summary>
        private void OrbButtonSetup()
        {
            // This method applies to strengthen mode only; evolve mode is handled by
            // OrbEvolveButtonSetup.
            if (isEvolve_)
            {
                return;
            }

            // i counts alongside the foreach so that plate i matches gearData_.orb[i].
            int i = 0;
            foreach (SimJsonOrbData orb in gearData_.orb)
            {
                // Equip and remove buttons are hidden on every slot in this window.
                view_.gearProfile.orbPlates.orbPlates[i].buttonEquip.gameObject.SetActive(false);
                view_.gearProfile.orbPlates.orbPlates[i].buttonRemove.gameObject.SetActive(false);

                // A slot whose orb id is 0 gets neither a strengthen button nor a detail button.
                if (orb.id != 0)
                {
                    view_.gearProfile.orbPlates.orbPlates[i].buttonStrength.gameObject.SetActive(true);
                    view_.gearProfile.orbPlates.orbPlates[i].buttonDetail.gameObject.SetActive(true);
                    // レベルマックス時はボタンを選択不可に
                    if (orb.level >= SimBaseDataUtil.GetBaseData(orb).level.Length)
                    {
                        // The strengthen button is disabled once the level reaches the length of
                        // the base level table. For example, with 10 entries, level 10 disables it
                        // and level 9 leaves it as it was.
                        view_.gearProfile.orbPlates.orbPlates[i].buttonStrength.isEnable = false;
                    }
                }
                else
                {
                    view_.gearProfile.orbPlates.orbPlates[i].buttonStrength.gameObject.SetActive(false);
                    view_.gearProfile.orbPlates.orbPlates[i].buttonDetail.gameObject.SetActive(false);
                }
                i++;
            }
        }

        /// <summary>
        /// The evolve-mode counterpart of OrbButtonSetup. Empty slots have their evolve and detail
        /// buttons hidden, and filled slots have them shown only when the orb can evolve and is
        /// high enough in level.
        /// </summary>
        private void OrbEvolveButtonSetup()
        {
            //進化状態でないなら抜ける
            if (!isEvolve_)
            {
                return;
            }
            for (int i = 0; i < gearData_.orb.Length; i++)
            {
                view_.gearProfile.orbPlates.orbPlates[i].buttonEquip.gameObject.SetActive(false);
                view_.gearProfile.orbPlates.orbPlates[i].buttonRemove.gameObject.SetActive(false);

                // 護石の装備がない場合
                if (gearData_.orb[i].id == 0)
                {
                    view_.gearProfile.orbPlates.orbPlates[i].buttonEvolve.gameObject.SetActive(false);
                    view_.gearProfile.orbPlates.orbPlates[i].buttonDetail.gameObject.SetActive(false);
                }
                // 護石の装備がある場合
                else
                {
                    SimJsonOrbBaseData orbBaseData = SimBaseDataUtil.GetBaseData(gearData_.orb[i]);

                    //護石のevolutionデータが空なら抜ける
                    if (orbBaseData.evolution == null)
                    {
                        // The loop moves to the next slot without touching the evolve or detail
                        // button when the orb has no evolution data.
                        continue;
                    }

                    //護石の進化先がないなら抜ける
                    if (orbBaseData.evolution.orbId == 0)
                    {
                        // An evolution target orbId of 0 is handled like missing evolution data.
                        continue;
                    }

                    // 護石の装備がありレベルが足りている場合
                    if (gearData_.orb[i].level >= SimBaseDataUtil.GetBaseData(gearData_.orb[i]).evolution.needLevel)
                    {
                        // For example, with needLevel 5, an orb at level 5 or above gets both
                        // buttons shown, while at level 4 this branch sets nothing.
                        view_.gearProfile.orbPlates.orbPlates[i].buttonEvolve.gameObject.SetActive(true);
                        view_.gearProfile.orbPlates.orbPlates[i].buttonDetail.gameObject.SetActive(true);
                    }

                }
            }
        }


        /// <summary>
        /// モデル切替ボタンクリック
        /// </summary>
        private void OnPressModelSwitch(int buttonNo)
        {
            // モデル切り替え
            view_.modelSubSwitch.SetButtonObject(! view_.modelSubSwitch.isSelectGear);

            // アタッチメントを変更
            view_.gearModel.InitRotation(false);
            // After isSelectGear is flipped, the models are set from its new value using the same
            // rule as cmdInput phase 0.
            view_.gearModel.SetDisplayHunterModel(!view_.modelSubSwitch.isSelectGear);
            view_.monsterModel.gameObject.SetActive(view_.modelSubSwitch.isSelectGear);
        }

        /// <summary>
        /// <para>護石：強化ボタンクリック</para>
        /// </summary>
        /// <param name="buttonNo">ボタン識別番号.</param>
       	private void OnPressStrength(int buttonNo)
        {
        	// This uses Next rather than Open. The Back path in cmdShow then reloads gearData_ by
        	// unique id and rebuilds the orb buttons.
        	inputResult_ = new SimWindowInputResult(){
        		changeType = SimWindowChangeType.Next,
        		nextWindow = new SimOrbStrengthWindow(this.gearData_.orb[buttonNo], true, true)
        	};
        }

        /// <summary>
        /// <para>護石：進化ボタンクリック</para>
        /// </summary>
        /// <param name="buttonNo">ボタン識別番号.</param>
        private void OnPressEvolve(int buttonNo)
        {
            // Like OnPressStrength, this uses Next so that the Back path refreshes the gear data
            // afterwards.
            inputResult_ = new SimWindowInputResult()
            {
                changeType = SimWindowChangeType.Next,
                nextWindow = new SimOrbEvolutionWindow(this.gearData_.orb[buttonNo], true, true)
            };
        }

        /// <summary>
        /// 潜在能力ボタンクリック
        /// </summary>
        private void OnPressPotential(int buttonNo)
        {
            // The potential, rod and affect buttons each hide the other two panels before showing
            // their own, so one of the three is in view.
            view_.gearProfile.SwitchDisplyRodInfo(false);
            view_.gearProfile.SwitchDisplyExAffect(false);
            view_.gearProfile.SwitchDisplyParameter(this.gearData_);
        }

        /// <summary>
        /// 潜在能力ボタンクリック
        /// </summary>
        private void OnPressPotentialDetail(int buttonNo)
        {
            // buttonNo indexes the potentialInfos list whose buttons were wired in addCallback_.
            inputResult_ = new SimWindowInputResult(){
                changeType = SimWindowChangeType.Open,
                nextWindow = new SimPotentialDialogWindow(view_.gearProfile.potentialPlate.potentialInfos[buttonNo]._potentialBase)
            };
        }

        /// <summary>
        /// 詳細画面（回避）ボタンクリック
        /// </summary>
        private void OnPressDetailAbility(int buttonNo)
        {
            // The ability and burst buttons open the same dialog type; the bool is true for
            // ability here and false for burst.
            inputResult_ = new SimWindowInputResult(){
                changeType = SimWindowChangeType.Open,
                nextWindow = new SimGearDetailDialogWindow(this.gearData_, true)
            };
        }


        /// <summary>
        /// 詳細画面（攻撃）ボタンクリック
        /// </summary>
        private void OnPressDetailBurst(int buttonNo)
        {
            inputResult_ = new SimWindowInputResult(){
                changeType = SimWindowChangeType.Open,
                nextWindow = new SimGearDetailDialogWindow(this.gearData_, false)
            };
        }

        /// <summary>
        /// スキル発動状況ボタンクリック
        /// </summary>
        private void OnPressSkillMatch(int buttonNo)
        {
            // This runs as a sequence and does not set inputResult_, so cmdInput keeps waiting for
            // input afterwards.
            WaitSequence (new SimMonsterSkillPossibilityDialog01 (this.gearData_.id));

        }

        /// <summary>
        /// 刃磨き状態ボタンクリック
        /// </summary>
        private void OnPressRodInfo(int buttonNo)
        {
            view_.gearProfile.SetSwitchDisplyParameter(this.gearData_, false);
            view_.gearProfile.SwitchDisplyExAffect(false);
            view_.gearProfile.SwitchDisplyRodInfo(true);
        }

        /// <summary>
        /// 刃磨きボタンクリック
        /// </summary>
        private void OnPressRodDetail(int buttonNo)
        {
            // The rod info entry for this gear id is found, and its buttonNo-th info is taken. A
            // null entry there opens nothing.
            SimJsonRodInfoData rodInfoData = SimParamManager.jsonGameBaseData.rodInfo.Find(p => p.gearId == this.gearData_.id).info[buttonNo];
            if (rodInfoData == null)
            {
                return;
            }

            inputResult_ = new SimWindowInputResult(){
                changeType = SimWindowChangeType.Open,
                nextWindow = new SimRodInfoDialogWindow(rodInfoData)
            };
        }

        #region Orb
        /// <summary>
        /// 護石スロットボタンクリック
        /// </summary>
        private void OnPressOrbSlot(int buttonNo)
        {
                // The slot panel is shown by default after cmdCreate and on every Back in cmdShow.
                // These two buttons let the user close and reopen it.
                view_.gearProfile.SwitchDisplyOrbSlot(true);
        }

        /// <summary>
        /// 護石スロットボタンクリック
        /// </summary>
        private void OnPressOrbSlotClose(int buttonNo)
        {
            view_.gearProfile.SwitchDisplyOrbSlot(false);
        }
        #endregion

        /// <summary>
        /// 補正追加情報ボタンクリック
        /// </summary>
        private void OnPressAffectExInfo(int buttonNo)
        {
            view_.gearProfile.SetSwitchDisplyParameter(this.gearData_, false);
            view_.gearProfile.SwitchDisplyRodInfo(false);
            view_.gearProfile.SwitchDisplyExAffect(true);
        }

        /// <summary>
        /// 補正追加情報ボタンクリック
        /// </summary>
        private void OnPressAffectExDetail(int buttonNo)
        {
            // The extra-affect data comes from the gear's base data and is indexed by buttonNo. A
            // null entry opens nothing.
            SimJsonGearAffectExInfoData affectExInfoData = SimBaseDataUtil.GetGearAffectExInfo(SimBaseDataUtil.GetBaseData(this.gearData_)).datas[buttonNo];
            if (affectExInfoData == null)
            {
                return;
            }
            
            inputResult_ = new SimWindowInputResult(){
                changeType = SimWindowChangeType.Open,
                nextWindow = new SimAffectExInfoDialogWindow(affectExInfoData)
            };
        }
        #endregion
	}
}
