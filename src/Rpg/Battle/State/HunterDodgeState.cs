/*
 * Plays a dodge motion. The hunter takes no damage only during the opening justGuardAcceptTime
 * seconds; after that capability drops to None. For example, with 0.2 the cutoff comes on the
 * first frame after 0.2 s of accumulated deltaTime. The hunter returns to idle when the animation
 * ends.
 */
using Rpg.Battle.Data;

namespace Rpg.Battle.State
{
	public class HunterDodgeState
	{
		public HunterDodgeState()
		{
		}

		public void OnGuardEnter(BattleMaster battleMaster, Hunter hunter)
		{
			HunterStatus status = hunter.Status;
			status.NowCapability = HunterStatus.Capability.TargetNoDamage;
			dodgeTime = 0f;
			hunter.ClearComboCount();
			hunter.ChangeMotion(battleMaster, "dodge", 1f, UnityEngine.WrapMode.ClampForever);
			hunter.Effector.EffBeginDodge(battleMaster, hunter);
		}

		public void OnGuard(BattleMaster battleMaster, Hunter hunter)
		{
			HunterStatus status = hunter.Status;
			HunterView view = hunter.View;
			dodgeTime += UnityEngine.Time.deltaTime;
			BattleRules instance = BattleRules.Instance;
			if (dodgeTime > instance.justGuardAcceptTime)
			{
				status.NowCapability = HunterStatus.Capability.None;
			}
			if (view.IsAnimating)
			{
				return;
			}
			hunter.SetState(battleMaster, "OnIdle", new object[0]);
		}

		private float dodgeTime;
	}
}
