/*
 * Runs the sword's charged attack and its limited-use magic potion. OnHoldingEnter starts the
 * charge loop and works out the duration of one grade. OnHolding raises AttackGrade each time that
 * duration passes, up to holdingMaxCount, and releases the attack when the grade is maxed, SP is
 * no longer pressed, or the local player (not in auto mode) lets go of the mouse button.
 * OnAttackEnter then adds a damage cap bonus at max grade and starts the magic sword for Holding
 * inputs. For the potion, OnInvokeMagicPotion checks the cool time and the use count.
 * UpdateInvokeCount and UpdateCoolTime keep invokedCount, coolTime, IsOpBlock and the button in
 * step, and OnUpdateBattle counts the cool time down.
 */
using System;
using UnityEngine;
using Rpg.Battle.Data;

namespace Rpg.Battle.State
{
	/// <summary>
	/// ソード:通常攻撃の状態クラス
	/// </summary>
	public partial class SwordAttackState : HunterAttackState
	{
		/// <summary>
		/// 溜め攻撃時間
		/// </summary>
		float attackTime;
		/// <summary>
		/// アクション開始時間
		/// </summary>
		float actionStartTime;
		/// <summary>
		/// 発動回数
		/// </summary>
		int invokedCount;
		/// <summary>
		/// 回数追加分
		/// </summary>
		int extraNum;
		/// <summary>
		/// クールタイム
		/// </summary>
		float coolTime;
		/// <summary>
		/// スペル回数制限付きモード
		/// </summary>
		bool isMagicDamage;
		/// <summary>
		/// ポーション回数制限付きモード
		/// </summary>
		bool isMagicPotion;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public SwordAttackState (BattleMaster battleMaster, Hunter hunter)
		{
			// These callbacks drive the potion's initial cool time and its countdown every battle
			// tick.
			hunter.onInitBattle += OnInitBattle;
			hunter.onUpdateBattle += OnUpdateBattle;
			// Spell mode and potion mode share one condition: outside the tutorial with a weapon
			// gimmick level above 0.
			isMagicDamage = isMagicPotion = TutorialUtil.IsTutorial () == false && hunter.Status.WeaponGimmickLevel > 0;
			// ポーションの発動回数追加分
			extraNum = hunter.Ability.Affect(battleMaster, hunter, null, (int)GearEffects.SWORD_POTION_NUM, (int)GearEffects.GIMMICK_NUM_UP);
			var exData = hunter.Status.Profile.customData as Simulation.SimJsonGearAffectExData;
			// マジックポーション有効時は専用ボタンを追加
			if (isMagicPotion && exData != null) {
				if (hunter.Status.IsMyOwn) {
					// UI
					var buttonPrefab = BattleResources.GetPrefab (BattleResources.UIModelPath ("MagicPotionButton"));
					if (buttonPrefab != null) {
						var buttonObject = GameObject.Instantiate (buttonPrefab) as GameObject;
						if (buttonObject != null) {
							// コントロールボタンを親に持たせる
							buttonObject.transform.SetParent (RpgUIManager.ctrlButton.transform, false);
							var button = buttonObject.GetComponent<Widget.MagicPotionButton> ();
							if (button != null) {
								RpgUIManager.ctrlButton.AddButtons (new RpgIfButton[]{ button });
								// 回数制限付きを開く
								button.OpenGimmick (true, exData.int_3);
							}
						}
					}
				}
				// The initial sync uses the field defaults, 0 uses and 0 cool time.
				UpdateInvokeCount (exData, hunter, invokedCount, coolTime, GetMagicPotionButton(hunter));
			}
		}

		/// <summary>
		/// 発動回数
		/// </summary>
		public int InvokedCount 
		{
			get {
				return invokedCount;
			}
		}

		/// <summary>
		/// 攻撃状態入力
		/// </summary>
		public override Action OnAttackEnter(BattleMaster battleMaster, Hunter hunter, Tuple<int, int> biAttackIndex)
		{
			var status = hunter.Status;
			var battleRules = BattleRules.Instance;
			// 連撃モーション取得
			var comboInfo = status.BiAttackData.GetCombo (biAttackIndex);
			var paramInfo = comboInfo != null ? status.BiAttackData.GetParam (comboInfo.actionType) : null;
			if (paramInfo == null) {
				hunter.SetState(battleMaster, "OnIdle");
				return null;
			}
			// ダメージ上限取得
			var damageCap = comboInfo.DamageCap;
			// The bonus applies only at exactly the maximum charge grade.
			if (status.AttackGrade == battleRules.holdingMaxCount) {
				var leaderMonster = battleMaster.LeaderMonster;
				hunter.Ability.AffectAny (battleMaster, hunter, leaderMonster, (int)GearEffects.LOCKED_ON_UNLIMITED_SLASH);
				damageCap = battleMaster.Judgment.AddDamageCap(damageCap, hunter.Ability.Affect(battleMaster, hunter, leaderMonster, (int)GearEffects.MAX_THROWING_STRENGTH, (int)GearEffects.LOCKED_ON_UNLIMITED_SLASH));
			}
			// 共通攻撃開始
			var returnAction = OnCommonAttackEnter(battleMaster, hunter, comboInfo, damageCap);
			// ビアタックモーション情報
			status.BiAttackIndex = biAttackIndex;
			// 魔法攻撃
			if (isMagicDamage && paramInfo.inputType == BiAttackData.InputType.Holding) {
				var exData = GearAffectUtils.GetMagicDamageBaseData (status.Profile.weaponBaseData, status.AttackGrade);
				if (exData != null) {
					// オプション情報
					var optionData = status.BiAttackData.GetOption (status.FirstComboCount);
					// マジックサーブル
					var spearNum = exData.int_2;
					GearBurstUtils.EntryMagicSwordTask (battleMaster, hunter, spearNum, optionData.extraParam1);
					// エフェクト
					(hunter.Effector as Effector.SwordEffector).EffMagicSword (battleMaster, hunter, exData.string_1);
					// 魔法剣発動回数増加
					status.MagicAttackNum++;
				}
			}
			return returnAction;
		}

		public Action OnHoldingEnter(BattleMaster battleMaster, Hunter hunter, Tuple<int, int> biAttackIndex)
		{
			var status = hunter.Status;
			// アクション中処理
			status.NowCapability = HunterStatus.Capability.AttackInput;
			// 連撃モーション取得
			var comboInfo = status.BiAttackData.GetCombo (biAttackIndex);
			var paramInfo = comboInfo != null ? status.BiAttackData.GetParam (comboInfo.actionType) : null;
			if (paramInfo == null) {
				hunter.SetState(battleMaster, "OnIdle");
				return null;
			}
			// ビアタックモーション情報
			status.BiAttackIndex = biAttackIndex;
			// 段階
			status.AttackGrade = 0;
			// 開始時間
			actionStartTime = Time.time;
			// オプション情報
			var optionData = status.BiAttackData.GetOption (status.FirstComboCount);
			// improved is read as a per-mille reduction. For example, optionParam 1.5 with
			// improved 200 gives 1.5 × 0.8 = 1.2 s per grade.
			var improved = hunter.Ability.Affect (battleMaster, hunter, null, (int)GearEffects.HOLD_TIME_DECREASE, (int)GearEffects.HOLD_TIME_DECREASE_RATE);
			// 一段階の最大時間
			attackTime = optionData.optionParam * ((1000 - improved) / 1000f);
			// モーション
			hunter.ChangeMotionCrossFade (battleMaster, "attack_07", 1f, 0.15f, WrapMode.Loop);
			(hunter.Effector as Effector.SwordEffector).EffCharge (battleMaster, hunter);
			// Exit action that ends the charge effect when the state is left.
			return delegate {
				(hunter.Effector as Effector.SwordEffector).EffEndCharge(battleMaster, hunter);
			};
		}

		/// <summary>
		/// 溜め攻撃入力
		/// </summary>
		public void OnHolding(BattleMaster battleMaster, Hunter hunter, Tuple<int, int> biAttackIndex)
		{
			var status = hunter.Status;
			var battleRules = BattleRules.Instance;
			// 時間
			if (status.AttackGrade < battleRules.holdingMaxCount && (Time.time - actionStartTime) > attackTime) {
				actionStartTime += attackTime;
				status.AttackGrade += 1;
				(hunter.Effector as Effector.SwordEffector).EffCharge (battleMaster, hunter);
			}
			// ボタン
			var battleContext = BattleContext.Instance;
			bool auto = battleContext.IsEnableAuto && battleContext.IsAutoMode;
			// The attack releases on max grade or a lost SP press. For the local, non-auto hunter
			// it also releases when mouse button 0 is up, unless the ForceHolding tutorial flag is
			// set.
			if (status.AttackGrade >= battleRules.holdingMaxCount ||
				status.IsSpPress == false ||
				status.IsMyOwn == true && auto == false && Input.GetMouseButton (0) == false && TutorialFlag.GetFlag(TutorialFlagType.ForceHolding) == false
				) {
				// The release action carries the reached grade and is issued right away.
				hunter.SetReleaseAction (status.AttackGrade);
				hunter.IssueAction (battleMaster, true);
				if (hunter.Status.ComboSpAttackCount.Length > hunter.Status._comboCount) {
					hunter.Status.ComboSpAttackCount[hunter.Status._comboCount]++;
				}
				// 溜め攻撃チュートリアル
				if (status.AttackGrade >= 1) {
					TutorialEventHandler.Trigger (TutorialEventTrigger.MaxHoldingAttack);
				} else {
					TutorialEventHandler.Trigger (TutorialEventTrigger.LessHoldingAttack);
				}
				if (status.AttackGrade == battleRules.holdingMaxCount) {
					// ソード最大溜め攻撃回数増加
					status.MaxSwordHoldingCount++;
				}
			}
		}

		/// <summary>
		/// マジックポーション起動
		/// </summary>
		public void OnInvokeMagicPotion(BattleMaster battleMaster, Hunter hunter)
		{
			// The potion works only in potion mode once the cool time has fully run out.
			if (isMagicPotion && coolTime <= 0f) {
				var magicPotionData = hunter.Status.Profile.customData as Simulation.SimJsonGearAffectExData;
				if (magicPotionData == null) {
					return;
				}
				var potionAffectType = magicPotionData.int_1;
				// int_1 is the base limit, and 0 or less means unlimited. For example, int_1 3
				// with extraNum 1 allows the 4th use and refuses the 5th.
				if (potionAffectType > 0 && invokedCount >= potionAffectType + extraNum) {
					return;
				}
				// ポーション発動
				UpdateInvokeCount (magicPotionData, hunter, invokedCount + 1, magicPotionData.float_1, GetMagicPotionButton(hunter), true);
				GearBurstUtils.EntryMagicPotionTask (battleMaster, hunter, magicPotionData.int_2);
				// ポーション回数増加
				hunter.Status.PotionInvokeNum++;
			}
		}

		private void OnInitBattle (BattleMaster battleMaster, Hunter hunter)
		{
			var exData = hunter.Status.Profile.customData as Simulation.SimJsonGearAffectExData;
			if (exData == null) {
				return;
			}
			// 初期クールタイム
			UpdateCoolTime (exData, hunter, 0, GetMagicPotionButton (hunter));
		}

		private void OnUpdateBattle (BattleMaster battleMaster, Hunter hunter, float deltaTime)
		{
			var exData = hunter.Status.Profile.customData as Simulation.SimJsonGearAffectExData;
			if (exData == null) {
				return;
			}
			// クールタイム更新
			if (coolTime > 0f) {
				// The countdown runs only while positive, and UpdateCoolTime clamps it at 0.
				UpdateCoolTime (exData, hunter, coolTime - deltaTime, GetMagicPotionButton(hunter));
			}
		}

		/// <summary>
		/// 発動回数を更新
		/// </summary>
		private void UpdateInvokeCount(Simulation.SimJsonGearAffectExData exData, Hunter hunter, int invokedCount, float coolTime, Widget.MagicPotionButton button, bool withAnim = false)
		{
			var limitNum = exData.int_1;
			// The remaining uses, including extraNum. The value can go negative and is shown as
			// is.
			var actualLimitNum = limitNum + extraNum - invokedCount;
			this.invokedCount = invokedCount;
			bool isActionEmpty = limitNum > 0 && actualLimitNum <= 0;
			// Option input is blocked only in potion mode when a limited potion is used up.
			hunter.Status.IsOpBlock = isMagicPotion && isActionEmpty;
			if (button != null) {
				// 回数制限がある場合はカウントを表示
				if (limitNum > 0) {
					button.IsDispSub = true;
					button.Number = actualLimitNum;
					if (withAnim) {
						button.PlayCountAnim ();
					}
					// 回数制限がない場合は非表示
				} else {
					button.IsDispSub = false;
				}
			}
			// When the uses are exhausted, the cool time is cleared so that the button shows no
			// progress.
			if (isActionEmpty) {
				coolTime = 0;
			}
			UpdateCoolTime (exData, hunter, coolTime, button);
		}
		/// <summary>
		/// クールタイムを更新
		/// </summary>
		private void UpdateCoolTime (Simulation.SimJsonGearAffectExData exData, Hunter hunter, float coolTime, Widget.MagicPotionButton button)
		{
			this.coolTime = Mathf.Max (0, coolTime);
			if (button != null) {
				var maxCoolTime = exData.float_1;
				// The progress is the fraction of cool time left. For example, 4 s of 10 s gives
				// 0.4, and a zero maximum gives 0.
				var progress = maxCoolTime > 0f ? this.coolTime / maxCoolTime : 0f;
				button.Progress = Mathf.Clamp (progress, 0f, 1f);
				// The button is disabled while the passed-in value, before clamping, is positive.
				button.secretaryDisable = coolTime > 0;
			}
		}
		/// <summary>
		/// UIを取得
		/// </summary>
		private Widget.MagicPotionButton GetMagicPotionButton (Hunter hunter)
		{
			// Returns the option button at index 2 as a MagicPotionButton, or null for hunters
			// that are not the local player's own.
			return hunter.Status.IsMyOwn ? RpgUIManager.ctrlButton.GetButton (RpgIfButtonType.Option, 2) as Widget.MagicPotionButton : null;
		}
	}
}
