/*
 * Runs a hunter's normal and special melee attack state. OnAttackEnter resolves the combo for an
 * attack index and calls OnCommonAttackEnter, which sets capabilities, special rates and motion,
 * and returns an exit delegate. OnAttack is then called each frame and passes to OnCommonAttack.
 * That method lands each hit once the animation frame reaches it, opens the cancel window for
 * chained actions, and sends the hunter to idle when the animation ends. Fields hold per-attack
 * values between these calls.
 */
using System;
using Rpg.Battle.Data;
using Rpg.Battle.Command;

namespace Rpg.Battle.State
{
	public class HunterAttackState
	{
		public HunterAttackState()
		{
		}

		public bool IsSpAttack
		{
			get
			{
				return isSpAttack;
			}
		}

		public virtual Action OnAttackEnter(BattleMaster battleMaster, Hunter hunter, Tuple<int, int> biAttackIndex)
		{
			HunterStatus status = hunter.Status;
			BiAttackData.ComboInfo combo = status.BiAttackData.GetCombo(biAttackIndex);
			// A null combo passes a damage cap of 0, and OnCommonAttackEnter then sends the hunter
			// to idle. BiAttackIndex is still stored afterwards.
			Action result = OnCommonAttackEnter(battleMaster, hunter, combo, (combo != null) ? combo.DamageCap : 0L);
			status.BiAttackIndex = biAttackIndex;
			return result;
		}

		public virtual void OnAttack(BattleMaster battleMaster, Hunter hunter, Tuple<int, int> biAttackIndex)
		{
			BiAttackData.ComboInfo nowCombo = hunter.Status.BiAttackData.GetCombo(biAttackIndex);
			OnCommonAttack(battleMaster, hunter, nowCombo, true);
		}

		protected Action OnCommonAttackEnter(BattleMaster battleMaster, Hunter hunter, BiAttackData.ComboInfo nowCombo, long damageCap)
		{
			HunterStatus status = hunter.Status;
			status.NowCapability = (HunterStatus.Capability.AttackInput | HunterStatus.Capability.DefenceInput);
			BiAttackData.ParamInfo nowParam = (nowCombo != null) ? status.BiAttackData.GetParam(nowCombo.actionType) : null;
			if (nowParam == null)
			{
				hunter.SetState(battleMaster, "OnIdle", new object[0]);
				return null;
			}
			baseDamageCap = damageCap;
			// Button 2 marks a special attack. That choice selects the special damage path in
			// OnCommonAttack and is passed to every effect call.
			isSpAttack = (nowParam.buttonNo == 2);
			hitCount = 0;
			heartNum = 0;
			BiAttackData.OptionInfo option = status.BiAttackData.GetOption(status.FirstComboCount);
			spDamageRate = option.spDamageRate;
			spStunRate = option.spStunRate;
			spAngryRate = option.spAngryRate;
			float speedRate = 1f;
			// SpeedUp scales the motion speed by the option parameter. Example: param speed 1.0
			// with optionParam 1.5 plays at 1.5.
			if (nowParam.specialType == BiAttackData.SpecialType.SpeedUp)
			{
				speedRate *= option.optionParam;
			}
			if (nowParam.specialType == BiAttackData.SpecialType.Invincible)
			{
				status.NowCapability |= HunterStatus.Capability.TargetNoDamage;
			}
			hunter.ChangeMotion(battleMaster, nowParam.name, nowParam.speed * speedRate, UnityEngine.WrapMode.ClampForever);
			hunter.Effector.EffBeginAttack(battleMaster, hunter, nowParam.actionType, isSpAttack);
			// The exit delegate removes the invincibility granted above and ends the attack
			// effect. The bi-attack is cleared only when no combo step was chained, that is when
			// _comboCount is 0.
			return delegate
			{
				if (nowParam.specialType == BiAttackData.SpecialType.Invincible)
				{
					status.NowCapability &= ~HunterStatus.Capability.TargetNoDamage;
				}
				hunter.Effector.EffEndAttack(battleMaster, hunter, nowParam.actionType, isSpAttack);
				if (status._comboCount == 0)
				{
					hunter.ClearBiAttack();
				}
			};
		}

		/// <summary>
		/// The current animation time is turned into a frame. Example: 0.5 s at 30 fps gives frame
		/// 15. At most one hit is judged per call, and hitCount moves to the next hit so each hit
		/// lands once.
		/// </summary>
		protected void OnCommonAttack(BattleMaster battleMaster, Hunter hunter, BiAttackData.ComboInfo nowCombo, bool isAddComboCount = true)
		{
			HunterStatus status = hunter.Status;
			BiAttackData.ParamInfo paramInfo = (nowCombo != null) ? status.BiAttackData.GetParam(nowCombo.actionType) : null;
			if (paramInfo != null)
			{
				HunterView view = hunter.View;
				if (view.CurrentState != null)
				{
					int frame = (int)(view.CurrentState.time * view.CurrentState.clip.frameRate);
					BiAttackData.HitInfo hitInfo = paramInfo.GetHitInfo(hitCount);
					if (hitInfo != null && frame >= hitInfo.frame)
					{
						BattleRules instance = BattleRules.Instance;
						// isGaugeMax holds only for weapon type 0 at the maximum holding grade.
						bool isGaugeMax = status.Profile.option.weaponType == 0 && status.AttackGrade == instance.holdingMaxCount;
						int damageRate = nowCombo.damageRate;
						int addStun = nowCombo.addStun * hunter.AddStunRate / 100;
						int addAngry = nowCombo.addAngry;
						int addGb = nowCombo.addGb * hunter.AddGbRate / 100;
						int addMb = nowCombo.addMb * hunter.AddMbRate / 100;
						int itemNo = 1;
						// Special attacks on weapon type 0 first take the per-grade holding
						// multipliers and then the option's special percentages, all with integer
						// division. Normal attacks instead update the input combo on their first
						// hit and add to the attack counter.
						if (isSpAttack)
						{
							if (hunter.Status.Profile.option.weaponType == 0)
							{
								damageRate = damageRate * instance.GetHoldingDamageMultiply(status.AttackGrade) / 100;
								addStun = addStun * instance.GetHoldingStunMultiply(status.AttackGrade) / 100;
								addAngry = addAngry * instance.GetHoldingAngryMultiply(status.AttackGrade) / 100;
							}
							damageRate = damageRate * spDamageRate / 100;
							addStun = addStun * spStunRate / 100;
							addAngry = addAngry * spAngryRate / 100;
						}
						else
						{
							if (hitCount == 0)
							{
								UpdateInputCombo(hunter);
							}
							BattleContext.Instance.AttackCount++;
						}
						battleMaster.JudgeHunterAttack(hunter, nowCombo, hitInfo, itemNo, baseDamageCap, damageRate, addStun, addAngry, addGb, addMb, 0, heartNum, true, isSpAttack, isGaugeMax, false, 0, 1f);
						hitCount++;
						if (paramInfo.IsLastHit(hitCount))
						{
							hunter.Effector.EffLastAttack(battleMaster, hunter, paramInfo.actionType, isSpAttack);
						}
						if (hitInfo.rate != 0)
						{
							hunter.Effector.EffHitAttack(battleMaster, hunter, paramInfo.actionType, isSpAttack);
						}
					}
					// With no explicit cancelFrame, the cancel opens at the last hit frame. Once
					// every hit has landed, hitInfo is null and cancelFrame is 0, so the window is
					// open at once.
					int cancelFrame = (paramInfo.cancelFrame > 0) ? paramInfo.cancelFrame : ((hitInfo != null) ? paramInfo.LastHitFrame : 0);
					if (frame >= cancelFrame)
					{
						status.NowCapability |= HunterStatus.Capability.Defence;
						// A queued GearBurst is issued without raising the combo count. Other
						// queued attack actions raise _comboCount when isAddComboCount is set, and
						// are issued only if the hunter is not under Fear.
						if (hunter.NextAction == Hunter.Action.GearBurst)
						{
							status.NowCapability = HunterStatus.Capability.Attack;
							hunter.IssueAction(battleMaster, false);
						}
						else if (hunter.NextAction == Hunter.Action.Attack || hunter.NextAction == Hunter.Action.Counter || hunter.NextAction == Hunter.Action.Holding || hunter.NextAction == Hunter.Action.Continuous || hunter.NextAction == Hunter.Action.Sequence)
						{
							if (isAddComboCount)
							{
								status._comboCount++;
							}
							if (!hunter.Condition.Check(Hunter.ConditionFactor.Fear))
							{
								status.NowCapability = HunterStatus.Capability.Attack;
								hunter.IssueAction(battleMaster, false);
							}
						}
					}
					// Invincibility from the Invincible special ends once the frame reaches
					// specialParam, even before the exit delegate runs.
					if (paramInfo.specialType == BiAttackData.SpecialType.Invincible && frame >= paramInfo.specialParam)
					{
						status.NowCapability &= ~HunterStatus.Capability.TargetNoDamage;
					}
					if (view.IsAnimating)
					{
						return;
					}
				}
			}
			// Reached when the animation stops, or when there is no param or current animation
			// state. The combo counters are reset before the hunter goes to idle.
			status._comboCount = 0;
			status.FirstComboCount = 0;
			hunter.SetState(battleMaster, "OnIdle", new object[0]);
		}

		protected void UpdateInputCombo(Hunter hunter)
		{
			HunterStatus status = hunter.Status;
			status.InputComboCount++;
			if (status.IsMyOwn)
			{
				BattleContext instance = BattleContext.Instance;
				// The combo effect is shown for the hunter's own character unless auto is both
				// enabled and switched on.
				bool flag = instance.IsEnableAuto && instance.IsAutoMode;
				if (!flag)
				{
					RpgUIManager.btlButton.ShowComboEffect(status.InputComboCount);
				}
			}
		}

		protected long baseDamageCap;

		protected int hitCount;

		protected int heartNum;

		protected int spDamageRate;

		protected int spStunRate;

		protected int spAngryRate;

		protected bool isSpAttack;
	}
}
