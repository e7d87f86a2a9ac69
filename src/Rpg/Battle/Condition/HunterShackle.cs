using System;
using Rpg.Battle.Condition;
using Rpg.Battle;

namespace Rpg.Battle.Condition
{
	/// <summary>
	/// 拘束.
	/// </summary>
	public class HunterShackle : HunterBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="HunterShackle"/> class.
		/// </summary>
		public HunterShackle()
			: base(Hunter.ConditionFactor.Shackle, true, "CONDITION_SHACKLE")
		{
		}
		
		/// <summary>
		/// Action for Activate.
		/// </summary>
		/// <param name="battleMaster">Battle master.</param>
		/// <param name="hunter">Hunter.</param>
		/// <param name="info">Info.</param>
		protected override void OnActivateSelf(BattleMaster battleMaster, Hunter hunter, ConditionSet<Hunter.ConditionFactor>.FactorInfo info)
		{
			// Releasing the held attack button on activation stops a charged or held attack from
			// carrying on while the hunter is bound.
			hunter.SendMessage("ReleaseAttackButton", battleMaster, hunter);
		}
	}
}
