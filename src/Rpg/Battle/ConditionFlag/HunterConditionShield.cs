using UnityEngine;

using Rpg;
using Rpg.Battle.Data;

namespace Rpg.Battle.ConditionFlag
{
	///------------------------------------
	/// <summary>
	/// 状態異常保護
	/// </summary>
	public class HunterConditionShield : AlterBehaviour<Hunter.ConditionFlagFactor>
	{
		///------------------------------------
		public HunterConditionShield() : base(Hunter.ConditionFlagFactor.ConditionShield, false)
		{
		}
	}
}
