/*
 * Runs the dagger's three-part flurry attack. The "_A" motion lands its first hit at HitInfo(0).
 * The "_B_lp" motion is replayed maxLoopCount times while maxAttackCount HitInfo(1) hits are
 * spread evenly over the total loop time. The "_C" motion lands HitInfo(2) and can chain into a
 * gear burst or another attack after the cancel frame. The handlers run in order through SetState,
 * and they share hitCount, phase and the loop counters. JudgeAttack applies the SP rates only when
 * the attack came from button 2.
 */
namespace Rpg.Battle.State
{
	using System;
	using Rpg.Battle.Data;
	using Rpg.Battle.Effector;
	
	using UnityEngine;

	public class DaggerAttackState : HunterAttackState
	{
		/// <summary>
		/// SpeedUp multiplier, applied only to the "_B_lp" loop motion.
		/// </summary>
		private float timeScale = 1f;
		
		/// <summary>
		/// 0 until the single hit of the "_A" or "_C" motion has been handled, then 1.
		/// OnContinuousEndEnter resets it.
		/// </summary>
		private int phase;
		
		private int maxAttackCount;
		
		private int attackCount;
		
		private int loopCount;
		
		private int maxLoopCount;
		
		public DaggerAttackState()
		{
		}
		
		public void OnContinuousBeginEnter(BattleMaster battleMaster, Hunter hunter, Rpg.Tuple<int, int> biAttackIndex)
		{
			HunterView view = hunter.View;
			HunterStatus status = hunter.Status;
			// Attack and defence input are allowed during the opening motion.
			status.NowCapability = HunterStatus.Capability.AttackInput | HunterStatus.Capability.DefenceInput;
            BiAttackData.ComboInfo combo = status.BiAttackData.GetCombo(biAttackIndex);
            BiAttackData.ParamInfo param = (combo != null) ? status.BiAttackData.GetParam(combo.actionType) : null;
			if (param == null)
			{
				hunter.SetState(battleMaster, "OnIdle", new object[0]);
				return;
			}
			this.hitCount = 0;
			this.phase = 0;
			status.BiAttackIndex = biAttackIndex;
			this.isSpAttack = (param.buttonNo == 2);
			this.timeScale = 1f;
			BiAttackData.OptionInfo option = status.BiAttackData.GetOption(status.FirstComboCount);
			// Ability 52 is given extraParam1 as its base. A result of 0 falls back to
			// extraParam1.
			this.maxAttackCount = hunter.Ability.Affect(battleMaster, hunter, battleMaster.LeaderMonster, 21, 52, option.extraParam1);
			if (this.maxAttackCount == 0)
			{
				this.maxAttackCount = option.extraParam1;
			}
			// Each bonus receives the running total, so the bonuses stack in this order. The total
			// is clamped so it never goes below zero.
			this.maxAttackCount += hunter.Ability.Affect(battleMaster, hunter, battleMaster.LeaderMonster, 21, 106, this.maxAttackCount);
			this.maxAttackCount += hunter.Ability.Affect(battleMaster, hunter, battleMaster.LeaderMonster, 21, 205, this.maxAttackCount);
			this.maxAttackCount += hunter.Ability.Affect(battleMaster, hunter, battleMaster.LeaderMonster, 21, 228, this.maxAttackCount);
			this.maxAttackCount = Mathf.Max(0, this.maxAttackCount);
			this.maxLoopCount = option.extraParam2;
			this.spDamageRate = option.spDamageRate;
			this.spStunRate = option.spStunRate;
			this.spAngryRate = option.spAngryRate;
            if (param.specialType == BiAttackData.SpecialType.SpeedUp)
			{
				this.timeScale *= option.optionParam;
			}
			hunter.ChangeMotion(battleMaster, param.name + "_A", param.speed, WrapMode.ClampForever);
			if (view.CurrentState == null)
			{
				hunter.SetState(battleMaster, "OnIdle", new object[0]);
				return;
			}
			hunter.Effector.EffBeginAttack(battleMaster, hunter, param.actionType, this.isSpAttack);
		}
		
		public void OnContinuousBegin(BattleMaster battleMaster, Hunter hunter, Rpg.Tuple<int, int> biAttackIndex)
		{
			HunterView view = hunter.View;
			HunterStatus status = hunter.Status;
            BiAttackData.ComboInfo combo = status.BiAttackData.GetCombo(biAttackIndex);
            BiAttackData.ParamInfo param = (combo != null) ? status.BiAttackData.GetParam(combo.actionType) : null;
			int frame = (int)(view.CurrentState.time * view.CurrentState.clip.frameRate);
            BiAttackData.HitInfo hitInfo;
			switch (this.phase)
			{
			case 0:
				hitInfo = param.GetHitInfo(0);
				// A negative hit frame advances the phase without judging, so that motion simply
				// has no hit.
				if (hitInfo != null && frame >= hitInfo.frame)
				{
					if (hitInfo.frame >= 0)
					{
						this.JudgeAttack(battleMaster, hunter, combo, param, hitInfo);
						this.hitCount++;
					}
					this.phase++;
				}
				break;
			}
			if (!view.IsAnimating)
			{
				hunter.SetState(battleMaster, "OnContinuous", new object[0]);
			}
		}
		
		public void OnContinuousEnter(BattleMaster battleMaster, Hunter hunter)
		{
			HunterView view = hunter.View;
			HunterStatus status = hunter.Status;
			this.attackCount = 0;
			this.loopCount = 0;
            BiAttackData.ComboInfo combo = status.BiAttackData.GetCombo(status.BiAttackIndex);
            BiAttackData.ParamInfo param = (combo != null) ? status.BiAttackData.GetParam(combo.actionType) : null;
			if (param == null)
			{
				hunter.SetState(battleMaster, "OnIdle", new object[0]);
				return;
			}
			hunter.ChangeMotion(battleMaster, param.name + "_B_lp", param.speed * this.timeScale, WrapMode.ClampForever);
			if (view.CurrentState == null)
			{
				hunter.SetState(battleMaster, "OnIdle", new object[0]);
				return;
			}
			((DaggerEffector)hunter.Effector).EffBeginContinuous(battleMaster, hunter);
		}
		
		public void OnContinuous(BattleMaster battleMaster, Hunter hunter)
		{
			HunterView view = hunter.View;
			HunterStatus status = hunter.Status;
            BiAttackData.ComboInfo combo = status.BiAttackData.GetCombo(status.BiAttackIndex);
            BiAttackData.ParamInfo param = (combo != null) ? status.BiAttackData.GetParam(combo.actionType) : null;
            BiAttackData.HitInfo hitInfo = param.GetHitInfo(1);
			// The check attackCount < maxAttackCount also guarantees maxAttackCount > 0 before the
			// division below.
			if (hitInfo != null && this.attackCount < this.maxAttackCount)
			{
				float length = view.CurrentState.clip.length;
				float hitOffset = hitInfo.frame / view.CurrentState.clip.frameRate;
				// Time is accumulated across loops, because each replay restarts
				// CurrentState.time.
				float playedTime = view.CurrentState.time + length * this.loopCount;
				// The hits are spaced evenly over all loops. Example: clip length 1s, maxLoopCount
				// 2, maxAttackCount 4 and offset 0.1s put the hits at 0.1, 0.6, 1.1 and 1.6s.
				float nextHitTime = length * this.maxLoopCount / this.maxAttackCount * this.attackCount + hitOffset;
				if (playedTime >= nextHitTime)
				{
					this.JudgeAttack(battleMaster, hunter, combo, param, hitInfo);
					this.attackCount++;
					this.hitCount++;
				}
			}
			if (view.IsAnimating)
			{
				return;
			}
			// Each time the clip finishes, the loop motion is restarted until maxLoopCount plays
			// have completed.
			this.loopCount++;
			if (this.loopCount < this.maxLoopCount)
			{
				hunter.ChangeMotion(battleMaster, param.name + "_B_lp", param.speed * this.timeScale, WrapMode.ClampForever);
				if (view.CurrentState != null)
				{
					((DaggerEffector)hunter.Effector).EffBeginContinuous(battleMaster, hunter);
					return;
				}
			}
			if (hitInfo != null)
			{
				// Hits not yet reached are landed at once, so the full count always lands before
				// the end motion. This also happens when the loop motion failed to restart.
				while (this.attackCount < this.maxAttackCount)
				{
					this.JudgeAttack(battleMaster, hunter, combo, param, hitInfo);
					this.attackCount++;
					this.hitCount++;
				}
			}
			hunter.SetState(battleMaster, "OnContinuousEnd", new object[0]);
		}
		
		public System.Action OnContinuousEndEnter(BattleMaster battleMaster, Hunter hunter)
		{
			HunterView view = hunter.View;
			HunterStatus status = hunter.Status;
			// Returned so the caller can clear the bi attack after a combo that was not extended.
			Action action = delegate
				{
                    if (status._comboCount == 0)
					{
						hunter.ClearBiAttack();
					}
				};
			this.phase = 0;
            BiAttackData.ComboInfo combo = status.BiAttackData.GetCombo(status.BiAttackIndex);
            BiAttackData.ParamInfo param = (combo != null) ? status.BiAttackData.GetParam(combo.actionType) : null;
			if (param == null)
			{
				hunter.SetState(battleMaster, "OnIdle", new object[0]);
				return action;
			}
			hunter.ChangeMotion(battleMaster, param.name + "_C", param.speed, WrapMode.ClampForever);
			if (view.CurrentState == null)
			{
				hunter.SetState(battleMaster, "OnIdle", new object[0]);
				return action;
			}
			hunter.Effector.EffEndAttack(battleMaster, hunter, param.actionType, param.buttonNo == 2);
			return action;
		}
		
		public void OnContinuousEnd(BattleMaster battleMaster, Hunter hunter)
		{
			HunterView view = hunter.View;
			HunterStatus status = hunter.Status;
            BiAttackData.ComboInfo combo = status.BiAttackData.GetCombo(status.BiAttackIndex);
            BiAttackData.ParamInfo param = (combo != null) ? status.BiAttackData.GetParam(combo.actionType) : null;
			int frame = (int)(view.CurrentState.time * view.CurrentState.clip.frameRate);
            BiAttackData.HitInfo hitInfo;
			switch (this.phase)
			{
			case 0:
				hitInfo = param.GetHitInfo(2);
				if (hitInfo != null && frame >= hitInfo.frame)
				{
					if (hitInfo.frame >= 0)
					{
						this.JudgeAttack(battleMaster, hunter, combo, param, hitInfo);
						this.hitCount++;
					}
					this.phase++;
				}
				break;
			}
			// After the cancel frame, defence is allowed, and a queued gear burst or attack is
			// issued at once. Only an attack raises the combo count.
			if (frame >= param.cancelFrame)
			{
				status.NowCapability |= HunterStatus.Capability.Defence;
				if (hunter.NextAction == Hunter.Action.GearBurst)
				{
					status.NowCapability = HunterStatus.Capability.Attack;
					hunter.IssueAction(battleMaster, false);
				}
				else if (hunter.NextAction == Hunter.Action.Attack)
				{
					status._comboCount++;
					status.NowCapability = HunterStatus.Capability.Attack;
					hunter.IssueAction(battleMaster, false);
				}
			}
			if (view.IsAnimating)
			{
				return;
			}
			hunter.SetState(battleMaster, "OnIdle", new object[0]);
		}
		
		private void JudgeAttack(BattleMaster battleMaster, Hunter hunter, BiAttackData.ComboInfo nowCombo, 
		                         BiAttackData.ParamInfo nowParam, BiAttackData.HitInfo hitInfo)
		{
			int damageRate = nowCombo.damageRate;
			int addStun = nowCombo.addStun * hunter.AddStunRate / 100;
			int addAngry = nowCombo.addAngry;
			int addGb = nowCombo.addGb * hunter.AddGbRate / 100;
			int addMb = nowCombo.addMb * hunter.AddMbRate / 100;
			if (this.isSpAttack)
			{
				damageRate = damageRate * this.spDamageRate / 100;
				addStun = addStun * this.spStunRate / 100;
				addAngry = addAngry * this.spAngryRate / 100;
			}
			// The hit index running across all three motions decides the crushed flag.
			bool crushed = HunterData.Instance.daggerData.IsDropHeart(this.hitCount);
			// Worked example: addStun 50 at AddStunRate 80 gives 40, and with isSpAttack and
			// spStunRate 150 it becomes 60.
			battleMaster.JudgeHunterAttack(hunter, hitInfo, nowCombo.DamageCap, damageRate, addStun, addAngry, addGb, addMb, 0, 0, crushed, this.isSpAttack, false, false, 0);
			if (hitInfo.rate != 0)
			{
				hunter.Effector.EffHitAttack(battleMaster, hunter, nowParam.actionType, this.isSpAttack);
			}
		}
	}
}
