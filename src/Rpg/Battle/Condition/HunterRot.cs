using Rpg.Battle.Condition;
using Rpg.Battle;

namespace Rpg.Battle.Condition
{
	/// <summary>
	/// 腐り.
	/// </summary>
	public class HunterRot : HunterBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="HunterRot"/> class.
		/// </summary>
		public HunterRot()
			: base(Hunter.ConditionFactor.Rot, true, "CONDITION_ROT")
		{
		}
	}
}
