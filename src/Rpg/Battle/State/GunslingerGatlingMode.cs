/*
 * Runs a gunslinger's gatling attack while the special button is held: repeated charge stages,
 * each followed by a burst of shots, until the charge limit is reached or the button is released.
 * OnHoldingEnter resets the per-hold fields, loads the combo and starts the first charge effect.
 * OnHolding then runs every frame and, when the status is responsible, issues shot, charged and
 * end commands through battleMaster. OnGatringCharged, OnGatlingShot and OnGatlingEnd update the
 * same fields (grade, timers, shotInfo, effect IDs). OnGatlingAllFinished is the shared teardown;
 * it runs on dismiss, on end and from the delegate that OnHoldingEnter returns.
 */
using System;
using Rpg.Battle.Data;
using Rpg.Battle.Command;
using Rpg.Battle.Effector;

namespace Rpg.Battle.State
{
	public class GunslingerGatlingMode : IGunslingerMode
	{
		/// <summary>
		/// Marks the shared attack state as gatling mode. Only the hunter's own instance gets a
		/// GunslingerView: an existing one is reused, otherwise one is added. For other hunters
		/// gunslingerView stays null, so every view call below is skipped.
		/// </summary>
		public GunslingerGatlingMode(GunslingerAttackState state, Hunter hunter)
		{
			State = state;
			State.GunMode = GunslingerAttackState.Mode.Gatling;
			if (hunter.Status.IsMyOwn)
			{
				gunslingerView = hunter.View.gameObject.GetComponent<GunslingerView>();
				if (gunslingerView == null)
				{
					gunslingerView = hunter.View.gameObject.AddComponent<GunslingerView>();
				}
				gunslingerView.Mode = GunslingerAttackState.Mode.Gatling;
			}
		}

		public GunslingerAttackState State { get; set; }

		public Action OnHoldingEnter(BattleMaster battleMaster, Hunter hunter, Tuple<int, int> biAttackIndex)
		{
			// Tears down any earlier hold first, so stale effects and grade do not carry into this
			// one.
			OnDismiss(battleMaster, hunter);
			chargeWait = 0f;
			chargeTime = 0f;
			attackTime = 0f;
			actionStartTime = 0f;
			isAtk = false;
			maxChargeCount = 0;
			chargeInfo = null;
			shotInfo = null;
			HunterStatus status = hunter.Status;
			status.NowCapability = HunterStatus.Capability.AttackInput;
			BiAttackData.ComboInfo comboInfo = status.BiAttackData.GetCombo(biAttackIndex);
			BiAttackData.ParamInfo paramInfo = comboInfo != null ? status.BiAttackData.GetParam(comboInfo.actionType) : null;
			// A missing combo or param sends the hunter to idle and returns no exit action.
			if (paramInfo == null)
			{
				hunter.SetState(battleMaster, "OnIdle", new object[0]);
				return null;
			}
			status.BiAttackIndex = biAttackIndex;
			status.AttackGrade = 0;
			State.HitCount = 0;
			actionStartTime = UnityEngine.Time.time;
			BiAttackData.OptionInfo optionInfo = status.BiAttackData.GetOption(status.FirstComboCount);
			State.SpDamageRate = optionInfo.spDamageRate;
			State.SpStunRate = optionInfo.spStunRate;
			State.SpAngryRate = optionInfo.spAngryRate;
			// extraParam2 caps how many charge stages this hold can reach, so AttackGrade runs
			// from 0 to maxChargeCount.
			maxChargeCount = optionInfo.extraParam2;
			chargeInfo = HunterData.Instance.cannonData.GetGatlingChargeInfo(0);
			chargeTime = chargeInfo.chargeTime;
			BiAttackData.ParamInfo paramInfo2 = status.BiAttackData.GetParam(BiAttackData.ActionType.Attack11);
			// The motion always comes from the Attack11 param, whatever the combo's own action
			// type is.
			hunter.ChangeMotion(battleMaster, paramInfo2.name, 1f, UnityEngine.WrapMode.ClampForever);
			if (gunslingerView != null)
			{
				gunslingerView.ShowTarget();
				gunslingerView.SetCriticalScale(0.4f);
			}
			((CannonEffector)hunter.Effector).EndEffect(battleMaster, hunter, chargeEffectID);
			chargeEffectID = null;
			chargeEffectID = ((CannonEffector)hunter.Effector).CreateEffect(battleMaster, hunter, chargeInfo.effectName, chargeInfo.soundName);
			chargeWait = chargeInfo.chargeWaitTime;
			// The bounds check stops _comboCount from indexing past the end of ComboSpAttackCount.
			if (hunter.Status.ComboSpAttackCount.Length > hunter.Status._comboCount)
			{
				hunter.Status.ComboSpAttackCount[hunter.Status._comboCount]++;
			}
			// The hunter's state machine calls this delegate when the state is left, so effects
			// and grade are cleared even if OnGatlingEnd never runs.
			return delegate
			{
				OnGatlingAllFinished(battleMaster, hunter);
			};
		}

		/// <summary>
		/// Called every frame while the hold lasts. Order matters: the post-charge wait comes
		/// first, then the shot phase, then the charge-complete check. Each early return keeps a
		/// new charge from completing while a wait or a burst is in progress.
		/// </summary>
		public void OnHolding(BattleMaster battleMaster, Hunter hunter, Tuple<int, int> biAttackIndex)
		{
			HunterStatus status = hunter.Status;
			// Releasing the special button ends the hold, but only the responsible status issues
			// the end command.
			if (status.IsResponsible && !status.IsSpPress)
			{
				HunterGatlingEnd hunterGatlingEnd = battleMaster.Enqueue<HunterGatlingEnd>();
				hunterGatlingEnd.Id = hunter.Id;
				hunterGatlingEnd.Execute(battleMaster);
			}
			else
			{
				BattleRules instance = BattleRules.Instance;
				if (status.AttackGrade < maxChargeCount)
				{
					// The charge effect is ended whenever a stage completes, so it is recreated
					// here while stages remain.
					if (string.IsNullOrEmpty(chargeEffectID))
					{
						chargeEffectID = ((CannonEffector)hunter.Effector).CreateEffect(battleMaster, hunter, chargeInfo.effectName, chargeInfo.soundName);
					}
					if (gunslingerView != null)
					{
						gunslingerView.ChargeTarget(status.AttackGrade, UnityEngine.Time.time - actionStartTime, chargeTime);
					}
				}
				// chargeWait is a pause after a stage completes. When it runs out, actionStartTime
				// is reset so the next stage's charge time counts from that moment.
				if (chargeWait > 0f)
				{
					chargeWait -= UnityEngine.Time.deltaTime;
					if (chargeWait <= 0f)
					{
						chargeWait = 0f;
						actionStartTime = UnityEngine.Time.time;
						HunterData.Instance.cannonData.GetGatlingChargeInfo(status.AttackGrade + 1);
					}
					return;
				}
				else if (shotInfo != null)
				{
					// isAtk is set by OnGatlingShot, so the shot command is issued only once per
					// burst.
					if (!isAtk && status.IsResponsible)
					{
						HunterGatlingShot hunterGatlingShot = battleMaster.Enqueue<HunterGatlingShot>();
						hunterGatlingShot.Id = hunter.Id;
						hunterGatlingShot.Execute(battleMaster);
					}
					// attackTime counts down the burst length. When it expires, shotInfo is
					// cleared, which lets charging resume on later frames.
					if (attackTime > 0f)
					{
						attackTime -= UnityEngine.Time.deltaTime;
						hunter.View.StartRootMotion(BattlerView.RootMotionType.Random);
						if (attackTime <= 0f)
						{
							isAtk = false;
							attackTime = 0f;
							shotInfo = null;
							((CannonEffector)hunter.Effector).EndEffect(battleMaster, hunter, atkEffectID);
							atkEffectID = null;
						}
						return;
					}
				}
				// elapsed time is measured from actionStartTime. Example: with chargeTime 1.5 and
				// a start at time 10, the charged command goes out on the first frame after time
				// 11.5, with the current grade as ResValue.
				if (status.AttackGrade < maxChargeCount)
				{
					if (UnityEngine.Time.time - actionStartTime > chargeTime && status.IsResponsible)
					{
						HunterGatlingCharged hunterGatlingCharged = battleMaster.Enqueue<HunterGatlingCharged>();
						hunterGatlingCharged.Id = hunter.Id;
						hunterGatlingCharged.ResValue = status.AttackGrade;
						hunterGatlingCharged.Execute(battleMaster);
					}
				}
				else if (status.IsResponsible)
				{
					HunterGatlingEnd hunterGatlingEnd2 = battleMaster.Enqueue<HunterGatlingEnd>();
					hunterGatlingEnd2.Id = hunter.Id;
					hunterGatlingEnd2.Execute(battleMaster);
				}
			}
		}

		/// <summary>
		/// Fires the shots for the stage just charged. OnGatringCharged has already raised
		/// AttackGrade by one, so AttackGrade - 1 picks that stage's charge info. Example: charging
		/// stage 0 sets grade 1, and the shot reads stage 0.
		/// </summary>
		public void OnGatlingShot(BattleMaster battleMaster, Hunter hunter)
		{
			HunterStatus status = hunter.Status;
			if (status != null)
			{
				chargeWait = 0f;
				isAtk = true;
				CannonCustomData.GatlingChargeInfo gatlingChargeInfo = HunterData.Instance.cannonData.GetGatlingChargeInfo(status.AttackGrade - 1);
				shotInfo = HunterData.Instance.cannonData.GetGatlingShotInfo(gatlingChargeInfo);
				attackTime = shotInfo.shotTime;
				if (string.IsNullOrEmpty(atkEffectID))
				{
					atkEffectID = ((CannonEffector)hunter.Effector).CreateEffect(battleMaster, hunter, shotInfo.effectName, shotInfo.soundName);
				}
				BiAttackData.ComboInfo combo = status.BiAttackData.GetCombo(status.BiAttackIndex);
				BiAttackData.ParamInfo param = status.BiAttackData.GetParam(combo.actionType);
				BiAttackData.HitInfo hitInfo = param.GetHitInfo(0);
				// All rates are percentages with integer division. Example: combo rate 120 × shot
				// rate 50 / 100 = 60, then × SpDamageRate 150 / 100 = 90.
				int damageRate = combo.damageRate * shotInfo.damageRate / 100;
				int addStun = combo.addStun * hunter.AddStunRate / 100;
				int addAngry = combo.addAngry;
				int addGb = combo.addGb * hunter.AddGbRate / 100;
				int addMb = combo.addMb * hunter.AddMbRate / 100;
				damageRate = damageRate * State.SpDamageRate / 100;
				addStun = addStun * State.SpStunRate / 100;
				addAngry = addAngry * State.SpAngryRate / 100;
				int abilityRate = 0;
				int hitCount = shotInfo.hitCount;
				abilityRate = hunter.Ability.Affect(battleMaster, hunter, battleMaster.LeaderMonster, 48, 204);
				// abilityRate is a percent bonus on the hit count, truncated. Example: 10 hits
				// with abilityRate 25 gives (int)(10 × 1.25) = 12.
				hitCount = (int)(hitCount * ((abilityRate + 100f) / 100f));
				BattleJudgment judgment = battleMaster.Judgment;
				int roulette = judgment.PlayRoulette();
				// One roulette roll is compared against the shot's affectRate, and the inverted
				// result is passed to the judgment.
				bool isAffected = judgment.DecideWithRoulette(roulette, shotInfo.affectRate, 0);
				battleMaster.JudgeHunterAttack(hunter, hitInfo, hitCount, shotInfo.damageCap, damageRate, addStun, addAngry, addGb, addMb, 0, 0, true, true, false, !isAffected, 0);
			}
		}

		/// <summary>
		/// Finishes charge stage atkGrade. actionStartTime is advanced by that stage's charge time
		/// and the shot info is armed for the coming burst. The grade then moves to atkGrade + 1,
		/// and chargeTime and chargeWait are loaded from the next stage's data.
		/// </summary>
		public void OnGatringCharged(BattleMaster battleMaster, Hunter hunter, int atkGrade)
		{
			HunterStatus status = hunter.Status;
			if (status != null)
			{
				CannonCustomData.GatlingChargeInfo gatlingChargeInfo = HunterData.Instance.cannonData.GetGatlingChargeInfo(atkGrade);
				actionStartTime += gatlingChargeInfo.chargeTime;
				shotInfo = HunterData.Instance.cannonData.GetGatlingShotInfo(gatlingChargeInfo);
				if (gunslingerView != null)
				{
					gunslingerView.EndChargeTarget(atkGrade);
				}
				status.AttackGrade = atkGrade + 1;
				gatlingChargeInfo = HunterData.Instance.cannonData.GetGatlingChargeInfo(status.AttackGrade);
				chargeTime = gatlingChargeInfo.chargeTime;
				chargeWait = gatlingChargeInfo.chargeWaitTime;
				((CannonEffector)hunter.Effector).EndEffect(battleMaster, hunter, chargeEffectID);
				chargeEffectID = null;
			}
		}

		public void OnGatlingEnd(BattleMaster battleMaster, Hunter hunter)
		{
			OnGatlingAllFinished(battleMaster, hunter);
			hunter.SetState(battleMaster, "OnIdle", new object[0]);
		}

		/// <summary>
		/// Resets the view, both effects, the grade and the special rates in the shared state. It
		/// can safely run more than once, because cleared IDs are set back to null.
		/// </summary>
		private void OnGatlingAllFinished(BattleMaster battleMaster, Hunter hunter)
		{
			if (gunslingerView != null)
			{
				gunslingerView.HideTarget();
			}
			((CannonEffector)hunter.Effector).EndEffect(battleMaster, hunter, chargeEffectID);
			((CannonEffector)hunter.Effector).EndEffect(battleMaster, hunter, atkEffectID);
			chargeEffectID = null;
			atkEffectID = null;
			hunter.Status.AttackGrade = 0;
			State.HitCount = 0;
			State.HeartNum = 0;
			State.SpStunRate = 0;
			State.SpAngryRate = 0;
			State.IsSpAttack = false;
		}

		public void OnDismiss(BattleMaster battleMaster, Hunter hunter)
		{
			OnGatlingAllFinished(battleMaster, hunter);
		}

		private GunslingerView gunslingerView;

		/// <summary>
		/// Empty and null both mean that no effect is running; each is tested with IsNullOrEmpty
		/// before a new effect is created.
		/// </summary>
		private string chargeEffectID = string.Empty;

		private string atkEffectID = string.Empty;

		private float chargeWait;

		private float chargeTime;

		private float attackTime;

		private float actionStartTime;

		private bool isAtk;

		private int maxChargeCount;

		private CannonCustomData.GatlingChargeInfo chargeInfo;

		private CannonCustomData.GatlingShotInfo shotInfo;
	}
}
