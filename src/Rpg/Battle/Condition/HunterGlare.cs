using Rpg.Battle.Condition;
using Rpg.Battle;

namespace Rpg.Battle.Condition
{
	/// <summary>
	/// 眼光.
	/// </summary>
	public class HunterGlare : HunterBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="HunterGlare"/> class.
		/// </summary>
		public HunterGlare()
			: base(Hunter.ConditionFactor.Glare, true, "CONDITION_GLARE")
		{
		}
	}
}
