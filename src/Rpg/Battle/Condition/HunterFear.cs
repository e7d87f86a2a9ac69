using Rpg.Battle;
using Rpg.Battle.Condition;

namespace Rpg.Battle.Condition
{
	/// <summary>
	/// 恐怖.
	/// </summary>
	public class HunterFear : HunterBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="HunterFear"/> class.
		/// </summary>
		public HunterFear()
			: base(Hunter.ConditionFactor.Fear, true, "CONDITION_FEAR")
		{
		}
	}
}
