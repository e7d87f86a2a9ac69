/*
 * Runs the bow's charge-and-tap special attack. A normal attack becomes a power attack when the
 * weapon gimmick is unlocked, the button is 2 and no tutorial is running. Pressing the SP trigger
 * within the bow's accept time then switches the hunter to continuous action (2,0). The continuous
 * chain goes in order: OnContinuousBeginEnter and OnContinuousBegin play "_A", OnContinuous takes
 * taps, OnContinuousTapping counts them and loops "_B_lp", and OnContinuousEndEnter and
 * OnContinuousEnd play "_C" before idle. The fields carry the combo, the rates and the tap counts
 * from one handler to the next, and all the taps land as one judged hit.
 */
namespace Rpg.Battle.State
{
	using System;
	using Rpg.Battle.Data;
	using Rpg.Battle.Effector;
	
	using UnityEngine;
	
	public class BowAttackState : HunterAttackState
	{
		/// <summary>
		/// Taps still allowed in the continuous phase. It starts at option.extraParam1 plus gear
		/// potential 28 and drops by each accepted batch. Ability bonuses can make a batch larger
		/// than what is left, which pushes it below zero; tapping still ends then, because only
		/// values above zero keep the loop open.
		/// </summary>
		int remainCount;
		
		/// <summary>
		/// Critical rate taken from option.extraParam2 and passed only to the single combined hit.
		/// </summary>
		int spCriticalRate;
		
		/// <summary>
		/// Timer shared by two windows. OnAttack uses it for the power-attack accept window, and
		/// OnContinuousEnter resets it to time the tapping window.
		/// </summary>
		float passedTime;
		
		/// <summary>
		/// Length of the tapping window, read from option.optionParam.
		/// </summary>
		float acceptTime;
		
		BiAttackData.ComboInfo nowCombo;
		
		BiAttackData.ParamInfo nowParam;
		
		bool isPowerAttack;
		
		public BowAttackState()
		{
		}
		
		public override Action OnAttackEnter(BattleMaster battleMaster, Hunter hunter, Rpg.Tuple<int, int> biAttackIndex)
		{
			HunterStatus status = hunter.Status;
			this.nowCombo = status.BiAttackData.GetCombo(biAttackIndex);
            nowParam = (nowCombo != null) ? status.BiAttackData.GetParam(nowCombo.actionType) : null;
			if (this.nowParam == null)
			{
				hunter.SetState(battleMaster, "OnIdle", new object[0]);
				return null;
			}
			this.passedTime = 0f;
			// All three conditions must hold. With any of them false, OnAttack behaves as a plain
			// attack.
			this.isPowerAttack = !TutorialUtil.IsTutorial() && status.WeaponGimmickLevel > 0 && this.nowParam.buttonNo == 2;
			// The bounds check keeps a combo count beyond the array from throwing.
			if (this.isPowerAttack && hunter.Status.ComboSpAttackCount.Length > hunter.Status._comboCount)
			{
				hunter.Status.ComboSpAttackCount[hunter.Status._comboCount]++;
			}

			Action action = this.OnCommonAttackEnter(battleMaster, hunter, this.nowCombo, nowCombo.DamageCap);
			status.BiAttackIndex = biAttackIndex;
			return action;
		}
		
		public override void OnAttack(BattleMaster battleMaster, Hunter hunter, Rpg.Tuple<int, int> biAttackIndex)
		{
			if (this.isPowerAttack)
			{
				this.passedTime += Time.deltaTime;
				BowCustomData bowData = HunterData.Instance.bowData;
				HunterStatus status = hunter.Status;
				// The SP trigger counts only while passedTime is within powerAttackAcceptTime.
				// base.OnAttack still runs in the same frame after the action is issued.
				if (this.passedTime <= bowData.optionInfo.powerAttackAcceptTime && status.IsSpTrigger)
				{
					status.NowCapability = HunterStatus.Capability.Attack;
					hunter.SetContinuousBeginAction(new Rpg.Tuple<int, int>(2, 0));
					hunter.IssueAction(battleMaster, false);
				}
			}
			base.OnAttack(battleMaster, hunter, biAttackIndex);
		}
		
		public void OnContinuousBeginEnter(BattleMaster battleMaster, Hunter hunter, Rpg.Tuple<int, int> biAttackIndex)
		{
			HunterView view = hunter.View;
			HunterStatus status = hunter.Status;
			status.NowCapability = HunterStatus.Capability.None;
			this.nowCombo = status.BiAttackData.GetCombo(biAttackIndex);
            nowParam = (nowCombo != null) ? status.BiAttackData.GetParam(nowCombo.actionType) : null;
			if (this.nowParam == null)
			{
				hunter.SetState(battleMaster, "OnIdle", new object[0]);
				return;
			}
			status.BiAttackIndex = biAttackIndex;
			this.hitCount = 0;
			// The option row is selected by FirstComboCount, so every rate below depends on how
			// the combo began.
			BiAttackData.OptionInfo option = status.BiAttackData.GetOption(status.FirstComboCount);
			this.spDamageRate = option.spDamageRate;
			this.spCriticalRate = option.extraParam2;
			this.spStunRate = option.spStunRate;
			this.spAngryRate = option.spAngryRate;
			this.acceptTime = option.optionParam;
			this.remainCount = option.extraParam1 + (int)hunter.GearPotential.Affect(28);
			hunter.ChangeMotion(battleMaster, this.nowParam.name + "_A", this.nowParam.speed, WrapMode.ClampForever);
			// If the motion did not start, the hunter drops to idle before the effect plays or
			// BulkAttackNum is counted.
			if (view.CurrentState == null)
			{
				hunter.SetState(battleMaster, "OnIdle", new object[0]);
				return;
			}
			((BowEffector)hunter.Effector).EffBulkAttack(battleMaster, hunter);
			status.BulkAttackNum++;
		}
		
		public void OnContinuousBegin(BattleMaster battleMaster, Hunter hunter, Rpg.Tuple<int, int> biAttackIndex)
		{
			HunterView view = hunter.View;
			if (!view.IsAnimating)
			{
				// The tapping phase starts only after the "_A" motion has finished.
				hunter.SetState(battleMaster, "OnContinuous", new object[0]);
			}
		}
		
		public System.Action OnContinuousEnter(BattleMaster battleMaster, Hunter hunter)
		{
            HunterStatus status = hunter.Status;
            status.NowCapability = HunterStatus.Capability.Defence | HunterStatus.Capability.DefenceInput;
            // The caller runs this deferred action later. It turns every tap into one judgment
            // that receives hitCount. Nothing is judged when no tap landed, but the bi attack is
            // still cleared when the combo count is zero.
            Action action = () =>
				{
                    if (nowParam != null && hitCount > 0)
					{
                        BiAttackData.HitInfo hitInfo = nowParam.GetHitInfo(0);
						if (hitInfo != null)
						{
							int damageRate = nowCombo.damageRate;
							int addStun = nowCombo.addStun * hunter.AddStunRate / 100;
							int addAngry = nowCombo.addAngry;
							int addGb = nowCombo.addGb * hunter.AddGbRate / 100;
							int addMb = nowCombo.addMb * hunter.AddMbRate / 100;
							// Integer percentages are applied twice with truncation. Example:
							// addStun 40 at AddStunRate 50 gives 20, and spStunRate 150 then gives
							// 30.
							damageRate = damageRate * this.spDamageRate / 100;
							addStun = addStun * this.spStunRate / 100;
							addAngry = addAngry * this.spAngryRate / 100;
							Monster leaderMonster = battleMaster.LeaderMonster;
							long attackCap = battleMaster.Judgment.AddDamageCap(nowCombo.DamageCap, hunter.Ability.Affect(battleMaster, hunter, leaderMonster, 96, 129, this.hitCount));
							battleMaster.JudgeHunterAttack(hunter, hitInfo, this.hitCount, attackCap, damageRate, addStun, addAngry, addGb, addMb, this.spCriticalRate, 0, true, true, false, false, 0);
							((BowEffector)hunter.Effector).EffBulkHitEffect(battleMaster, hunter);
							status.BulkAttackTapNum += this.hitCount;
							status.BulkAttackTapMax = Mathf.Max(status.BulkAttackTapMax, this.hitCount);
							// The thresholds add up. A 12-hit volley raises both the 5-hit and the
							// 10-hit counters.
							if (this.hitCount >= 5)
							{
								hunter.Status.BowSpecial5HitCount++;
							}
							if (this.hitCount >= 10)
							{
								hunter.Status.BowSpecial10HitCount++;
							}
							if (this.hitCount >= 15)
							{
								hunter.Status.BowSpecial15HitCount++;
							}
						}
					}
                    if (status._comboCount == 0)
					{
						hunter.ClearBiAttack();
					}
				};
			// Resetting here starts the tap count at zero and opens the tapping window at entry.
			this.hitCount = 0;
			this.passedTime = 0f;
			return action;
		}
		
		public void OnContinuous(BattleMaster battleMaster, Hunter hunter)
		{
			HunterStatus status = hunter.Status;
			this.passedTime += Time.deltaTime;
			if (this.remainCount > 0 && this.passedTime < this.acceptTime)
			{
				Monster leaderMonster = battleMaster.LeaderMonster;
				// The base batch of 1 plus ability 175 is capped by remainCount. Abilities 180,
				// 209 and 231 are added after the cap. Example: remainCount 1 with bonuses 2, 1, 0
				// and 0 gives min(1,3)+1 = 2.
				int num = Mathf.Min(this.remainCount, 1 + hunter.Ability.Affect(battleMaster, hunter, leaderMonster, 107, 175));
				num += hunter.Ability.Affect(battleMaster, hunter, leaderMonster, 107, 180);
				num += hunter.Ability.Affect(battleMaster, hunter, leaderMonster, 107, 209);
				num += hunter.Ability.Affect(battleMaster, hunter, leaderMonster, 107, 231);
				// Without the trigger nothing is spent, but the window keeps running.
				if (status.IsSpTrigger)
				{
					this.remainCount -= num;
					hunter.SetContinuousTappingAction(num);
					hunter.IssueAction(battleMaster, true);
				}
			}
			else
			{
				// The end action is issued when the taps run out or the window closes.
				hunter.SetContinuousEndAction();
				hunter.IssueAction(battleMaster, true);
			}
		}
		
		public void OnContinuousTapping(BattleMaster battleMaster, Hunter hunter, int hitNum)
		{
			this.hitCount += hitNum;
			Monster leaderMonster = battleMaster.LeaderMonster;
			// The running total is passed in, not the batch size.
			hunter.Ability.AffectAny(battleMaster, hunter, leaderMonster, 128, this.hitCount);
            if (nowParam != null)
			{
                hunter.ChangeMotion(battleMaster, this.nowParam.name + "_B_lp", this.nowParam.speed, WrapMode.ClampForever);
			}
		}
		
		public void OnContinuousEndEnter(BattleMaster battleMaster, Hunter hunter)
		{
			HunterView view = hunter.View;
            if (nowParam != null)
			{
                hunter.ChangeMotion(battleMaster, this.nowParam.name + "_C", this.nowParam.speed, WrapMode.ClampForever);
				if (view.CurrentState == null)
				{
					hunter.SetState(battleMaster, "OnIdle", new object[0]);
				}
			}
		}
		
		public void OnContinuousEnd(BattleMaster battleMaster, Hunter hunter)
		{
			HunterView view = hunter.View;
			// While a state exists and is still animating, the hunter waits. A missing state goes
			// straight to idle.
			if (view.CurrentState != null)
			{
				if (view.IsAnimating)
				{
					return;
				}
			}
			hunter.SetState(battleMaster, "OnIdle", new object[0]);
		}
	}
}
