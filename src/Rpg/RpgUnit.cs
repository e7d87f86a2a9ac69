/*
 * Represents one battle unit and owns its helpers: parameters, state machine, activity, condition
 * control, lockon marker and gauges. Creation takes two steps. Initialize builds the parameter and
 * logic objects from the base parameters of a unit id. SetupComponent then loads the weapon data,
 * instantiates the model, and attaches marker, gauges and, for the local user's operated unit, an
 * arrow. Update does nothing until SetupComponent has finished. After that it advances activity,
 * state machine, conditions and marker each frame, and syncs the gear-burst and cooldown buttons
 * for the local operated unit.
 */
using System;
using UnityEngine;
using DRAROTEC;

namespace Rpg
{
	/// <summary>
	/// ユニットクラス
	/// </summary>
	public class RpgUnit
	{
		/// <summary>
		/// Id passed to Initialize; it selects the base parameters, and in createComponent_ it also
		/// picks the enemy scale.
		/// </summary>
		int unitId_;
		
		RpgUnitStateMachine stateMachine_;
		RpgUnitComponent component_;
		RpgUnitParam param_;
		RpgUnitLockonMarker lockonMarker_;
		RpgUnitActivity activity_;
		RpgUnitConditionControl conditionControl_;
		RpgUnitGauges gauges_;
		GameObject goArrow_;

		/// <summary>
		/// Set only at the very end of SetupComponent, once every helper exists, so Update never
		/// touches a component, marker or gauges that are still null; if component creation fails,
		/// SetupComponent returns early and the flag stays false.
		/// </summary>
		bool isSetup_ = false;

		public RpgUnit()
		{
		}

		/// <summary>
		/// The component.
		/// </summary>
		public RpgUnitComponent component
		{
			set { component_ = value; }
			get { return component_; }
		}

		/// <summary>
		/// ステート管理.
		/// </summary>
		public RpgUnitStateMachine stateMachine { get { return stateMachine_; } }

		/// <summary>
		/// パラメータ.
		/// </summary>
		public RpgUnitParam param { get { return param_; } }

		/// <summary>
		/// ロックオンマーカ.
		/// </summary>
		public RpgUnitLockonMarker lockonMarker { get { return lockonMarker_; } }

		/// <summary>
		/// ユニット活動管理
		/// </summary>
		public RpgUnitActivity activity { get { return activity_; } }

		/// <summary>
		/// 状態管理.
		/// </summary>
		public RpgUnitConditionControl conditionControl { get { return conditionControl_; } }

		/// <summary>
		/// ゲージ管理.
		/// </summary>
		public RpgUnitGauges gauges { get { return gauges_; } }

		/// <summary>
		/// UnitId.
		/// </summary>
		public int unitId { get { return unitId_; } }

		/// <summary>
		/// 操作ユニットかどうか.
		/// </summary>
		public bool isOperation
		{
			// operationType is set in RpgUnitParam.InitializeParam: units whose id matches a
			// player slot in the game-begin packet are Operation, all others AI.
			get { return param.operationType == RpgUnitOperationType.Operation; }
		}

		/// <summary>
		/// AIユニットかどうか.
		/// </summary>
		public bool isAI
		{
			get { return param.operationType == RpgUnitOperationType.AI; }
		}

		/// <summary>
		/// 自分が操作する操作ユニットかどうか.
		/// </summary>
		public bool isMyOperation
		{
			get { return isOperation && isResponsibility; }
		}

		/// <summary>
		/// 自分が操作するAIユニットかどうか.
		/// </summary>
		public bool isMyAI
		{
			get { return isAI && isResponsibility; }
		}
		
		/// <summary>
		/// 自分が操作するユニットかどうか.
		/// </summary>
		public bool isResponsibility
		{
			// Compares the spid assigned to this unit with the local user's; AI units carry the
			// host player's spid, so they count as the local user's only on the client whose spid
			// equals it.
			get { return param.userSpid == RpgParamManager.myUserSpid; }
		}
		
		/// <summary>
		/// 指定したUnitIdのユニットを生成します.
		/// </summary>
		/// <param name="unitId">Unit identifier.</param>
		public void Initialize(int unitId)
		{
			// Must run before SetupComponent, which depends on param_ being created here, as do
			// all the properties that read param.
			unitId_ = unitId;
				
			// ベースパラメータを取得
			RpgUnitBaseParam baseParam = RpgParamManager.GetBaseParam(unitId_);

			// The RpgUnitParam constructor already fills life, operation type and owning user from
			// the base parameters and the game-begin packet.
			param_ = new RpgUnitParam(this, baseParam);

			stateMachine_ = new RpgUnitStateMachine(this);
			activity_ = new RpgUnitActivity(this);
			conditionControl_ = new RpgUnitConditionControl(this);
		}

		/// <summary>
		/// ユニットを生成します.
		/// </summary>
		public void SetupComponent()
		{
			// パラメータのセットアップ
			param_.SetupParam();

			// モデルを生成
			component_ = createComponent_(param);
			// On failure the lockon marker, gauges and isSetup_ are left unset, so Update stays a
			// no-op for this unit.
			if (!SysDebug.VerifyNotNull(component_, "Component Create Fail")) return;
			// Component initialization reads this unit's param for unit type and motion names, so
			// it must follow SetupParam.
			component_.Initialize(this);
		
			// ロックオンマーカ
			lockonMarker_ = new RpgUnitLockonMarker();
			// The marker builds its entries from the component's interactions, so it has to follow
			// component creation.
			lockonMarker_.Initialize(this);

			// ゲージ管理
			gauges_ = new RpgUnitGauges(this);
			// Enemies and all other units pass different flag sets to Setup; what each flag
			// enables is decided inside RpgUnitGauges.
			if (param.type == RpgUnitType.Enemy)
			{
				gauges.Setup(component.trsGauge, true, true, false);
			}
			else
			{
				gauges.Setup(component.trsGauge, true, false, true);
			}

			// 操作ユニットなら操作対象を示す矢印を表示
			if (isMyOperation)
			{
				// The arrow is created on the main UI panel at the model's position, with the
				// fixed offset vector given as the last argument.
				goArrow_ = SysUIPanelManager.Instantiate3d(
					SysUIPanelId.Main, 
					RpgResourceManager.GetPrefab(RpgResourceType.UI, RpgResourceUI.PlayerP), 
					component.transform.position,
					new Vector3(-80f, 40f, 0f));
				
				// Destroy with a delay removes the arrow two seconds later; Destroy below removes
				// it sooner if the unit ends first.
				UnityEngine.Object.Destroy(goArrow_, 2f);
			}

			isSetup_ = true;
		}

		/// <summary>
		/// ユニットモデル生成
		/// </summary>
		/// <param name="param">Unit parameter.</param>
		RpgUnitComponent createComponent_(RpgUnitParam param)
		{
			// Stays null when the type is neither Enemy nor Player, and null is returned early
			// when a needed prefab is missing.
			RpgUnitComponent comp = null;

			if (param.type == RpgUnitType.Enemy)
			{
				GameObject prefab = RpgResourceManager.GetPrefab(RpgResourceType.Enemy, param.armorId);
				if (!SysDebug.VerifyNotNull(prefab)) return null;

				// unitPosition chooses the placement anchor; the model becomes its child, and the
				// anchor itself, not the model, is scaled.
				Transform trs = RpgModelPlacement.GetTrsEnemy(param.unitPosition);

				GameObject go = prefab.InstantiateAsChild(trs);
				comp = go.GetComponent<RpgUnitComponent>();

				// The unit id picks one of two scales: the zako unit id gets zakoScale, and every
				// other enemy gets bossScale.
				if (unitId == RpgPrototypeParam.zakoUnitId)
				{
					trs.SetLocalScale(RpgPrototypeParam.zakoScale, RpgPrototypeParam.zakoScale, RpgPrototypeParam.zakoScale);
				}
				else
				{
					trs.SetLocalScale(RpgPrototypeParam.bossScale, RpgPrototypeParam.bossScale, RpgPrototypeParam.bossScale);
				}
			}
			else if (param.type == RpgUnitType.Player)
			{
				GameObject prefab = RpgResourceManager.GetPrefab(RpgResourceType.Player, param.armorId);
				if (!SysDebug.VerifyNotNull(prefab)) return null;
				
				Transform trs = RpgModelPlacement.GetTrsPlayer(param.unitPosition);

				GameObject go = prefab.InstantiateAsChild(trs);
				comp = go.GetComponent<RpgUnitComponent>();
				if (!SysDebug.VerifyNotNull(comp)) return null;

				// モデル用武器
				RpgWeaponParam weaponParam = RpgParamManager.GetWeaponParam(param.weaponId);
				// Each weapon model entry attaches one weapon prefab under the named node of the
				// player model; entries whose node is not found are skipped after the debug check.
				if (weaponParam != null)
				{
					foreach (RpgWeaponModelParam modelParam in weaponParam.modelParams)
					{
						Transform node = go.transform.FindRecursive(modelParam.nodeName);
						if (SysDebug.VerifyNotNull(node))
						{
							GameObject prefWeapon = RpgResourceManager.GetPrefab(RpgResourceType.Weapon, modelParam.weaponModelId);
							// Placed at the node's local origin with identity rotation and the
							// fixed scale given.
							prefWeapon.InstantiateAsChild(node, Vector3.zero, Quaternion.identity, new Vector3(10f, 10f, 10f));
						}
					}
				}
			}

			return comp;
		}

		/// <summary>
		/// 終了処理.
		/// </summary>
		public void Destroy()
		{
			// The null checks let Destroy run more than once, or after a failed setup; only the
			// gauges and the arrow are released here.
			if (gauges_ != null)
			{
				gauges_.Destroy();
				gauges_ = null;
			}

			if (goArrow_ != null)
			{
				GameObject.Destroy(goArrow_);
				goArrow_ = null;
			}
		}

		/// <summary>
		/// 更新処理.
		/// </summary>
		public void Update()
		{
			// 初期化が終わってなかったら更新しない（コンポーネント参照できない etc.)
			if (!isSetup_) return;

			// The activity steps run before stateMachine_.Update, so a transition chosen this
			// frame is processed by the state machine in the same frame.
			activity_.SolveOperation();
			activity_.CancelDisableActivities();
			activity_.TransitionState();
			stateMachine_.Update();
			conditionControl_.Update();

			lockonMarker_.Update();
			updateGearBurst_();
			updateCooldown_();
		}

		void updateGearBurst_()
		{
			// The gauge display follows burstGauge for every unit; the button updates below apply
			// only to the local operated unit.
			gauges.rateGearBurst = param.burstGauge;

			// 以下、自分が操作するキャラのみ処理
			if (!isMyOperation) return;

			// burst可能状態？
			if (RpgDebugFlag.GetFlag(RpgDebugFlagType.HunterMax) || Rpg.Battle.TutorialFlag.GetFlag(Rpg.Battle.TutorialFlagType.HunterMax))
			{
				// Either the HunterMax debug flag or the HunterMax tutorial flag keeps the gauge
				// full, so the burst button stays enabled.
				param.burstGauge = 1.0f;
			}
			// The burstGauge setter clamps to [0, 1], so reaching 1.0 means full.
			bool canBurst = param.burstGauge >= 1.0f;

			// ギアボタンの状態を更新
			RpgUIManager.ctrlButton.GetButton(RpgIfButtonType.GearBurst, 1).isEnable = canBurst;
			// Only gear-burst button 1 can ever be enabled; buttons 2 to 4 are forced off every
			// frame.
			RpgUIManager.ctrlButton.GetButton(RpgIfButtonType.GearBurst, 2).isEnable = false;
			RpgUIManager.ctrlButton.GetButton(RpgIfButtonType.GearBurst, 3).isEnable = false;
			RpgUIManager.ctrlButton.GetButton(RpgIfButtonType.GearBurst, 4).isEnable = false;
		}
		
		void updateCooldown_()
		{
			// Counts down by frame time and stops at zero; the upper bound is the current value,
			// so the clamp never raises it. Example: 0.5 with deltaTime 0.7 gives 0.
			param.cooldownTime = Mathf.Clamp(param.cooldownTime - Time.deltaTime, 0f, param.cooldownTime);

			// 以下、自分が操作するキャラのみ処理
			if (!isMyOperation) return;

			// The button is enabled only once cooldown reaches exactly 0, which the clamp above
			// produces; progress is the remaining fraction, e.g. 1.0 left of a 2.0 span gives 0.5.
			RpgUIManager.ctrlButton.GetButton(RpgIfButtonType.Attack, 2).isEnable = (param.cooldownTime == 0f);
			RpgUIManager.ctrlButton.GetButton(RpgIfButtonType.Attack, 2).progress = (param.cooldownTime / param.cooldownSpan);
		}
		
		/// <summary>
		/// 状態を出力.
		/// </summary>
		public string Dump()
		{
			// Three lines: unit id, state type and activity type; it reads stateMachine and
			// activity, so it needs Initialize to have run.
			return string.Format(
				"UnitId   : {0}\n" +
				"State    : {1}\n" +
				"Activity : {2}",
				unitId,
				stateMachine.stateType,
				activity.type
				);
		}
		
	}
}
