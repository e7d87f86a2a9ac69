/*
 * Runs guarding and the reflect that follows a blocked hit. Guard time builds up in
 * status.GuardTime while guarding or reflecting. The guard exit delegate saves it into guardTime
 * and OnReflectEnter restores it, so that exit must run before the reflect enter for the total to
 * carry over. Both enter methods add the GuardAction policy and remove it in their exit delegates.
 */
using System;
using Rpg.Battle.Data;

namespace Rpg.Battle.State
{
	public class HunterGuardState
	{
		public HunterGuardState()
		{
		}

		public Action OnGuardEnter(BattleMaster battleMaster, Hunter hunter)
		{
			HunterStatus status = hunter.Status;
			status.NowCapability = HunterStatus.Capability.Defence;
			status.NowActionPolicy |= HunterStatus.ActionPolicy.GuardAction;
			hunter.ClearComboCount();
			// The loop wrap keeps the guard pose until OnUnguard or another state ends it.
			hunter.ChangeMotionCrossFade(battleMaster, "guard", 1f, 0.15f, UnityEngine.WrapMode.Loop);
			hunter.Effector.EffBeginGuard(battleMaster, hunter);
			return delegate
			{
				guardTime = status.GuardTime;
				status.NowActionPolicy &= ~HunterStatus.ActionPolicy.GuardAction;
				status.GuardTime = 0f;
			};
		}

		public void OnGuard(BattleMaster battleMaster, Hunter hunter)
		{
			HunterStatus status = hunter.Status;
			status.GuardTime += UnityEngine.Time.deltaTime;
		}

		public void OnUnguard(BattleMaster battleMaster, Hunter hunter)
		{
			hunter.SetState(battleMaster, "OnIdle", new object[0]);
			hunter.Effector.EffEndGuard(battleMaster, hunter);
		}

		public Action OnReflectEnter(BattleMaster battleMaster, Hunter hunter, bool isJustGuard)
		{
			HunterStatus status = hunter.Status;
			status.NowCapability = HunterStatus.Capability.DefenceInput;
			status.NowActionPolicy |= HunterStatus.ActionPolicy.GuardAction;
			status.GuardTime = guardTime;
			HunterView view = hunter.View;
			if (!isJustGuard)
			{
				// Only a regular guard pushes the hunter back with elastic root motion; a just
				// guard does not.
				view.StartRootMotion(BattlerView.RootMotionType.Elastic);
			}
			hunter.Effector.EffReflect(battleMaster, hunter, isJustGuard);
			if (hunter.Status.IsMyOwn)
			{
				TutorialEventHandler.Trigger(TutorialEventTrigger.Guard);
			}
			return delegate
			{
				status.NowActionPolicy &= ~HunterStatus.ActionPolicy.GuardAction;
			};
		}

		public void OnReflect(BattleMaster battleMaster, Hunter hunter, bool isJustGuard)
		{
			HunterStatus status = hunter.Status;
			status.GuardTime += UnityEngine.Time.deltaTime;
			// The hunter stays in reflect while root motion runs, then goes back to guard. When no
			// root motion is running, as after a just guard, the next call returns to guard.
			if (hunter.View.InRootMotion)
			{
				return;
			}
			hunter.SetState(battleMaster, "OnGuard", new object[0]);
		}

		private float guardTime;
	}
}
