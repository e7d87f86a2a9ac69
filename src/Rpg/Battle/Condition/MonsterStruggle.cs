/*
 * Defines five monster conditions, each passing its factor, a flag and a text key to MonsterBase
 * and overriding only the hooks it needs. Struggle and StruggleOut put the monster into a named
 * state when they take effect. Stun also adds to a battle-wide stun tally and fires the stun
 * tutorial trigger, and it zeroes the shared stun rate when it ends. Tangle and Weak add no
 * behaviour of their own.
 */
using UnityEngine;

using Rpg;
using Rpg.Battle.Data;

namespace Rpg.Battle.Condition
{
	///------------------------------------
	/// <summary>
	/// もがき
	/// </summary>
	public class MonsterStruggle : MonsterBase
	{
		public MonsterStruggle() : base(Monster.ConditionFactor.Struggle, true, @"CONDITION_STRUGGLE") { }


		protected override void OnActivateSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			monster.SetState(battleMaster, "OnStruggle");
		}
	}

	///------------------------------------
	/// <summary>
	/// もがき外れ
	/// </summary>
	public class MonsterStruggleOut : MonsterBase
	{
		/// <summary>
		/// Uses the same text key as MonsterStruggle; only the factor and the state entered on
		/// activation differ.
		/// </summary>
		public MonsterStruggleOut() : base(Monster.ConditionFactor.StruggleOut, true, @"CONDITION_STRUGGLE") { }


		protected override void OnActivateSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			monster.SetState(battleMaster, "OnStruggleOut");
		}
	}

	///------------------------------------
	/// <summary>
	/// スタン
	/// </summary>
	public class MonsterStun : MonsterBase
	{
		public MonsterStun() : base(Monster.ConditionFactor.Stun, true, @"CONDITION_STUN") { }


		protected override void OnInactivateSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			// StunRate is kept on the battle-wide MonsterCommon rather than on this monster, so
			// ending the stun zeroes that shared value.
			battleMaster.MonsterCommon.StunRate = 0;
		}
		protected override void OnActivateSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			// Counts each stun taken in the battle-wide tally; the state change and tutorial
			// trigger follow in that order.
			battleMaster.MonsterCommon.AffectStunNum++;
			monster.SetState(battleMaster, "OnStun");
			TutorialEventHandler.Trigger(TutorialEventTrigger.Stun);
		}
	}

	///------------------------------------
	/// <summary>
	/// 捕縛
	/// </summary>
	public class MonsterTangle : MonsterBase
	{
		public MonsterTangle() : base(Monster.ConditionFactor.Tangle, true, @"CONDITION_TANGLE") { }
	}

	///------------------------------------
	/// <summary>
	/// 弱体化
	/// </summary>
	public class MonsterWeak : MonsterBase
	{
		public MonsterWeak() : base(Monster.ConditionFactor.Weak, true, @"CONDITION_WEAK") { }
	}
}
