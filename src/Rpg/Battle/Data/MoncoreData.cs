using UnityEngine;

namespace Rpg.Battle.Data
{
	/// <summary>
	/// 装備スキル
	/// </summary>
	public class MoncoreData
	{
		/// <summary>
		/// Identifies the skill by the ID of the monster it comes from.
		/// </summary>
		public int monsterId;	// モンスターID
		public int level;	// 装備したスキルレベル
	}
}
