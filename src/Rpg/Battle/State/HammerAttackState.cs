/*
 * Drives a hammer hunter through three kinds of attack: ordinary combo hits, a power attack that
 * spends a charge gauge, and a three-phase held attack (begin, loop, end) whose hits fill that
 * gauge. The Enter methods pick a motion and reset per-phase counters. The per-frame methods pass
 * the current animation frame to ProcessContinuous, which lands hits, and then choose the next
 * state. attackCount, maxAttackCount, addParam and timeScale are set in OnContinuousBeginEnter and
 * read by the loop and end phases, so the begin phase must run first. Every ChargeParam write here
 * goes through UpdatePowerGauge.
 */
using System;
using UnityEngine;

using Rpg.Battle.Data;

namespace Rpg.Battle.State
{
	/// <summary>
	/// ハンター状態管理システム.
	/// ハンマー：攻撃ステート
	/// </summary>
	public class HammerAttackState : HunterAttackState
	{
		/// <summary>
		/// Completed loop iterations; checked against maxAttackCount to decide whether to loop
		/// again, and at the end to choose the tutorial trigger.
		/// </summary>
		private int attackCount;
		/// <summary>
		/// Loop cap, read from the option's extraParam1 when the held attack begins.
		/// </summary>
		private int maxAttackCount;
		/// <summary>
		/// Gauge amount gained per held-attack hit before ability bonuses; zero in the tutorial or
		/// when the gimmick level is 0.
		/// </summary>
		private int addParam;
		/// <summary>
		/// Charge level at or above which the widget's IsMin flag is set.
		/// </summary>
		private int minParam;
		/// <summary>
		/// Upper clamp for ChargeParam and the denominator of the widget's fill ratio.
		/// </summary>
		private int maxParam;
		/// <summary>
		/// Speed multiplier shared by all three held-attack motions; reset to 1 at each begin.
		/// </summary>
		private float timeScale = 1.0f;

		public HammerAttackState(BattleMaster battleMaster,Hunter hunter)
		{
			// Only the player's own hunter with a gimmick level above zero creates the gauge
			// widget, registering it where UpdatePowerGauge looks it up.
			if (hunter.Status.WeaponGimmickLevel > 0 && hunter.Status.IsMyOwn) {
				var initParamBarObj = BattleResources.GetPrefab (BattleResources.UIModelPath ("PowerChargeGauge"));
				if (initParamBarObj != null) {
					var obj = GameObject.Instantiate (initParamBarObj) as GameObject;
					if (obj != null) {
						// Passing false keeps the prefab's local layout under the new parent
						// instead of its world position.
						obj.transform.SetParent (RpgUIManager.ctrlButton.transform, false);
						var comp = obj.GetComponent<Widget.PowerChargeGauge> ();
						if (comp != null) {
							RpgUIManager.btlButton.powerChargeGauge = comp;
						}
					}
				}
			}

			var data = HunterData.Instance.hammerData;
			minParam = data.MinGaugeValue ();
			maxParam = data.MaxGaugeValue ();
			// Affect acts as a percentage of maxParam, e.g. maxParam 1000 and Affect 30 give
			// 1000*30/100 = 300; anything over maxParam is clamped by UpdatePowerGauge.
			int defaultValue = maxParam * hunter.Ability.Affect (battleMaster, hunter, null, (int)Ability.AbilityCalcKind.MaxGauge, (int)AbilityData.GearType.GEAR_PREMIUM_HAMMER, maxParam) / 100;	//デフォルトパワーチャージ値
			UpdatePowerGauge (hunter, defaultValue);	//デフォルトパワーチャージ値を設定
		}

		/// <summary>
		/// Normal combo entry; on the last step of a combo, enough charge diverts to the power
		/// attack instead.
		/// </summary>
		public override Action OnAttackEnter (BattleMaster battleMaster, Hunter hunter, Tuple<int,int> biAttackIndex)
		{
			var status = hunter.Status;
			var nowCombo = status.BiAttackData.GetCombo (biAttackIndex);
			var nowParam = nowCombo != null ? status.BiAttackData.GetParam (nowCombo.actionType) : null;
			// A missing combo or param drops to idle and returns null, so no end action runs.
			if (nowParam == null) {
				hunter.SetState (battleMaster, "OnIdle");
				return null;
			}

			//コンボ数チェック
			if (status.BiAttackData.GetMaxCombo (biAttackIndex.Value1) <= biAttackIndex.Value2 + 1) {
				// Reached when the next step would hit the combo limit, e.g. max 3 and Value2 2
				// gives 3 <= 3; a null result means the charge is too low, so the normal hit
				// proceeds.
				var combo = HunterData.Instance.hammerData.GetComboInfo (status.ChargeParam);
				if (combo != null) {
					status.BiAttackIndex = new Tuple<int, int> (2, 0);	//フルコン確定
					hunter.SetState (battleMaster, "OnPowerAttack", combo);
					return null;
				}
			}

			// nowCombo is non-null here because nowParam was found from it.
			Action endAction = OnCommonAttackEnter (battleMaster, hunter, nowCombo, nowCombo.DamageCap);

			//通常技
			status.BiAttackIndex = biAttackIndex;

			return endAction;
		}

		public Action OnPowerAttackEnter (BattleMaster battleMaster, Hunter hunter, BiAttackData.ComboInfo nowCombo)
		{
			var status = hunter.Status;
			var leader = battleMaster.LeaderMonster;
			//ダメージキャップ判定追加
			long damageCap = battleMaster.Judgment.AddDamageCap (
				nowCombo.DamageCap,
				hunter.Ability.Affect (battleMaster, hunter, leader, (int)Ability.AbilityCalcKind.FMPower, (int)AbilityData.GearType.GEAR_PREMIUM_HAMMER_FM)
			);
			// The damage cap passed in is the combo cap raised by the FMPower ability.
			Action endAction = OnCommonAttackEnter (battleMaster, hunter, nowCombo, damageCap);
			// The power attack spends the whole gauge.
			UpdatePowerGauge (hunter, 0); // ゲージを減らす

			// TargetArmor lasts only for this attack; the returned action clears it before running
			// the common end action.
			status.NowCapability |= HunterStatus.Capability.TargetArmor;
			((Effector.HammerEffector)hunter.Effector).EffPowerAttack (battleMaster, hunter);
			status.PowerAttackNum++;

			//パワーアタックで終了
			Action action = () => {
				// Cleared first so the flag cannot outlast the power attack.
				status.NowCapability &= ~HunterStatus.Capability.TargetArmor;
				endAction();
			};
			return action;
		}

		public void OnPowerAttack (BattleMaster battleMaster, Hunter hunter, BiAttackData.ComboInfo nowCombo)
		{
			OnCommonAttack (battleMaster, hunter, nowCombo);
		}

		public void OnContinuousBeginEnter (BattleMaster battleMaster, Hunter hunter, Tuple<int,int> biAttackIndex)
		{
			var view = hunter.View;
			var status = hunter.Status;

			//操作受付初期化
			status.NowCapability = HunterStatus.Capability.AttackInput | HunterStatus.Capability.DefenceInput | HunterStatus.Capability.ContinuousInput;

			var nowCombo = status.BiAttackData.GetCombo (biAttackIndex);
			var nowParam = nowCombo != null ? status.BiAttackData.GetParam (nowCombo.actionType) : null;
			if (nowParam == null) {
				hunter.SetState (battleMaster, "OnIdle");
				return;
			}
			status.BiAttackIndex = biAttackIndex;

			// buttonNo 2 marks the special variant, whose damage, stun and anger are scaled by the
			// sp rates in ProcessContinuous.
			isSpAttack = nowParam.buttonNo == 2;
			// The begin phase starts at hit 0 and uses limitCount 1, so it lands at most one hit.
			hitCount = 0;

			timeScale = 1.0f;
			attackCount = 0;
			// Options are chosen by FirstComboCount, not by the current combo index.
			var option = status.BiAttackData.GetOption (status.FirstComboCount);
			maxAttackCount = option.extraParam1;
			spDamageRate = option.spDamageRate;
			spStunRate = option.spStunRate;
			spAngryRate = option.spAngryRate;
			addParam = (!TutorialUtil.IsTutorial() && status.WeaponGimmickLevel > 0) ? option.extraParam2 : 0;
			if (nowParam.specialType == BiAttackData.SpecialType.SpeedUp) {
				// For example, optionParam 1.5 makes the begin, loop and end motions play at 1.5x
				// speed.
				timeScale *= option.optionParam;
			}

			hunter.ChangeMotion (battleMaster, nowParam.name + "_A", nowParam.speed * timeScale, WrapMode.ClampForever);
			// A null CurrentState after ChangeMotion would break the frame computation in the
			// per-frame methods, so the attack falls back to idle.
			if (view.CurrentState == null) {
				hunter.SetState (battleMaster, "OnIdle");
				return;
			}

			//開始モーション再生
			hunter.Effector.EffBeginAttack (battleMaster, hunter, nowParam.actionType, isSpAttack);
		}

		public void OnContinuousBegin (BattleMaster battleMaster, Hunter hunter, Tuple<int,int> biAttackIndex)
		{
			var view = hunter.View;
			// Animation time converted to a frame index, e.g. 0.5 s at 30 fps is frame 15.
			int frame = (int)(view.CurrentState.time * view.CurrentState.clip.frameRate);
			var status = hunter.Status;
			var nowCombo = status.BiAttackData.GetCombo (biAttackIndex);
			var nowParam = nowCombo != null ? status.BiAttackData.GetParam (nowCombo.actionType) : null;
			if (!ProcessContinuous (battleMaster, hunter, frame, nowCombo, nowParam, 1)) {
				//開始モーション終了
				if (hunter.NextAction == Hunter.Action.Continuous) {
					// A queued continuous input is handed to IssueAction; otherwise the loop phase
					// starts.
					hunter.IssueAction (battleMaster, true);
				} else {
					hunter.SetState (battleMaster, "OnContinuous");
				}
			}
		}

		public void OnContinuousEnter (BattleMaster battleMaster, Hunter hunter)
		{
			var view = hunter.View;
			var status = hunter.Status;

			// Set on every loop entry so each loop (limitCount 2) can land exactly one hit, at hit
			// index 1.
			hitCount = 1;

			var nowCombo = status.BiAttackData.GetCombo (status.BiAttackIndex);
			var nowParam = nowCombo != null ? status.BiAttackData.GetParam (nowCombo.actionType) : null;
			if (nowParam == null) {
				hunter.SetState (battleMaster, "OnIdle");
				return;
			}
			hunter.ChangeMotion (battleMaster, nowParam.name + "_B_lp", nowParam.speed * timeScale, WrapMode.ClampForever);
			if (view.CurrentState == null) {
				hunter.SetState (battleMaster, "OnIdle");
				return;
			}

			//ループモーション再生開始
			((Effector.HammerEffector)hunter.Effector).EffBeginContinuous (battleMaster, hunter);
		}

		public void OnContinuous (BattleMaster battleMaster, Hunter hunter)
		{
			var view = hunter.View;
			int frame = (int)(view.CurrentState.time * view.CurrentState.clip.frameRate);
			var status = hunter.Status;
			var nowCombo = status.BiAttackData.GetCombo (status.BiAttackIndex);
			var nowParam = nowCombo != null ? status.BiAttackData.GetParam (nowCombo.actionType) : null;
			if (!ProcessContinuous (battleMaster, hunter, frame, nowCombo, nowParam, 2)) {
				// Each finished loop motion counts as one iteration.
				attackCount++;

				//ループアタックループ
				if (hunter.NextAction == Hunter.Action.Continuous) {
					hunter.IssueAction (battleMaster, true);
				} else if (attackCount < maxAttackCount) {
					hunter.SetState (battleMaster, "OnContinuous");
				} else {
					hunter.SetContinuousEndAction ();
					hunter.IssueAction (battleMaster, true);
				}
			}
		}

		/// <summary>
		/// The returned action clears the attack data only if no follow-up Attack was taken during
		/// the end phase, which would have raised _comboCount.
		/// </summary>
		public Action OnContinuousEndEnter (BattleMaster battleMaster, Hunter hunter)
		{
			var view = hunter.View;
			var status = hunter.Status;

			Action endAction = () => {
				if (status._comboCount == 0) {
					hunter.ClearBiAttack ();
				}
			};

			var nowCombo = status.BiAttackData.GetCombo (status.BiAttackIndex);
			var nowParam = nowCombo != null ? status.BiAttackData.GetParam (nowCombo.actionType) : null;
			if (nowParam == null) {
				hunter.SetState (battleMaster, "OnIdle");
				return endAction;
			}
			hunter.ChangeMotion (battleMaster, nowParam.name + "_C", nowParam.speed * timeScale, WrapMode.ClampForever);
			if (view.CurrentState == null) {
				hunter.SetState (battleMaster, "OnIdle");
				return endAction;
			}

			//回避キャンセル無効設定
			status.NowCapability = status.NowCapability & ~HunterStatus.Capability.RevAddCancel;

			//終了モーション開始
			hitCount = 2;
			// hitCount 2 with limitCount 3 lets the end motion land its finishing hit.
			hunter.Effector.EffEndAttack (battleMaster, hunter, nowParam.actionType, nowParam.buttonNo == 2);

			//ここでチュートリアルイベント処理
			if (attackCount >= 1) {
				TutorialEventHandler.Trigger (
					TutorialEventTrigger.MaxHoldingAttack
				);
			}else{
				TutorialEventHandler.Trigger (
					TutorialEventTrigger.LessHoldingAttack
				);
			}
			return endAction;
		}

		public void OnContinuousEnd (BattleMaster battleMaster, Hunter hunter)
		{
			var view = hunter.View;
			var status = hunter.Status;

			int frame = (int)(view.CurrentState.time * view.CurrentState.clip.frameRate);
			var nowCombo = status.BiAttackData.GetCombo (status.BiAttackIndex);
			var nowParam = nowCombo != null ? status.BiAttackData.GetParam (nowCombo.actionType) : null;
			// While the end motion plays, input is only acted on past cancelFrame; once it
			// finishes the hunter goes idle.
			if (ProcessContinuous (battleMaster, hunter, frame, nowCombo, nowParam, 3)) {
				//終了モーション終了
				if (frame >= nowParam.cancelFrame) {
					//キャンセルOKだったら
					//防御入力OK
					status.NowCapability |= HunterStatus.Capability.Defence;

					// GearBurst is checked first and, unlike Attack, does not advance _comboCount.
					if (hunter.NextAction == Hunter.Action.GearBurst) {
						// Plain assignment replaces every flag, including the Defence flag set
						// just above.
						status.NowCapability = HunterStatus.Capability.Attack;
						hunter.IssueAction (battleMaster, false);
					} else if (hunter.NextAction == Hunter.Action.Attack) {
						status._comboCount++;
						//攻撃入力に変更
						status.NowCapability = HunterStatus.Capability.Attack;
						hunter.IssueAction (battleMaster, false);
					}
				}
			} else {
				hunter.SetState (battleMaster, "OnIdle");
			}
		}

		/// <summary>
		/// 各種パラメーターを状況に合わせてセットし、３つの共通処理を行う.
		/// </summary>
		/// <param name="frame">判定参照フレーム数</param>
		/// <returns>モーション再生中なら <c>true</c>、終了していれば <c>false</c>.</returns>
		private bool ProcessContinuous (BattleMaster battleMaster, Hunter hunter, int frame, BiAttackData.ComboInfo nowCombo, BiAttackData.ParamInfo nowParam, int limitCount)
		{
			var view = hunter.View;
			var leader = battleMaster.LeaderMonster;

			var hitInfo = nowParam.GetHitInfo (hitCount);
			// A hit lands once the frame reaches its hit frame, only while below the phase's
			// limit; a negative hit frame disables the hit.
			if (hitInfo != null && hitCount < limitCount && hitInfo.frame >= 0 && frame >= hitInfo.frame) {
				//ダメージ判定
				int damageRate = nowCombo.damageRate;
				// Bonus rate as a percentage, e.g. addStun 50 at AddStunRate 120 gives 60.
				int addStun = (nowCombo.addStun * hunter.AddStunRate) / 100;	//攻撃技ボーナス効果反映
				int addAngry = nowCombo.addAngry;
				int addGb = (nowCombo.addGb * hunter.AddGbRate) / 100;
				if (isSpAttack) {
					// Special scaling is applied after the bonus rates, e.g. damageRate 100 at
					// spDamageRate 150 gives 150.
					damageRate = (damageRate * spDamageRate) / 100;
					addStun = (addStun * spStunRate) / 100;
					addAngry = (addAngry * spAngryRate) / 100;
				}
					
				battleMaster.JudgeHunterAttack (hunter, hitInfo, nowCombo.DamageCap, damageRate, addStun, addAngry, addGb, (nowCombo.addMb * hunter.AddMbRate) / 100, 0, 0,
					true, isSpAttack, false);
						
				//パワーゲージチャージ
				int rate = 100 + hunter.Ability.Affect (battleMaster, hunter, leader, (int)Ability.AbilityCalcKind.BuildUpRate, (int)AbilityData.GearType.GEAR_PREMIUM_HAMMER_BUILDUP, addParam);
				int val = (addParam * rate / 100) + hunter.Ability.Affect (battleMaster, hunter, leader, (int)Ability.AbilityCalcKind.BuildUpValue, (int)AbilityData.GearType.GEAR_PREMIUM_HAMMER_BUILDUP, addParam);
				UpdatePowerGauge (hunter, (hunter.Status.ChargeParam + val));

				// Advancing hitCount keeps the same hit from landing again on later frames.
				hitCount++;
				if (hunter.Status.IsMyOwn) {
					BattleContext.Instance.HammerSpinNum++;
				}
						
				//エフェクト
				if (hitInfo.rate != 0) {
					hunter.Effector.EffHitAttack (battleMaster, hunter, nowParam.actionType, isSpAttack);
				}
			}

			return view.IsAnimating;
		}

		private void UpdatePowerGauge (Hunter hunter, int gaugeValue)
		{
			// Only the upper bound is clamped; ChargeParam is not kept from going below minParam.
			hunter.Status.ChargeParam = Mathf.Min (maxParam, gaugeValue);
			var widget = hunter.Status.IsMyOwn ? RpgUIManager.btlButton.powerChargeGauge : null;
			if (widget != null) {
				// Example: min 300, max 1000 and charge 500 give IsMin true, IsMax false and Value
				// 0.5.
				widget.IsMin = hunter.Status.ChargeParam >= minParam;
				widget.IsMax = hunter.Status.ChargeParam >= maxParam;
				widget.Value = (float)hunter.Status.ChargeParam / (float)maxParam;
			}
		}
	}
}
