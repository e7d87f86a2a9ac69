using Rpg.Battle.Condition;
using Rpg.Battle;

namespace Rpg.Battle.Condition
{
	/// <summary>
	/// 逆様.
	/// </summary>
	public class HunterContrariness : HunterBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="HunterContrariness"/> class.
		/// </summary>
		public HunterContrariness()
			: base(Hunter.ConditionFactor.Contrariness, true, "CONDITION_CONTRARINESS")
		{
		}
	}
}
