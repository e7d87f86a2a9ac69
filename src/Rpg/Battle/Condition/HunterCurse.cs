using Rpg.Battle.Condition;
using Rpg.Battle;

namespace Rpg.Battle.Condition
{
	/// <summary>
	/// 呪い.
	/// </summary>
	public class HunterCurse : HunterBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="HunterCurse"/> class.
		/// </summary>
		public HunterCurse()
			: base(Hunter.ConditionFactor.Curse, true, "CONDITION_CURSE")
		{
		}
	}
}
