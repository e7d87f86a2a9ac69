/*
 * Runs the cannon's timing-meter special attack as a loop of shots. OnSequenceEnter sets up the
 * shot limit and the meter. While actionType is Idle, OnSequence moves the meter and
 * CheckNextAction waits for input. The responsible client then enqueues a HunterSequenceResult
 * command, and OnSequenceResult applies it by setting the damage rate and the firing motion.
 * OnSequence then plays that motion through ProcessSequence, raises AttackGrade, and starts the
 * next meter or returns to idle. Any result other than Critical sets the shot limit to zero, so
 * the shot that is firing is the last.
 */
namespace Rpg.Battle.State
{
	using System;
	using Rpg.Battle.Data;
	using Rpg.Battle.Effector;
	using Rpg.Battle.Command;
	
	using UnityEngine;
	
	public class CannonAttackState : HunterAttackState
	{
		/// <summary>
		/// Motion speed multiplier. It is 1 unless the param is SpeedUp, and it is also applied to
		/// the firing motions.
		/// </summary>
		private float timeScale = 1f;
		
		/// <summary>
		/// Non-null only for the own hunter, because only then does the constructor add the
		/// component. Every use checks for null.
		/// </summary>
		private CannonView cannonView;
		
		/// <summary>
		/// Seconds since the current meter started. It drives the timing curve.
		/// </summary>
		private float passTime;
		
		/// <summary>
		/// Percentage picked by the shot result and applied to the combo damage. Miss sets it to 0.
		/// </summary>
		private int tmDamageRate;
		
		/// <summary>
		/// Number of shots allowed in one sequence.
		/// </summary>
		private int spMaxAttackCount;
		
		/// <summary>
		/// Idle means the meter is waiting for input. Any other value is the firing motion being
		/// played.
		/// </summary>
		private BiAttackData.ActionType actionType;
		
		public CannonAttackState(Hunter hunter)
		{
			if (hunter.Status.IsMyOwn)
			{
				hunter.View.gameObject.AddComponent<CannonView>();
			}
		}
		
		public Action OnSequenceEnter(BattleMaster battleMaster, Hunter hunter, Rpg.Tuple<int, int> biAttackIndex)
		{
			CannonCustomData cannonData = HunterData.Instance.cannonData;
			HunterStatus status = hunter.Status;
			// Returned so the caller can hide the target and drop the view reference when the
			// sequence ends.
			Action action = delegate
				{
					if (this.cannonView != null)
					{
						this.cannonView.HideTarget();
						this.cannonView = null;
					}
				};
            BiAttackData.ComboInfo combo = status.BiAttackData.GetCombo(biAttackIndex);
            BiAttackData.ParamInfo param = (combo != null) ? status.BiAttackData.GetParam(combo.actionType) : null;
			if (param == null)
			{
				hunter.SetState(battleMaster, "OnIdle", new object[0]);
				return action;
			}
			status.BiAttackIndex = biAttackIndex;
			status.AttackGrade = 0;
			BiAttackData.OptionInfo option = status.BiAttackData.GetOption(status.FirstComboCount);
			this.spDamageRate = option.spDamageRate;
			this.spStunRate = option.spStunRate;
			this.spAngryRate = option.spAngryRate;
			// Capped by the number of timing entries, so GetTimingInfo(AttackGrade) always has a
			// row for each allowed shot.
			this.spMaxAttackCount = Mathf.Min(option.extraParam1, cannonData != null ? cannonData.TimingInfoNum : 0);
			if (TutorialFlag.GetFlag(TutorialFlagType.CannonLimit1))
			{
				this.spMaxAttackCount = 1;
			}
			// This check comes second, so CannonLimit2 wins when both flags are set.
			if (TutorialFlag.GetFlag(TutorialFlagType.CannonLimit2))
			{
				this.spMaxAttackCount = 2;
			}
			this.actionType = BiAttackData.ActionType.Idle;
			this.cannonView = hunter.View.GetComponent<CannonView>();
			if (this.cannonView != null)
			{
				this.cannonView.ShowTarget();
			}
			this.InitSequence(hunter, (cannonData != null) ? cannonData.GetTimingInfo(0) : null);
			this.timeScale = 1f;
            if (param.specialType == BiAttackData.SpecialType.SpeedUp)
			{
				this.timeScale *= option.optionParam;
			}
			hunter.ChangeMotion(battleMaster, param.name, param.speed * this.timeScale, WrapMode.ClampForever);
			return action;
		}

		public void OnSequence(BattleMaster battleMaster, Hunter hunter, Rpg.Tuple<int, int> biAttackIndex)
		{
			CannonCustomData cannonData = HunterData.Instance.cannonData;
			if (cannonData != null)
			{
				HunterView view = hunter.View;
				HunterStatus status = hunter.Status;
				CannonCustomData.TimingInfo timingInfo = cannonData.GetTimingInfo(status.AttackGrade);
				if (timingInfo != null)
				{
					if (this.actionType == BiAttackData.ActionType.Idle)
					{
						// Position under constant acceleration, scaled to the 0–1 meter. passTime
						// advances after the sample, so the first frame reads 0. Example: velocity
						// 0.5, acceleration 1, scale 1 at t=1 gives (0.5+0.5)·1 = 1.
						float timing = (timingInfo.velocity * this.passTime + 0.5f * timingInfo.acceleration * (this.passTime * this.passTime)) * timingInfo.scale;
						this.passTime += Time.deltaTime;
						if (timing <= 1f)
						{
							this.CheckNextAction(battleMaster, hunter, timing, timingInfo, false);
						}
						else
						{
							// Past the end of the meter, the value is clamped and input is forced,
							// so the shot always resolves.
							timing = 1f;
							this.CheckNextAction(battleMaster, hunter, timing, timingInfo, true);
						}
						if (this.cannonView != null)
						{
							this.cannonView.Timing = timing;
						}
						return;
					}
					// The current animation time is converted to a frame index to compare against
					// the hit frames.
					int frame = (int)(view.CurrentState.time * view.CurrentState.clip.frameRate);
                    BiAttackData.ComboInfo combo = status.BiAttackData.GetCombo(status.BiAttackIndex);
					BiAttackData.ParamInfo param = status.BiAttackData.GetParam(actionType);
					if (this.ProcessSequence(battleMaster, hunter, frame, combo, param, timingInfo))
					{
						if (frame >= param.cancelFrame)
						{
							status.NowCapability |= HunterStatus.Capability.Defence;
						}
						return;
					}
					// Reached when the firing motion has finished or its data is missing.
					status.AttackGrade++;
					if (status.AttackGrade < this.spMaxAttackCount)
					{
						this.InitSequence(hunter, cannonData.GetTimingInfo(status.AttackGrade));
						this.actionType = BiAttackData.ActionType.Idle;
						return;
					}
				}
			}
			hunter.SetState(battleMaster, "OnIdle", new object[0]);
		}
		
		public void OnSequenceResult(BattleMaster battleMaster, Hunter hunter, int resCode, int resValue)
		{
			HunterStatus status = hunter.Status;
			// The grade comes from the command, so every client evaluates the same timing row.
			status.AttackGrade = resValue;
			CannonCustomData cannonData = HunterData.Instance.cannonData;
			CannonCustomData.TimingInfo timingInfo = (cannonData != null) ? cannonData.GetTimingInfo(status.AttackGrade) : null;
			if (timingInfo != null)
			{
				CannonAttackState.Result result = (CannonAttackState.Result)resCode;
				// This tutorial flag overrides any result with Critical.
				if (TutorialFlag.GetFlag(TutorialFlagType.CannonPerfect))
				{
					result = CannonAttackState.Result.Critical;
				}
				BiAttackData.ActionType activeType = BiAttackData.ActionType.Idle;
				switch (result)
				{
				case CannonAttackState.Result.Miss:
					this.tmDamageRate = 0;
					activeType = BiAttackData.ActionType.Attack10;
					((CannonEffector)hunter.Effector).EffSequence(battleMaster, hunter, 0);
					if (this.cannonView != null)
					{
						this.cannonView.ShowMissEffect();
					}
					if (status.AttackGrade == 0)
					{
						TutorialEventHandler.Trigger(TutorialEventTrigger.CannonFail);
					}
					break;
				case CannonAttackState.Result.Normal:
					this.tmDamageRate = timingInfo.normalRate;
					activeType = BiAttackData.ActionType.Attack08;
					((CannonEffector)hunter.Effector).EffSequence(battleMaster, hunter, 1);
					if (this.cannonView != null)
					{
						this.cannonView.ShowSuccessEffect();
					}
					TutorialEventHandler.Trigger(TutorialEventTrigger.CannonAttack);
					break;
				case CannonAttackState.Result.Success:
					this.tmDamageRate = timingInfo.successRate;
					activeType = BiAttackData.ActionType.Attack08;
					((CannonEffector)hunter.Effector).EffSequence(battleMaster, hunter, 2);
					if (this.cannonView != null)
					{
						this.cannonView.ShowSuccessEffect();
					}
					TutorialEventHandler.Trigger(TutorialEventTrigger.CannonAttack);
					break;
				case CannonAttackState.Result.Critical:
					this.tmDamageRate = timingInfo.criticalRate;
					// A critical that leaves room for another shot plays Attack07. The final
					// critical plays Attack09.
					if (status.AttackGrade + 1 < this.spMaxAttackCount)
					{
						activeType = BiAttackData.ActionType.Attack07;
						((CannonEffector)hunter.Effector).EffSequence(battleMaster, hunter, 3);
					}
					else
					{
						activeType = BiAttackData.ActionType.Attack09;
						((CannonEffector)hunter.Effector).EffSequence(battleMaster, hunter, 4);
					}
					if (this.cannonView != null)
					{
						this.cannonView.ShowCriticalEffect();
					}
					TutorialEventHandler.Trigger(TutorialEventTrigger.CannonAttack);
					break;
				}
                BiAttackData.ParamInfo param = status.BiAttackData.GetParam(activeType);
				// actionType changes only when the motion's param exists. Otherwise the sequence
				// stays in the Idle branch.
				if (param != null)
				{
					this.actionType = activeType;
					hunter.ChangeMotion(battleMaster, param.name, param.speed * this.timeScale, WrapMode.ClampForever);
				}
				if (result != CannonAttackState.Result.Critical)
				{
					// This ends the chain: after this shot's motion, AttackGrade++ fails the limit
					// check.
					this.spMaxAttackCount = 0;
				}
			}
		}
		
		public CannonAttackState.Result GuessResult(Hunter hunter)
		{
			CannonCustomData cannonData = HunterData.Instance.cannonData;
			if (cannonData != null)
			{
				HunterStatus status = hunter.Status;
				CannonCustomData.TimingInfo timingInfo = cannonData.GetTimingInfo(status.AttackGrade);
				if (timingInfo != null)
				{
					// The meter value is computed the same way as in OnSequence, but passTime is
					// not advanced.
					float timing = (timingInfo.velocity * this.passTime + 0.5f * timingInfo.acceleration * (this.passTime * this.passTime)) * timingInfo.scale;
					return this.GetResult(timing, timingInfo);
				}
			}
			return CannonAttackState.Result.Miss;
		}
		
		private void InitSequence(Hunter hunter, CannonCustomData.TimingInfo timingInfo)
		{
			this.hitCount = 0;
			this.passTime = 0f;
			this.tmDamageRate = 0;
			hunter.Status.NowCapability = (HunterStatus.Capability.AttackInput | HunterStatus.Capability.Defence | HunterStatus.Capability.DefenceInput | HunterStatus.Capability.SequenceInput);
			if (hunter.Status.IsMyOwn)
			{
				if (this.cannonView != null)
				{
					if (timingInfo != null)
					{
						// Example: normal 0.6, success 0.2 and critical 0.1 give SetTarget(0.2,
						// 0.1, 0).
						float num = 1f - timingInfo.normal - timingInfo.success;
						this.cannonView.SetTarget(num, num - timingInfo.critical, 0f);
					}
				}
			}
		}
		
		/// <summary>
		/// The bands are cumulative from 0. Example: normal 0.6, success 0.2 and critical 0.1 map
		/// 0.5 to Normal, 0.7 to Success, 0.85 to Critical and 0.95 to Miss.
		/// </summary>
		private CannonAttackState.Result GetResult(float timing, CannonCustomData.TimingInfo timingInfo)
		{
			float num = timingInfo.normal;
			if (timing < num)
			{
				return CannonAttackState.Result.Normal;
			}
			num += timingInfo.success;
			if (timing < num)
			{
				return CannonAttackState.Result.Success;
			}
			num += timingInfo.critical;
			if (timing < num)
			{
				return CannonAttackState.Result.Critical;
			}
			return CannonAttackState.Result.Miss;
		}
		
		private void CheckNextAction(BattleMaster battleMaster, Hunter hunter, float timing, CannonCustomData.TimingInfo timingInfo, bool force = false)
		{
			CannonAttackState.Result result = this.GetResult(timing, timingInfo);
			if (result == CannonAttackState.Result.Critical)
			{
				TutorialEventHandler.Trigger(TutorialEventTrigger.CannonTiming);
			}
			// While cannon input is disabled, a press is ignored unless the one-shot flag allows a
			// single input.
			if (TutorialFlag.GetFlag(TutorialFlagType.DisableCannon))
			{
				if (!TutorialFlag.GetFlag(TutorialFlagType.CannonOnce))
				{
					return;
				}
			}
			HunterStatus status = hunter.Status;
			if (force || status.IsSpTrigger)
			{
				// Clearing capability stops further input until the result arrives.
				status.NowCapability = HunterStatus.Capability.None;
				// Only the responsible client enqueues the command. The others wait for
				// OnSequenceResult.
				if (status.IsResponsible)
				{
					HunterSequenceResult commandHunterSequenceResult = battleMaster.Enqueue<HunterSequenceResult>();
					commandHunterSequenceResult.Id = hunter.Id;
					commandHunterSequenceResult.ResCode = (int)result;
					commandHunterSequenceResult.ResValue = status.AttackGrade;
				}
				TutorialEventHandler.Trigger(TutorialEventTrigger.CannonInput);
				if (TutorialFlag.GetFlag(TutorialFlagType.CannonOnce))
				{
					TutorialFlag.ResetFlag(TutorialFlagType.CannonOnce);
				}
			}
		}
		
		private bool ProcessSequence(BattleMaster battleMaster, Hunter hunter, int frame, 
		                             BiAttackData.ComboInfo nowCombo, BiAttackData.ParamInfo nowParam, 
		                             CannonCustomData.TimingInfo timingInfo)
		{
			if (nowCombo == null || nowParam == null)
			{
				return false;
			}
			HunterView view = hunter.View;
			// hitCount indexes the next hit, so at most one hit is judged per frame.
			BiAttackData.HitInfo hitInfo = nowParam.GetHitInfo(this.hitCount);
			if (hitInfo != null && hitInfo.frame >= 0)
			{
				if (frame >= hitInfo.frame)
				{
					// Example: damageRate 200, tmDamageRate 150 and spDamageRate 120 give 300 and
					// then 360.
					int damage = nowCombo.damageRate * this.tmDamageRate / 100;
					int stun = nowCombo.addStun * hunter.AddStunRate / 100;
					int angry = nowCombo.addAngry;
					int gb = nowCombo.addGb * hunter.AddGbRate / 100;
					int mb = nowCombo.addMb * hunter.AddMbRate / 100;
					damage = damage * this.spDamageRate / 100;
					stun = stun * this.spStunRate / 100;
					angry = angry * this.spAngryRate / 100;
					BattleJudgment judgment = battleMaster.Judgment;
					// The roulette is rolled against the timing row's affectRate, and the negated
					// result is passed to the judgment.
					bool crushed = judgment.DecideWithRoulette(judgment.PlayRoulette(), timingInfo.affectRate, 0);
					battleMaster.JudgeHunterAttack(hunter, hitInfo, nowCombo.DamageCap, damage, stun, angry, gb, mb, 0, 0, true, true, false, !crushed, 0);
					this.hitCount++;
					if (hitInfo.rate != 0)
					{
						hunter.Effector.EffHitAttack(battleMaster, hunter, nowParam.actionType, true);
					}
				}
			}
			return view.IsAnimating;
		}
		
		public enum Result
		{
			Miss,
			Normal,
			Success,
			Critical
		}
	}
}
