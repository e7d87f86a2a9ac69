using Rpg.Battle.Condition;
using Rpg.Battle;

namespace Rpg.Battle.Condition
{
	/// <summary>
	/// 封印.
	/// </summary>
	public class HunterSeal : HunterBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="HunterSeal"/> class.
		/// </summary>
		public HunterSeal()
			: base(Hunter.ConditionFactor.Seal, true, "CONDITION_SEAL")
		{
		}
	}
}
